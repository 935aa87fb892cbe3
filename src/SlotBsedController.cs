/*
 * Drives a car from axis input. The vertical axis pushes its rigidbody along world z every frame,
 * and the horizontal axis slides it sideways within fixed x limits.
 */
using UnityEngine;

public class SlotBsedController : MonoBehaviour {

	// Use this for initialization
    public GameObject Car;
	void Start () {
        
	}

    // Update is called once per frame
	void Update () {

            // Both scales are negative, so positive input pushes toward -z. Negative input pushes
            // toward +z ten times harder, and zero input adds no force.
            if (Input.GetAxis("Vertical") > 0f)
            {
                Car.rigidbody.AddForce(Vector3.forward * Time.deltaTime * -300000 * Input.GetAxis("Vertical"));
            }
            else
            {
                Car.rigidbody.AddForce(Vector3.forward * Time.deltaTime * -3000000 * Input.GetAxis("Vertical"));
            }
	}


    void FixedUpdate()
    {

            // Negative input moves the car only while world x is below 14, and positive input only
            // while x is above 4. The move follows the car's own right axis at 10 units per second
            // at full input.
            if ((Input.GetAxis("Horizontal") < 0f))
            {
                if (Car.transform.position.x < 14)
                {
                    Car.transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * Time.deltaTime * 10);
                }
            }
            else if ((Input.GetAxis("Horizontal") > 0f))
            {
                if (Car.transform.position.x > 4)
                {
                    Car.transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * Time.deltaTime * 10);
                }
            }

    }
}
