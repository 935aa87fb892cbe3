/*
 * Runs the menu scene (scene index 0), keeping all progress and the coin balance in PlayerPrefs.
 * It shows each level's star and lock icons from saved progress, lets the player step through a
 * row of gun objects, buy locked guns, and buy up to four upgrades for each gun stat. The private
 * index holds the selected gun: NextGun and BackGun move it, and BuyGun, CheckGunLocked and the
 * SetUpdateFor methods read it. Update redraws the stat sliders and the coin text every frame, so
 * purchases appear without explicit refresh calls. A failed purchase shows UIManager's warning
 * popup, and button actions play a SoundController click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    [Serializable]
    public class LevelAllStar
    {
        public GameObject[] Stars;
        public GameObject Lock;
    }

     /// <summary>
     /// Entry i stands for level i+1 in the saved star keys.
     /// </summary>
     public LevelAllStar[] levelallstar;

    [Serializable]
    public class GunsPrice
    {
        public int[] Aim;
        public int[] Senstivity;
        public int[] Speed;
        public int[] Strike;
    }
    
    public GameObject[] Guns;
    public Slider Aim;
    public Slider Senstivity;
    public Slider Speed;
    public Slider Strike;
    public GameObject BuyButton;
    public Text GunPRice;
    public GunsPrice[] gunsprice;
    public Text ScoreBar;
    /// <summary>
    /// Unlock price for each gun, indexed like Guns.
    /// </summary>
    public int[] GunCost;
    public int Level;
    public GameObject PlayButton;
    /// <summary>
    /// Selected gun; starts at 0 and stays within 0 to Guns.Length-1, because NextGun and BackGun
    /// only move it inside those bounds.
    /// </summary>
    int index;
    public Button GamePlayButton;

    protected static LevelManager _instance = null;
    /// <summary>
    /// Finds the scene's LevelManager on first access and caches it; returns null when the scene
    /// has none.
    /// </summary>
    public static LevelManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
            }

            return _instance;
        }
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Setup runs only in scene 0. The defaults of 2000 coins and one completed level are
        // written only when the keys are absent, so returning players keep their saves.
        if (Application.loadedLevel == 0)
        {
            checkStarsForLevels();

            Guns[index].SetActive(true);
            SetUpdateForGun(index);
            UpdateSlider(index);

            if (!PlayerPrefs.HasKey("TotalCoins"))
            {
                PlayerPrefs.SetInt("TotalCoins", 2000);
            }

            if (!PlayerPrefs.HasKey("LevelCompleted"))
            {
                PlayerPrefs.SetInt("LevelCompleted", 1);
            }
            // Runs on every menu start, so the current level is reset to 1 each time.
            UnLockALevel(1);
            SetCurrentLevel(1);
            checkLocksForLevels();
            checkStarsForLevels();
            CheckGunLocked();
        }
    }

    public void checkStarsForLevels()
    {

        for (int i = 0; i < levelallstar.Length; i++)
        {
            // The loop count is the saved star count for level i+1, or 0 if none was saved; for
            // example, a saved 2 activates Stars[0] and Stars[1].
            for (int j = 0; j < PlayerPrefs.GetInt("LevelstartCount_"+(i + 1)); j++)
            {
                levelallstar[i].Stars[j].SetActive(true);
                Debug.Log("Level Start # =" + i + "  j =" + j);
                Debug.Log("Counter  = " + PlayerPrefs.GetInt("LevelstartCount_" + j.ToString()));
            }
        }
    }

    public void checkLocksForLevels()
    {
        for (int i = 0; i < levelallstar.Length; i++)
        {
            // With LevelCompleted = 3, entries 0, 1 and 2 are unlocked and the rest stay locked.
            if (i < PlayerPrefs.GetInt("LevelCompleted"))
            {
                levelallstar[i].Lock.SetActive(false);
            }
            else
            {
                levelallstar[i].Lock.SetActive(true);
            }     
        }
    }

    public void CheckGunLocked()
    {
        // A gun counts as owned only when its key holds exactly "UnLocked"; otherwise the buy
        // button shows its price and Play is disabled.
        if (PlayerPrefs.GetString("Gun_" + index) != "UnLocked")
        {
            BuyButton.SetActive(true);
            GunPRice.text = GunCost[index].ToString();
            PlayButton.GetComponent<Button>().interactable = false;

        }
        else
        {
            BuyButton.SetActive(false);
            PlayButton.GetComponent<Button>().interactable = true;
        }
    }
    public void NextGun()
    {
        // At the last gun the index stays put, but the click sound and the lock check still run.
        if (index < Guns.Length - 1)
        {
            Guns[index].SetActive(false);
            index++;
            Guns[index].SetActive(true);
            UpdateSlider(index);
        }
        SoundController.Instance.ClickPlay();
        CheckGunLocked();

    }

    public void BackGun()
    {
        if (index > 0)
        {
            Guns[index].SetActive(false);
            index--;
            Guns[index].SetActive(true);
            UpdateSlider(index);
        }
        SoundController.Instance.ClickPlay();
        CheckGunLocked();
    }

    public void UpdateCoins()
    {
        ScoreBar.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }
    void Update()
    {
        // Refreshed every frame, so changes from purchases show at once.
        if (Application.loadedLevel == 0)
        {
            UpdateSlider(index);
            UpdateCoins();
        }
    }

    public void OnLevelSelect(int Level)
    {
        SoundController.Instance.ClickPlay();
    }

    public void SetLevelStars(int level, int stars)
    {
        // Stars are keyed by the 1-based level number, which matches the i+1 read in
        // checkStarsForLevels.
        PlayerPrefs.SetInt("LevelstartCount_" + level, stars);
    }

    public int GetStarsCount(int level)
    {
        return PlayerPrefs.GetInt("LevelstartCount_" + level);
    }

    public void UpdateSlider(int Gun)
    {
        
         // Upgrade levels are stored as floats from 0 to 4 and divided by 4, so level 3 sets the
         // slider to 0.75.
         Aim.value = PlayerPrefs.GetFloat("Gun_" + Gun + "_Aim") / 4;
         Senstivity.value = PlayerPrefs.GetFloat("Gun_" + Gun + "_Senstivity") / 4;
         Speed.value = PlayerPrefs.GetFloat("Gun_" + Gun + "_Speed") / 4;
         Strike.value = PlayerPrefs.GetFloat("Gun_" + Gun + "_Strike") / 4;
    }

    public void SetUpdateForGun(int Gun)
    {
       
    }

    public void SetUpdateForAim()
    {
        // The cap check comes first, so the short-circuit keeps the price index within 0 to 3. The
        // price of the current level is deducted and level+1 is stored: at level 1 with Aim[1] =
        // 500 and 1200 coins, 700 coins and level 2 remain. A maxed stat and a short balance both
        // show the same warning.
        if (GetUpdateForAim(index) < 4 && gunsprice[index].Aim[GetUpdateForAim(index)] <= PlayerPrefs.GetInt("TotalCoins"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - gunsprice[index].Aim[GetUpdateForAim(index)]);
            PlayerPrefs.SetFloat("Gun_" + index + "_Aim", (GetUpdateForAim(index)+1));
        }
        else
        {
            UIManager.Instance.popups = UIManager.PopUps.Warning;
            UIManager.Instance.showWarning();
        }

        SoundController.Instance.ClickPlay();
    }

    public void SetUpdateForSenstivity()
    {
        // Same steps as the aim upgrade, using the sensitivity prices and key.
        if (GetUpdateForSenstivity(index) < 4 && gunsprice[index].Senstivity[GetUpdateForSenstivity(index)] <= PlayerPrefs.GetInt("TotalCoins"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - gunsprice[index].Senstivity[GetUpdateForSenstivity(index)]);
            PlayerPrefs.SetFloat("Gun_" + index + "_Senstivity", (GetUpdateForSenstivity(index) + 1));
        }
        else
        {
            UIManager.Instance.popups = UIManager.PopUps.Warning;
            UIManager.Instance.showWarning();
        }
        SoundController.Instance.ClickPlay();
    }

    public void SetUpdateForSpeed()
    {
        // Same steps as the aim upgrade, using the speed prices and key.
        if (GetUpdateForSpeed(index) < 4 && gunsprice[index].Speed[GetUpdateForSpeed(index)] <= PlayerPrefs.GetInt("TotalCoins"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - gunsprice[index].Speed[GetUpdateForSpeed(index)]);
            PlayerPrefs.SetFloat("Gun_" + index + "_Speed", (GetUpdateForSpeed(index) + 1));
        }
        else
        {
            UIManager.Instance.popups = UIManager.PopUps.Warning;
            UIManager.Instance.showWarning();
        }
        SoundController.Instance.ClickPlay();
    }

    public void SetUpdateForStrike()
    {
        // Same steps as the aim upgrade, using the strike prices and key.
        if (GetUpdateForStrike(index) < 4 && gunsprice[index].Strike[GetUpdateForStrike(index)] <= PlayerPrefs.GetInt("TotalCoins"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - gunsprice[index].Strike[GetUpdateForStrike(index)]);
            PlayerPrefs.SetFloat("Gun_" + index + "_Strike", (GetUpdateForStrike(index) + 1));
        }
        else
        {
            UIManager.Instance.popups = UIManager.PopUps.Warning;
            UIManager.Instance.showWarning();
        }
        SoundController.Instance.ClickPlay();
    }

    public int GetUpdateForAim(int Gun)
    {
        // Truncates the stored float; a missing key reads as 0, meaning no upgrades.
        return (int)PlayerPrefs.GetFloat("Gun_" + Gun + "_Aim");
    }

    public int GetUpdateForSenstivity(int Gun)
    {
        return (int)PlayerPrefs.GetFloat("Gun_" + Gun + "_Senstivity");
    }

    public int GetUpdateForSpeed(int Gun)
    {
        return (int)PlayerPrefs.GetFloat("Gun_" + Gun + "_Speed");
    }

    public int GetUpdateForStrike(int Gun)
    {
        return (int)PlayerPrefs.GetFloat("Gun_" + Gun + "_Strike");
    }


    public void LevelLoad(int Level)
    {
         // Play is enabled only when both the stored current level and the requested level are at
         // most LevelCompleted; only then does the requested level become the stored current
         // level.
         if (GetCurrentLevel() <= PlayerPrefs.GetInt("LevelCompleted") && Level <= PlayerPrefs.GetInt("LevelCompleted"))
         {

                     GamePlayButton.interactable = true;
                      PlayerPrefs.SetInt("CurrentLevel", Level);
         }
         else
         {
             GamePlayButton.interactable = false;
         }
    }

    public void UnLockALevel(int level)
    {
        // The key is zero-based, so level 1 is stored as "Level_0".
        PlayerPrefs.SetString("Level_" + (level - 1), "UnLocked");
    }
    
    // For setting current level
    public void SetCurrentLevel(int level)
    {
        // Sets the field and the saved value together so they agree.
        Level = level;
        PlayerPrefs.SetInt("CurrentLevel", Level);
    }

    
    public int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel");
    }



    public void BuyGun()
    {
        // An owned gun skips the purchase; only the final lock refresh runs.
        if (PlayerPrefs.GetString("Gun_" + index) != "UnLocked")
        {
            // Unlocking and deducting happen together, only when the balance covers GunCost; 2000
            // coins and a cost of 1500 leave 500.
            if (GunCost[index] <= PlayerPrefs.GetInt("TotalCoins"))
            {
                PlayerPrefs.SetString("Gun_" + index, "UnLocked");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - GunCost[index]);
                InGame.AnalyticsShow("Gun_Buyed");
            }
            else
            {
                UIManager.Instance.popups = UIManager.PopUps.Warning;
                UIManager.Instance.showWarning();
            }
        }
        Debug.Log("Buy Gun Calling");
        // Updates the buy button and Play for the new ownership state.
        CheckGunLocked();
    }
}
