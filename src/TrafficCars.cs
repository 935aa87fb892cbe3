using UnityEngine;

public class TrafficCars : MonoBehaviour {

	// Use this for initialization
    public GameObject playeCar;
    public int speed = 30;
    private int InitialSpeed;

	void Start () {

        InitialSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {

        transform.Translate(0, 0, Time.deltaTime * speed);
	}

    void RegainSpeed()
    {
        // After a player hit, speed climbs by 1 each second until it equals the starting speed
        // again, then the repeat stops.
        if (speed == 0 || speed != InitialSpeed)
        {
            speed = speed + 1;
        }
        else
        {
            CancelInvoke("RegainSpeed");
        }

    }
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.gameObject.tag == "Enemy")
        {
            TrafficRePosition();

        }
        if (col.transform.gameObject.tag == "Player")
        {
            // Pushes back against current motion, 500 times the velocity.
            Vector3 force = -rigidbody.velocity * 500;
            rigidbody.AddForce(force);
            InvokeRepeating("RegainSpeed", 0, 1);
        }
    }

    void TrafficRePosition()
    {
        // Moves into the other lane: x of 12 or more goes to 6, otherwise to 12. It runs once per
        // collision, so it takes the whole step.
        if (transform.localPosition.x >= 12)
        {
            transform.localPosition = new Vector3(6, transform.localPosition.y, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(12, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
