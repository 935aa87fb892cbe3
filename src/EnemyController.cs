/*
 * Drives one enemy car in career mode. Each frame it moves the car forward and adjusts its speed
 * by distance to the player. Cars not tagged "EnemyFiring" also cast a forward ray and, when it
 * hits the player, steer into a lane chosen from the player's x. Damage comes in through
 * Update_EnemyHealth, and Check_EnemyHealth decides death from the slider value, not from the
 * field. On death it records its transform in EnemyManager, updates InGame's counters, spawns the
 * next stocked car type from A to D, and then disables itself. A timed Invoke chain then shows an
 * explosion for 2 seconds and fire for 1 second, and finally destroys both the fire and the car.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	/// <summary>
	/// Health as a fraction from 0 to 1; CarMove and Check_EnemyHealth read this slider rather than
	/// enemyHealth.
	/// </summary>
	public UISlider enemyHealthSlider;
	public GameObject explosion_prefab,fire_prefab;
	GameObject playerCar;
	EnemyManager enemymanager;
	Vector3 Target;
	Vector3 TargetAngle;
	InGame ingame;
	float enemyXPos=0;
	/// <summary>
	/// Divided by 100 into the slider, so 100 minus one 50-point hit gives 0.5.
	/// </summary>
	float enemyHealth=100;
	public int rocketDamageVal=50,bulletDamageVal=5;
	public float speed = 100.0f;
	GameObject explosionobj;
	GameObject fireobj;
	/// <summary>
	/// Degrees of yaw added or removed on each lane change; Changebackangle undoes the tilt 0.25
	/// seconds later.
	/// </summary>
	private float AngleOffset = 1f;
	// Use this for initialization
	void Start () {
		enemyXPos = 0;
        // Each lookup needs a matching object in the scene, or the member access on it throws.
        enemymanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
		playerCar = GameObject.FindGameObjectWithTag("Player");
		ingame = GameObject.Find("UI Root").GetComponent<InGame>();
	}
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space, so a car turned to yaw 180 travels along world -z.
		transform.Translate(0, 0, Time.deltaTime * speed);
		CarMove();
		if (this.gameObject.tag == "EnemyFiring")
        {
			Debug.Log("enemy Fire");
			
		}
		else
		{
			CheckTrafficDistance();
			ChangeLaneCar();
		}
	}

	/// <summary>
	/// Only a car with health left changes speed. Within 25 units of the player, MoveTowards raises
	/// speed toward speed+0.25 by at most speed*deltaTime. For example, speed 15 at deltaTime 0.02
	/// allows a step of 0.3, so speed becomes 15.25. Beyond 80 units, speed resets to 15. Between
	/// 25 and 80, speed is left as it is.
	/// </summary>
	void CarMove()
	{
		if (enemyHealthSlider.value>0)
		{
			float distance = Vector3.Distance(playerCar.transform.position, this.gameObject.transform.position);

			if (distance < 25)
			{
				speed = Mathf.MoveTowards(speed, (speed + 0.25f), speed * Time.deltaTime);
			}
            else if (distance > 80)
            {
				speed = 15;
            }
		}
	}

	/// <summary>
	/// Casts up to 1000 units along world +z, since -Vector3.back equals Vector3.forward. Only a
	/// first hit tagged "Player" triggers a lane change.
	/// </summary>
	void CheckTrafficDistance()
	{
		//Declare a Ray //The ray will start at this instance of Enemy and move towards the direction of the parameters
		Ray theRay = new Ray(transform.position, -Vector3.back);
		RaycastHit hitInfo;

		//Check if the ray hits
		if (Physics.Raycast(theRay, out hitInfo, 1000 ))
		{
			enemyXPos = 13;

			//if the Ray meets the player
			if (hitInfo.transform.tag == "Player")
			{
				TrafficRePositionLeft();
				
			}
		}
	}

	/// <summary>
	/// Runs after CheckTrafficDistance in Update, so Target ends each frame at x 9, with y and z
	/// unchanged.
	/// </summary>
	void ChangeLaneCar()
	{
				Target = new Vector3(9, transform.localPosition.y, transform.localPosition.z);

		
		}
	
	/// <summary>
	/// Picks a lane from the player's local x in 4-unit bands: [2,6) gives 10, [6,10) gives 2,
	/// [10,14) gives 6, and anything else gives 2 with no tilt. For example, a player at x 7 gives
	/// a target x of 2 and a yaw of +1 degree.
	/// </summary>
	void TrafficRePositionLeft()
	{
		if (playerCar.transform.localPosition.x >= 2 && playerCar.transform.localPosition.x < 6)
		{

			Target = new Vector3(10, transform.localPosition.y, transform.localPosition.z);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y - AngleOffset, 0);
			// Invoke by method name, so renaming Changebackangle silently stops the tilt reset.
			Invoke("Changebackangle", 0.25f);

		}
	
			
		
		else if (playerCar.transform.localPosition.x >= 6 && playerCar.transform.localPosition.x < 10)
		{
			Target = new Vector3(2, transform.localPosition.y, transform.localPosition.z);

			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + AngleOffset, 0);
			Invoke("Changebackangle", 0.25f);

		}
		else if (playerCar.transform.localPosition.x >= 10 && playerCar.transform.localPosition.x < 14)
			{
				Target = new Vector3(6, transform.localPosition.y, transform.localPosition.z);

				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + AngleOffset, 0);
				Invoke("Changebackangle", 0.25f);
			}
			else if (playerCar.transform.localPosition.x >= 14 || playerCar.transform.localPosition.x <= 2)
			{
				Target = new Vector3(2, transform.localPosition.y, transform.localPosition.z);

				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			}
			
		

		// Moves at most 2 units per second toward Target in this same call.
		if (transform.position.x != Target.x)
		{
			transform.position = Vector3.MoveTowards(transform.localPosition, Target, Time.deltaTime * 2);
			Debug.Log("Calling caliing");
		}
	}
	public void Changebackangle()
    {
		// Sets the fixed heading -180, which faces world -z like the spawn yaw of 180.
		transform.eulerAngles = new Vector3(0, -180, 0);
	}
	public void Update_EnemyHealth(int healthReduceRate)
	{
		// No clamping, so health can go below zero; two 50-point rockets take 100 to exactly 0.
		enemyHealth -= healthReduceRate;
		enemyHealthSlider.value = enemyHealth / 100f;
		Check_EnemyHealth();
	}

	void Check_EnemyHealth()
	{
		 if(enemyHealthSlider.value <= 0)
		{
			Explosion_Initialize();
			// EnemyManager reads this to choose where the next car spawns.
			enemymanager.lastCarDiePosition = this.gameObject.transform;

			ingame.Update_Total_Target();
			print("Total Target Left " + ingame.totalTarget);

			// Spawns the first type whose stock is above zero and decrements that stock. When
			// every stock is zero, no car is spawned.
			if (ingame.totalTarget!=0)
            {
				print("InitializeEnemyCar ");
				if (ingame.EnemyTypeA > 0)
				{
					enemymanager.InitializeEnemyCar(0);
					ingame.EnemyTypeA = ingame.EnemyTypeA - 1;
					Debug.Log("Enemy A Remainning A =" + ingame.EnemyTypeA);
				}
				else if (ingame.EnemyTypeB > 0)
				{
					enemymanager.InitializeEnemyCar(1);
					ingame.EnemyTypeB = ingame.EnemyTypeB - 1;
					Debug.Log("Enemy A Remainning B =" + ingame.EnemyTypeB);
				}
				else if (ingame.EnemyTypeC > 0)
				{
					enemymanager.InitializeEnemyCar(2);
					ingame.EnemyTypeC = ingame.EnemyTypeC - 1;
					Debug.Log("Enemy A Remainning C =" + ingame.EnemyTypeC);
				}
				else if (ingame.EnemyTypeD > 0)
				{
					enemymanager.InitializeEnemyCar(3);
					ingame.EnemyTypeD = ingame.EnemyTypeD - 1;
					Debug.Log("Enemy A Remainning D =" + ingame.EnemyTypeD);
				}
				speed = 0;
			} 

			// The fetched component is this one, so Update stops; setting the component's tag
			// retags the whole GameObject.
			this.gameObject.GetComponent<EnemyController>().enabled = false;
			this.gameObject.GetComponent<EnemyController>().tag = "Untagged";
			// With the trigger off, the wreck's collider blocks physically.
			this.gameObject.GetComponent<BoxCollider>().isTrigger = false;

		}

	}

	/// <summary>
	/// Starts the death sequence: Destroy_Explosion runs 2 seconds later, then Fire_Initialize
	/// schedules DestroyCar 1 second after that.
	/// </summary>
	void Explosion_Initialize()
	{
		explosionobj = Instantiate(explosion_prefab, this.gameObject.transform.position, Quaternion.identity) as GameObject;
		explosionobj.transform.localPosition = this.gameObject.transform.localPosition;
		Invoke("Destroy_Explosion",2.0f);
	}

	void Destroy_Explosion()
	{
		Destroy(explosionobj);
		Fire_Initialize();
	}
	void Fire_Initialize()
	{
		fireobj = Instantiate(fire_prefab, this.gameObject.transform.position, Quaternion.identity) as GameObject;
		// Turns the BoxCollider on while the fire burns.
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		Invoke("DestroyCar",1.0f);
	}

	void DestroyCar()
	{
		Destroy(this.gameObject);
		Destroy(fireobj);
	}
}
