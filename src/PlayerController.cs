/*
 * Tracks the player car's health, collects pickups, and hands each tile it leaves to PathGenerator
 * for recycling. Every 5 seconds it compares its z position with an enemy car's to warn of or
 * cause a fail. Every 2 seconds it raycasts ahead to show a sign when it faces the object tagged
 * "start". At zero health it runs a timed death sequence: an explosion for 2 seconds, fire for 1
 * second, then destruction.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public GameObject startingpoint;
    public UISlider PlayerHealthSlider;
    public GameObject hurryUplbl;
    public GameObject negitiveSignImg;
    private GameObject enemyPosition;

    public InGame ingame;

    public GameObject explosion_prefab;
    public GameObject fire_prefab;
    
    private Vector3 dist;
    private GameObject explosionobj;
    private GameObject fireobj;

    public float PlayerHealth = 100;

    public int rocketDamageVal = 50;
    public int bulletDamageVal = 5;
    // Use this for initialization
    void Start()
    {
        // The first distance check comes after 5 seconds, then every 5 seconds. The raycast check
        // starts after 2 seconds and repeats every 2 seconds.
        InvokeRepeating("DirectionCheck", 5, 5);
        InvokeRepeating("ShowNagitiveImg", 2,2);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "PickUps" && this.gameObject.tag == "Player")
        {
            print("pickup cube hide");
            // The trigger belongs to a child object, so the whole pickup is hidden by deactivating
            // its parent.
            col.gameObject.transform.parent.gameObject.SetActive(false);
            Singleton<RefController>.Instance.pickUpsController_ref.SetPickUps(1);
            Singleton<RefController>.Instance.ingameRef.PickUps_btn_ColliderOnOff();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Tiles")
        {
           // The tile's own index is handed over first, because SetPathAccordingly moves the tile
           // at that index.
           int currentTileIndex = other.gameObject.GetComponent<TileIndex>().thisTileIndex;
           if (GameObject.FindGameObjectWithTag("PathGenerator") != null)
            {
                GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().currentTileIndex = currentTileIndex;
                GameObject.FindGameObjectWithTag("PathGenerator").GetComponent<PathGenerator>().SetPathAccordingly();
            }
        }
    }


    void SaveEnemyPosition()
    {
        // Takes the first tagged car: "Enemy" when defending and "EnemyFiring" when attacking. The
        // result is kept until that object is destroyed.
        if (GameObject.Find("MainCamera").GetComponent<SmoothFollowCsharp>().gamemode == SmoothFollowCsharp.GameMode.DEFENDING)
            enemyPosition = GameObject.FindGameObjectWithTag("Enemy");
        else
            enemyPosition = GameObject.FindGameObjectWithTag("EnemyFiring");
    }

    void DirectionCheck()
    {

        if (enemyPosition == null)
        { 
            SaveEnemyPosition();
            // With no such car in the scene there is nothing to measure until the next check.
            if (enemyPosition == null)
                return;
        }

        // Positive z means the player is ahead of the enemy. For example, 650 against 300 gives
        // 350, which shows the hurry label but does not fail.
        dist = this.gameObject.transform.position - enemyPosition.transform.position;

        if (dist.z > 200)
        {
            HurryUpMsg(true);
        }
        else
        {
            HurryUpMsg(false);
        }

        if (dist.z > 400)
        {
            print("game over");
            // Setting the timer to 0 does not fail the level by itself. InGame's next frame takes
            // it below zero, and UpdateTimer then fails the level.
            ingame.timer = 0;
        }

    }

    void ShowNagitiveImg()
    {
        RaycastHit myRayHit;

        // If the ray hits nothing, the sign keeps its current state.
        if (Physics.Raycast(transform.position, transform.forward * 1000000, out myRayHit))
        { 
            print("hit =" + myRayHit.transform.name);
            if(myRayHit.collider.tag == "start")
            {
                print("aaaho");
                negitiveSignImg.SetActive(true);

            }
            else
            {
                negitiveSignImg.SetActive(false);


            }
        }

    }


    public void Update_EnemyHealth(int healthReduceRate)
    {
        // Positive values hurt and negative values heal. For example, 100 minus 5 is 95, which
        // puts the slider at 0.95.
        PlayerHealth = PlayerHealth - healthReduceRate;
        PlayerHealthSlider.GetComponent<UISlider>().value = PlayerHealth / 100;
        Check_PlayerHealth();

    }

    public void GameOverAfterHit()
    {
        // Zeroing the slider here skips Check_PlayerHealth, so this path has no explosion. InGame
        // fails the level after 2 seconds instead.
        PlayerHealthSlider.GetComponent<UISlider>().value = 0;
        ingame.GameOverWhenCarHit();
    }

    public void UpdateHealth(int val)
    {
        Debug.Log(string.Empty);
        PlayerHealth = val;
        Update_EnemyHealth(-50);
    }

    void Check_PlayerHealth()
    {

        // Reads the slider, not PlayerHealth. At or below zero the car explodes and reports one
        // target down, once: as the enemies do, the controller is disabled for its death sequence.
        if (enabled && PlayerHealthSlider.GetComponent<UISlider>().value <= 0)
        {
            enabled = false;
            Explosion_Initialize();
            ingame.Update_Total_Target();
        }
    }

    void Explosion_Initialize()
    {
        explosionobj = Instantiate(explosion_prefab, this.gameObject.transform.position, Quaternion.identity) as GameObject;
        explosionobj.transform.localPosition = this.gameObject.transform.localPosition;

        Invoke("Destroy_Explosion", 2);
    }
    void Destroy_Explosion()
    {
        Destroy(explosionobj);
        Fire_Initialize();
    }

    void Fire_Initialize()
    {
        fireobj = Instantiate(fire_prefab, this.gameObject.transform.position, Quaternion.identity) as GameObject;

        // Turns the car's box collider back on for the last second before the car and the fire are
        // destroyed.
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
        Invoke("DestroyCar", 1);
    }
    void DestroyCar()
    {
        Destroy(this.gameObject);
        Destroy(fireobj);
    }


    void HurryUpMsg(bool val)
    {
        hurryUplbl.SetActive(val);

    }

    void OnCollisionEnter(Collision collision)
    {
        // Touching an attacking enemy car ends the level, whatever the current health.
        if (collision.gameObject.tag == "EnemyFiring")
        {
            Debug.Log("inside enemy firing");
            GameOverAfterHit();

        }
    }
}
