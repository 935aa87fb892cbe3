/*
 * Sets up the current level from the LevelsController arrays, which are indexed by level minus
 * one. It then counts down the level timer, counts targets down as they are destroyed, and handles
 * the HUD buttons and the win and fail pop-ups. Awake registers this object in RefController
 * before any Start runs, so PlayerController and Pickups can reach it. The timer is shared state:
 * once a fail sets it to 0, the timer != 0 checks in the target counters stop a later level clear.
 * Time.timeScale 0 freezes play behind each pop-up and the pause menu.
 */
using UnityEngine;

public class InGame : MonoBehaviour
{
    public UILabel timelbl;
    public UILabel targetlbl;
    public UILabel Health;
    public UILabel MissileCount;

    [HideInInspector]
    public int totalTarget;
    /// <summary>
    /// Targets left in attacking levels; the target label shows this instead of totalTarget when
    /// the camera is in ATTACKING mode.
    /// </summary>
    public int totalTargetAttacking;
    /// <summary>
    /// Counted down by Update_FrontEnemy_Target with a floor of zero; nothing else here reads it.
    /// </summary>
    public int totalFrontTargetAttacking;
    [HideInInspector]
    public float timer;

    [HideInInspector]
    public float maxTimer;
    private LevelsController levelController;

    private PlayerController playercontroller;

    public CarControllerV2 carv2controller;
    public WeaponController wc;

    public GameObject levelClearPopUp;
    public GameObject gameOverPopUp;
    public GameObject pickupsBtn;
    public GameObject HealthLabels;
    public BoxCollider PlayerBoxCollder;
    public GameObject pauseMenu;
    public BoxCollider[] btnsColl;

    /// <summary>
    /// Per-type enemy counts for this level, copied from LevelsController.EnemyList in Start.
    /// </summary>
    public int EnemyTypeA;
    public int EnemyTypeB;
    public int EnemyTypeC;
    public int EnemyTypeD;

    /// <summary>
    /// Set in Start, not Awake, and only by the first instance, so a later InGame never replaces
    /// it.
    /// </summary>
    public static InGame Instance = null;

    void Awake()
    {
        Singleton<RefController>.Instance.ingameRef = this;
    }

    // Use this for initialization
    void Start()
    {

        if (Instance == null)
            Instance = this;




        levelController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<LevelsController>();
        playercontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        PickUps_btn_ColliderOnOff();

        EnemyTypeA = levelController.EnemyList[LevelManager.Instance.GetCurrentLevel() - 1].AEnemyCount;
        EnemyTypeB = levelController.EnemyList[LevelManager.Instance.GetCurrentLevel() - 1].BEnemyCount;
        EnemyTypeC = levelController.EnemyList[LevelManager.Instance.GetCurrentLevel() - 1].CEnemyCount;
        EnemyTypeD = levelController.EnemyList[LevelManager.Instance.GetCurrentLevel() - 1].DEnemyCount;
        // After the counts are read, so that its decrement counts the opening A car.
        Initialize();

        Debug.Log("EnemyCount A = " + EnemyTypeA + "   EnemyType B=" + EnemyTypeB + " EnemyType C=" + EnemyTypeC + " EnemType D=" + EnemyTypeD);

    }

    // Update is called once per frame
    void Update()
    {
        UpdateTimer();
    }



    void Initialize()
    {
        // Level 3 reads totalTimer[2]; the timer starts full.
        maxTimer = levelController.totalTimer[LevelManager.Instance.GetCurrentLevel() - 1];
        timer = maxTimer;
        Debug.Log("Current Levels=" + LevelManager.Instance.GetCurrentLevel());

        // Every fifth level (5, 10, 15) is an attacking level with a longer collider (z size 7).
        // Every other level, such as 7, is a defending level with z size 4.
        if (LevelManager.Instance.GetCurrentLevel() % 5 == 0)
        {
            GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().gamemode = SmoothFollowCsharp.GameMode.ATTACKING;
            GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().CheckCameraTarget();
            PlayerBoxCollder.size = new Vector3(PlayerBoxCollder.size.x, PlayerBoxCollder.size.y, 7);
        }
        else
        {
            GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().gamemode = SmoothFollowCsharp.GameMode.DEFENDING;
            GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().CheckCameraTarget();
            PlayerBoxCollder.size = new Vector3(PlayerBoxCollder.size.x, PlayerBoxCollder.size.y, 4);
        }

       




        totalTarget = levelController.totalTarget[LevelManager.Instance.GetCurrentLevel() - 1];
        totalTargetAttacking = levelController.totalAttackingTarget[LevelManager.Instance.GetCurrentLevel() - 1];
        totalFrontTargetAttacking = levelController.FrontEnemyAttackers[LevelManager.Instance.GetCurrentLevel() - 1];

        if (GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().gamemode == SmoothFollowCsharp.GameMode.DEFENDING)
            targetlbl.gameObject.GetComponent<UILabel>().text = totalTarget.ToString();
        else
            targetlbl.gameObject.GetComponent<UILabel>().text = totalTargetAttacking.ToString();




        // With no stored health packs, the label keeps whatever text it already has.
        if (PlayerPrefs.GetInt("Health") > 0)
        {
            Health.gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Health").ToString();
        }
        if (Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps() > 0)
        {
            MissileCount.gameObject.GetComponent<UILabel>().text = Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps().ToString();
        }
        EnemyTypeA = EnemyTypeA - 1;



    }

