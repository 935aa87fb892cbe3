/*
 * Repeats InGame.Fire_btn_Clicked at most once every 0.25 seconds while the press state is held.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	private bool canFire;
	private float fireTimer;
	private InGame gamePlayInstance;

	// Use this for initialization
	void Start () {

		gamePlayInstance = gameObject.GetComponent<InGame> ();
		fireTimer = 0.0f;
	}

	// Update is called once per frame
	void Update () {

		if (canFire && Time.time - fireTimer > 0.25f) {
			gamePlayInstance.Fire_btn_Clicked ();
			fireTimer = Time.time;
		}
	}

	public void OnPressedState(){

		canFire = true;
		// Resetting the timer delays the first shot by 0.25 seconds after the press.
		fireTimer = Time.time;
	}

	public void OnReleaseState(){

		canFire = false;
	}
}
