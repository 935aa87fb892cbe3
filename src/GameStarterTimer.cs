/*
 * Runs a 4-second start countdown on this object's label. Start hides the in-game UI and disables
 * the player's car controller. At zero it restores them, shows "Go" and spawns a type 0 enemy. It
 * then deactivates its own object and schedules the front attacker after the selected level's
 * delay.
 */
using UnityEngine;

public class GameStarterTimer : MonoBehaviour {

	bool timer_start;
	float stageTime;
	int remainingTime;
	EnemyManager enemymanager;
	LevelsController levelcontroller;
	int frontEnemyTimer,frontEnemyCount;
	public GameObject playerCar;
	public GameObject firebtn;
	public GameObject rocketbtn;
	public GameObject levelTimerlbl;
	public GameObject levelTargetlbl;
	public GameObject traffic_panel;
	public GameObject CameraReference;
	public GameObject Health;

	void Awake () 
	{
		stageTime=4;
	}
        
	void Start () 
	{
		// Restores normal time so deltaTime can drive the countdown.
		Time.timeScale = 1;
		DisableIngameUI ();

		timer_start=true;
		enemymanager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EnemyManager>();
		levelcontroller = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelsController>();
		// Both lookups are indexed by the selected level. frontEnemyTimer is the delay in seconds
		// before the front attacker spawns.
		frontEnemyTimer = levelcontroller.FrontEnemyAttackers_Timer[Singleton<GameController>.Instance.SelectedLevel];
		frontEnemyCount = levelcontroller.FrontEnemyAttackers[Singleton<GameController>.Instance.SelectedLevel];
	}
        
	void Update () 
	{
		if (timer_start) 
		{
			stageTime -= Time.deltaTime;
			// Convert.ToInt32 rounds to nearest, so the label shows 4 first. Zero is reached once
			// stageTime falls to about 0.5.
			remainingTime = System.Convert.ToInt32 (stageTime);
			if (remainingTime > 0) {
				gameObject.GetComponent<UILabel> ().text = "" + (remainingTime);
			} 
			else if (remainingTime == 0) 
			{
				EnableIngameUI ();
				gameObject.GetComponent<UILabel> ().text = "Go";
				timer_start = false;
					enemymanager.InitializeEnemyCar(0);
					gameObject.SetActive (false);
				// Waits frontEnemyTimer seconds, which come from the level table read in Start.
				Invoke("InitFronEnemy", frontEnemyTimer);
			}
		}
	}
	public void InitFronEnemy()
    {
		enemymanager.InitilizeFrontEnemy();
	}

	/// <summary>
	/// Mirrors DisableIngameUI, except traffic_panel stays hidden.
	/// </summary>
	void EnableIngameUI()
	{
		playerCar.GetComponent<CarControllerV2>().enabled = true;
		firebtn.SetActive(true);
		rocketbtn.SetActive(true);
		levelTimerlbl.SetActive(true);
		levelTargetlbl.SetActive(true);
		Health.SetActive(true);
	}

	void DisableIngameUI(){

		traffic_panel.SetActive(false);
		playerCar.GetComponent<CarControllerV2> ().enabled = false;
		firebtn.SetActive(false);
		rocketbtn.SetActive(false);
		levelTimerlbl.SetActive(false);
		levelTargetlbl.SetActive(false);
		Health.SetActive(false);
	}

}