    void UpdateTimer()
    {

        // Runs each frame from Update. While Time.timeScale is 0, deltaTime is 0, so a timer
        // already at 0 stays there.
        timer = timer - Time.deltaTime;
        if (timer < 0)
        {
            Time.timeScale = 0;
            Debug.Log("Level failed *********************************");

            gameOverPopUp.SetActive(true);
            AnalyticsShow("Failed");
            SoundController.Instance.GameLostPlay();
            carv2controller.dashBoard = false;
            // Marks the level failed, as LevelFailed does, so the next frames do not fail it again.
            timer = 0;
        }

        // Convert.ToInt32 rounds to the nearest integer, with halves going to even. For example,
        // 29.6 shows as 30 and 12.5 shows as 12.
        timelbl.gameObject.GetComponent<UILabel>().text = System.Convert.ToInt32(timer).ToString();

        // Written every frame, so "Remaining" always holds the last rounded time, including 0
        // after a fail.
        PlayerPrefs.SetInt("Remaining", System.Convert.ToInt32(timer));
    }


    public void GameOverWhenCarHit()
    {
        // Invoke runs on scaled time, so LevelFailed fires 2 seconds later only if play is not
        // frozen in the meantime.
        Invoke("LevelFailed", 2);

    }


    /// <summary>
    /// Unlike a timeout in UpdateTimer, this path sends no analytics event and plays no sound.
    /// </summary>
    void LevelFailed()
    {
        Time.timeScale = 0;
        Debug.Log("Level failed *********************************");

        carv2controller.dashBoard = false;
        gameOverPopUp.SetActive(true);
        timer = 0;
    }

    public void Update_Total_Target()
    {
        // The count has a floor of zero. Each call made at zero with time left schedules the clear
        // pop-up again.
        if (totalTarget != 0)
        {
            totalTarget = totalTarget - 1;
            targetlbl.gameObject.GetComponent<UILabel>().text = totalTarget.ToString();

        }
        // timer != 0 keeps a level that has already failed, whose timer is 0, from also being
        // cleared.
        if (totalTarget == 0 && timer != 0)
        {

                Debug.Log("Level Clear *********************************");
                Invoke("PopUpShowDelay", 2f);

        }



    }

    public void Update_Total_Attacking_Target()
    {

        // This is the attacking-level twin of Update_Total_Target and follows the same floor and
        // time rule.
        if (totalTargetAttacking > 0)
        {
            totalTargetAttacking = totalTargetAttacking - 1;
            targetlbl.gameObject.GetComponent<UILabel>().text = totalTargetAttacking.ToString();
        }


        if (totalTargetAttacking == 0 && timer != 0)
        {

            Debug.Log("Level Clear *********************************");
            Invoke("PopUpShowDelay", 2f);

        }



    }


    public void Update_FrontEnemy_Target()
    {
       
            if (totalFrontTargetAttacking != 0)
                totalFrontTargetAttacking = totalFrontTargetAttacking - 1;
       
    }

    public void PickUps_btn_ColliderOnOff()
    {
        // The count lives in PlayerPrefs through Pickups. This refresh runs at start, after each
        // pickup and after each rocket.
        int i = Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps();
        print("PickUps_btn_ColliderOnOff " + i);
        // The button collider is enabled only for a positive count. The label shows the raw count,
        // even 0 or less.
        if (i <= 0)
        {
            pickupsBtn.gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "_0007_Missile";
            pickupsBtn.GetComponent<BoxCollider>().enabled = false;
        }

        else
        {
            pickupsBtn.gameObject.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "_0007_Missile";
            pickupsBtn.GetComponent<BoxCollider>().enabled = true;
        }
        MissileCount.gameObject.GetComponent<UILabel>().text = Singleton<RefController>.Instance.pickUpsController_ref.GetPickUps().ToString();

    }

