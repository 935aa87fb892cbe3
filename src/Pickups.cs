/*
 * Keeps the missile pickup count in PlayerPrefs, so it persists across scenes. Every 10 seconds it
 * also shows or hides all pickup objects at once. Awake registers it in RefController for InGame
 * and PlayerController.
 */
using UnityEngine;

public class Pickups : MonoBehaviour {

	// Use this for initialization
    public GameObject[] total_Pickups;
    private int pickUp_Generate_Status;

    void Awake()
    {
        Singleton<RefController>.Instance.pickUpsController_ref = this;
    }


	void Start () {

        // The first check runs at once, then every 10 seconds.
        InvokeRepeating("CheckIsPickUpGenerate", 0, 10);

	}
	
	// Update is called once per frame
	void Update () {

	}


    void CheckIsPickUpGenerate()
    {
        // The integer overload excludes the maximum, so this yields 0 or 1, which hides or shows
        // the pickups with even odds.
        pickUp_Generate_Status = Random.Range(0, 2);

        if (pickUp_Generate_Status == 0)
        {
            PickupsEnableOrDisable(false);

        }
        else
        {
            PickupsEnableOrDisable(true);
        }

    }


    void PickupsEnableOrDisable(bool val)
    {
        if (total_Pickups.Length != 0)
        {
            for (int i = 0; i < total_Pickups.Length; i++)
            {
                total_Pickups[i].gameObject.SetActive(val);
            }
        }

    }

    /// <summary>
    /// Adds a signed amount: +1 per collected pickup and -1 per rocket. There is no floor.
    /// </summary>
    public void SetPickUps(int pickUpsInc)
    {
        PlayerPrefs.SetInt("TotalNumberOfPickUps", GetPickUps() + pickUpsInc);

    }

    public int GetPickUps()
    {
        return PlayerPrefs.GetInt("TotalNumberOfPickUps",0);
    }
}
