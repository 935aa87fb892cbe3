/*
 * Spawns enemy cars for the mode reported by SmoothFollowCsharp on the "MainCamera" object. In
 * career mode, a car's distance behind the player depends on whether a dead car is still recorded
 * in lastCarDiePosition. In survival mode, that record decides which lane the next car uses. The
 * enemy controllers set lastCarDiePosition when they die. InitilizeFrontEnemy separately places
 * one random attacking car in career mode.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public GameObject[] EnemyCars ,SurvivalEnemyCars;
	public GameObject[] AttackingEnemyCars;
	public Transform lastCarDiePosition;
	public GameObject PlayerCar;
	GameObject CameraReference;

	// Use this for initialization
	void Start () {

		CameraReference = GameObject.Find("MainCamera");
		SoundController.Instance.PlayGamePlay();
		SoundController.Instance.StopMainMenu();
	}
	public void InitilizeFrontEnemy()
	{
		if (CameraReference.GetComponent<SmoothFollowCsharp>().gamemode == SmoothFollowCsharp.GameMode.Career)
		{
			// Random.Range with int arguments excludes the maximum, so any index of the array can
			// be chosen.
			GameObject attackerobj = Instantiate(AttackingEnemyCars[UnityEngine.Random.Range(0, (AttackingEnemyCars.Length))], Vector3.zero, Quaternion.identity) as GameObject;

			Debug.Log("Enemy Attacking Generat3ed");
			// Range(1,10) rolls 1 to 9: odd values 1 to 7 are 4 of 9, even values 2 to 8 are 4 of
			// 9, and 9 alone is 1 of 9. All three branches here place the car at the same point.
			int roll = UnityEngine.Random.Range(1, 10);
			if (roll == 1 || roll == 3 || roll == 5 || roll == 7)
			{
				attackerobj.transform.localPosition = new Vector3(9, -14.4f, PlayerCar.transform.position.z - 170);

			}
			else if (roll == 2 || roll == 4 || roll == 6 || roll == 8)
			{
				attackerobj.transform.localPosition = new Vector3(9, -14.4f, PlayerCar.transform.position.z - 170);

			}
			else
			{
				attackerobj.transform.localPosition = new Vector3(9, -14.4f, PlayerCar.transform.position.z - 170);
			}
			// Yaw 0 makes the attacker face world +z.
			attackerobj.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}
	public void InitializeEnemyCar(int Type) {
        Debug.Log("Enemy Initialize Enemy Car");
		if (CameraReference.GetComponent<SmoothFollowCsharp>().gamemode == SmoothFollowCsharp.GameMode.Career)
		{
			// Type indexes EnemyCars; the callers shown pass 0 to 3.
			GameObject obj = Instantiate(EnemyCars[Type], Vector3.zero, Quaternion.identity) as GameObject;
			// Unity's overloaded == treats a destroyed Transform as null. Once the recorded car is
			// destroyed, this 170-unit branch applies again.
			if (lastCarDiePosition == null)
			{
				int roll = UnityEngine.Random.Range(1, 10);
				// An odd roll gives lane x 14, an even roll gives 3, and 9 gives 6, placed 170
				// units behind the player.
				if (roll == 1 || roll == 3 || roll == 5 || roll == 7)
				{
					obj.transform.localPosition = new Vector3(14, -14.59f, PlayerCar.transform.position.z - 170);

				}
				else if (roll == 2 || roll == 4 || roll == 6 || roll == 8)
				{
					obj.transform.localPosition = new Vector3(3, -14.59f, PlayerCar.transform.position.z - 170);

				}
				else
				{
					obj.transform.localPosition = new Vector3(6, -14.59f, PlayerCar.transform.position.z - 170);
				}
			}
			else
			{
				int roll = UnityEngine.Random.Range(1, 10);
				if (roll == 1 || roll == 3 || roll == 5 || roll == 7)
				{
					// A dead car is recorded, so the new car starts closer, at 100 units behind
					// the player.
					obj.transform.localPosition = new Vector3(14, -14.59f, PlayerCar.transform.position.z - 100);

				}
				else if (roll == 2 || roll == 4 || roll == 6 || roll == 8)
				{
					obj.transform.localPosition = new Vector3(3, -14.59f, PlayerCar.transform.position.z - 100);

				}
				else
				{
					obj.transform.localPosition = new Vector3(6, -14.59f, PlayerCar.transform.position.z - 100);
				}
			}
			// Firing cars face world +z; all others face -z.
			if (obj.transform.tag == "EnemyFiring")
			{
				obj.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else obj.transform.localEulerAngles = new Vector3(0, 180, 0);
			obj.SetActive(true);
		}
		else if (CameraReference.GetComponent<SmoothFollowCsharp>().gamemode == SmoothFollowCsharp.GameMode.Survival)
		{
			Debug.Log("Survival Mode");
			GameObject obj = Instantiate(SurvivalEnemyCars[Type], Vector3.zero, Quaternion.identity) as GameObject;
			Debug.Log("Enemy Manager Position before =" + obj.transform.position);

			if(lastCarDiePosition == null)
            {
				int roll = UnityEngine.Random.Range(1, 10);
				Debug.Log("Enemy Manager Position not null =" + PlayerCar.transform.position);

				if (roll == 1 || roll == 3 || roll == 5 || roll == 7)
				{
					// All three branches are identical: the car goes at the player's x at z 60.
					obj.transform.localPosition = new Vector3(PlayerCar.transform.position.x, -14.17854f, 60);

				}
				else if (roll == 2 || roll == 4 || roll == 6 || roll == 8)
				{
					obj.transform.localPosition = new Vector3(PlayerCar.transform.position.x, -14.17854f, 60);

				}
				else
				{
					obj.transform.localPosition = new Vector3(PlayerCar.transform.position.x, -14.17854f, 60);
				}
			
			}
            else
            {
				float xpos = 0f;
				// Flips lanes relative to the last death: a death at x 13 gives 4, and a death at
				// x 5 gives 13.
				if(lastCarDiePosition.position.x > 8f)
                {
					xpos = 4f;
                }
                else
                {
					xpos = 13f;
				}
				// Sets world position, taking y from the dead car and placing the new car 100
				// ahead of the player.
				obj.transform.position = new Vector3(xpos, lastCarDiePosition.position.y, PlayerCar.transform.position.z + 100);
				
			}
			if (obj.transform.tag == "EnemyFiring")
			{
				obj.transform.localEulerAngles = new Vector3(0, 180, 0);
			}
			obj.SetActive(true);
		}
	}
}