    /// <summary>
    /// Runs 2 seconds after the last target falls and freezes play behind the clear pop-up.
    /// </summary>
    void PopUpShowDelay()
    {
        Time.timeScale = 0;
        levelClearPopUp.SetActive(true);

        // This key advances only when it is exactly one ahead of CurrentLevel. For example, 4
        // against level 3 becomes 5, while 3 against level 3 stays 3.
        if ((PlayerPrefs.GetInt("PopUpShowDelay") - PlayerPrefs.GetInt("CurrentLevel")) == 1)
        {
            PlayerPrefs.SetInt("PopUpShowDelay", (PlayerPrefs.GetInt("PopUpShowDelay") + 1));
        }

        // This unlocks one more level only when the player is at or beyond the furthest level
        // reached. LevelCompleted 3 on level 3 becomes 4, and 5 on level 3 stays 5.
        if (PlayerPrefs.GetInt("LevelCompleted") <= PlayerPrefs.GetInt("CurrentLevel"))
            PlayerPrefs.SetInt("LevelCompleted", (PlayerPrefs.GetInt("LevelCompleted") + 1));

        AnalyticsShow("Game_Win");
        SoundController.Instance.GameWinPlay();
        PlayerPrefs.SetInt("first_Play", 1);
        carv2controller.dashBoard = false;
    }

    /// <summary>
    /// Static, so it finds the analytics object in the scene on each call. If there is none,
    /// nothing is logged. The event value is GameController's selected level.
    /// </summary>
    public static void AnalyticsShow(string val)
    {

        GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
        if (googleAnalytics != null)
        {
            googleAnalytics.LogEvent(new EventHitBuilder()
                            .SetEventCategory("LevelStatus")
                            .SetEventAction(val)
                            .SetEventLabel(string.Empty)
                            .SetEventValue(Singleton<GameController>.Instance.SelectedLevel));
        }
    }


    public void PausedBtnClicked()
    {
        pauseMenu.SetActive(true);
        // Needs at least two colliders in btnsColl. They are turned off while paused and back on
        // in ResumeBtn.
        btnsColl[0].enabled = false;
        btnsColl[1].enabled = false;
        Time.timeScale = 0;
        GoogleMobileAdsImplement.Instance.ShowHeyzApp();
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
        btnsColl[0].enabled = true;
        btnsColl[1].enabled = true;
        pauseMenu.SetActive(false);
    }


    public void Fire_btn_Clicked()
    {
        wc.Fire();
    }
    /// <summary>
    /// Fires, then spends one stored pickup and refreshes the button, which disables itself once
    /// the count reaches 0.
    /// </summary>
    public void Rocket_btn_Clicked()
    {
        wc.Rocket();
        Singleton<RefController>.Instance.pickUpsController_ref.SetPickUps(-1);
        PickUps_btn_ColliderOnOff();
        Debug.Log("Missile up");

        // The stored Armour count also drops by one per rocket, but never below zero.
        if (PlayerPrefs.GetInt("Armour") > 0)
        {
            PlayerPrefs.SetInt("Armour", (PlayerPrefs.GetInt("Armour") - 1));
        }
    }

    public void HealthPackUp()
    {
        Debug.Log("Health up");
        // A pack is used only when health is at or below 50 and one is in stock, and it costs one
        // stored pack. UpdateHealth(100) sets health to 100 and then subtracts -50, leaving 150
        // and a slider value of 1.5.
        if (playercontroller.PlayerHealth <= 50 && PlayerPrefs.GetInt("Health") > 0)
        {
            playercontroller.PlayerHealth = 100f;
            playercontroller.UpdateHealth(100);
            PlayerPrefs.SetInt("Health", (PlayerPrefs.GetInt("Health") - 1));
        }
    }

    /// <summary>
    /// This touches only the stored Armour count, which has a floor of zero, and not the pickup
    /// count.
    /// </summary>
    public void MissilePackUp()
    {
        Debug.Log("Missile up");
        if (PlayerPrefs.GetInt("Armour") > 0)
        {
            PlayerPrefs.SetInt("Armour", (PlayerPrefs.GetInt("Armour") - 1));
        }
    }








}
