/*
 * Drives one enemy car in survival mode. Cars tagged "EnemyFiring" hold a point DistanceOffset
 * ahead of the player's z, with the distance rerolled over time, and they cast a forward ray.
 * Other cars use distance-based speed changes. Every car moves its x toward the player's x each
 * frame. On death it updates either InGame's attacking counter or its normal target counter,
 * depending on the tag. It spawns the next stocked car type only while totalTargetAttacking is
 * nonzero, freezes its Rigidbody, and runs the same explosion, fire and destroy chain as the
 * career controller.
 */
using UnityEngine;

public class EnemyControllerSurvival : MonoBehaviour
{
	public UISlider enemyHealthSlider;
	public GameObject explosion_prefab,fire_prefab;
	GameObject playerCar;
	EnemyManager enemymanager;
	InGame ingame;
	float enemyXPos=0;
	public float enemyHealth=100;
	public int rocketDamageVal=50,bulletDamageVal=5;
	public float speed = 100.0f;
	GameObject explosionobj;
	GameObject fireobj;
	Vector3 Target;
	/// <summary>
	/// Lead ahead of the player's z for firing cars; it starts at 100 and is rerolled from 25 to
	/// 99, because the integer Random.Range excludes its maximum.
	/// </summary>
	int DistanceOffset = 100;
	// Use this for initialization
	void Start () {
		enemyXPos = 0;
        enemymanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
		playerCar = GameObject.FindGameObjectWithTag("Player");
		ingame = GameObject.Find("UI Root").GetComponent<InGame>();

	}

	// Update is called once per frame
	void Update () {
		// Firing cars are moved both by this Translate and by the MoveTowards calls in CarMove.
		transform.Translate(0, 0, Time.deltaTime * speed);
		CarMove();
		if (this.gameObject.tag == "EnemyFiring")
			CheckTrafficDistance();
		TrafficRePositionLeft();
	}
	public void ChangeRandomDistance()
    {
		// Cancels every pending reroll, including those CarMove queues each frame.
		CancelInvoke("ChangeRandomDistance");
		DistanceOffset = UnityEngine.Random.Range(25, 100);

		
	}
	void CarMove()
	{
		if (gameObject.tag == "EnemyFiring")
		{
			if (gameObject != null)
			{
				// A negative z difference means the car is ahead of the player. For example, a car
				// at z 150 and a player at z 100 give -50, which takes the 75 units per second
				// branch. Up to 20 ahead moves at 5 units per second, and more than 80 ahead moves
				// at 200 units per second.
				Vector3 TargetDifference = playerCar.transform.position - gameObject.transform.position;

				Target = new Vector3(transform.position.x, transform.position.y, playerCar.transform.position.z + DistanceOffset);
				if (TargetDifference.z<0 && TargetDifference.z > -20)
                {
					transform.position = Vector3.MoveTowards(transform.position,Target, Time.deltaTime * 5f);
				}
				else if (TargetDifference.z < -80)
                {
					transform.position = Vector3.MoveTowards(transform.position,Target, Time.deltaTime * 200f);
				}
				else
                {
					transform.position = Vector3.MoveTowards(transform.position,Target, Time.deltaTime * 75f);
				}
				// Queues a reroll 10 seconds out on every frame. The first one to fire cancels the
				// rest, so the offset changes about every 10 seconds.
				Invoke("ChangeRandomDistance", 10f);
			}
		
	}
		else
        {
			if (enemyHealthSlider.value > 0)
			{
				float distance = Vector3.Distance(playerCar.transform.position, this.gameObject.transform.position);

				if (distance < 25)
				{
					// Same rule as the career car, except the step toward speed+1 is larger.
					speed = Mathf.MoveTowards(speed, (speed + 1f), speed * Time.deltaTime);
				}
				else if (distance > 80)
				{
					speed = 15;
				}
			}
		}
	}

	void TrafficRePositionRight()
	{
	}

	void TrafficRePositionLeft()
	{
		// Finds the player by tag every frame, then closes on the player's x at 2 units per second
		// with y and z kept.
		GameObject player = GameObject.FindWithTag("Player");

		Vector3 Target = new Vector3(player.transform.localPosition.x, transform.localPosition.y,transform.localPosition.z);
		if (transform.position.x != Target.x)
		{
			transform.position = Vector3.MoveTowards(transform.localPosition, Target, Time.deltaTime * 2);
		}
	}

	void CheckTrafficDistance()
	{
		//Declare a Ray //The ray will start at this instance of Enemy and move towards the direction of the parameters
		Ray theRay = new Ray(transform.position, Vector3.forward);
		RaycastHit hitInfo;

		//Check if the ray hits
		if (Physics.Raycast(theRay, out hitInfo, 100 ))
		{
			print ("I'm   "+transform.name+" looking at "+hitInfo.transform.name);

			enemyXPos = 13;

			if (hitInfo.transform.tag == "Player")
			{
					}
		}
		else
		{
						print ("I'm looking at nothing!");
		}
	}

	public void Update_EnemyHealth(int healthReduceRate)
	{
		enemyHealth -= healthReduceRate;
		enemyHealthSlider.value = enemyHealth / 100f;
		Check_EnemyHealth();
	}

	void Check_EnemyHealth()
	{
		 if (enemyHealthSlider.value <= 0)
		{
			Explosion_Initialize();
			enemymanager.lastCarDiePosition = this.gameObject.transform;
			// Firing cars count against the attacking total; all other cars count against the
			// normal total.
			if (transform.tag == "EnemyFiring")
			{
				ingame.Update_Total_Attacking_Target();
			}
			else
			{
				ingame.Update_Total_Target();
			}
			
			print("Total Target Left " + ingame.totalTarget);

			// This gate checks totalTargetAttacking whichever counter was decremented, while the
			// print above shows totalTarget.
			if (ingame.totalTargetAttacking != 0)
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

			this.gameObject.GetComponent<EnemyControllerSurvival>().enabled = false;
			this.gameObject.GetComponent<EnemyControllerSurvival>().tag = "Untagged";
			this.gameObject.GetComponent<BoxCollider>().isTrigger = false;
			// Kinematic stops physics from moving the wreck during the 3-second death sequence.
			this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
			
	}

	/// <summary>
	/// Explosion for 2 seconds, then fire for 1 second, then the car and fire are destroyed.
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
		this.gameObject.GetComponent<BoxCollider>().enabled = true;
		Invoke("DestroyCar",1.0f);
	}

	void DestroyCar()
	{
		Destroy(this.gameObject);
		Destroy(fireobj);
	}
}
