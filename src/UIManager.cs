/*
 * Runs the main-menu scene. Button handlers write three state fields (currentscreen, popups and
 * shoptype), then re-apply all three in turn through ShowScreen, ShowPopUp and ShowShop. Each of
 * those methods hides its group of panels before it turns one on. Coins, health and armour counts
 * live in PlayerPrefs: purchases take coins from it, and Update copies the counts into labels
 * every frame. Starting play hides every panel, shows the loading screen and loads GamePlay
 * asynchronously, and Update copies the load progress into a fill bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



using System;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// The top-level panel that ShowScreen turns on after hiding all the others.
    /// </summary>
    public enum CurrentScreen
    {
        MainMenu,
        Shop,
        LevelSelection,
        LevelTypes,
        Setting
    }
    /// <summary>
    /// The value none makes ShowPopUp hide every pop-up without showing another one.
    /// </summary>
    public enum PopUps
    {
        none,
        Exit,
        WatchingVideo,
        Warning

    }
    /// <summary>
    /// The sub-panel shown inside the shop. The value none, like any value that matches no branch,
    /// makes ShowShop hide all four sub-panels.
    /// </summary>
    public enum ShopType
    {
        none,
        Armour,
        CoinScreen,
        AirStrike,
        MediKits

    }
    /// <summary>
    /// ButtonGameMode sets this only when the chosen mode is unlocked; no other code in this class
    /// reads it.
    /// </summary>
    public enum GameMode
    {
        Easy,
        Medium,
        Hard
    }
    public GameObject MainMenu;
    public GameObject Shop;
    public GameObject Armour;
    public GameObject CoinScreen;
    public GameObject AirStrike;
    public GameObject MediKits;
    public GameObject LevelSelection;
    public GameObject LevelTypes;
    public GameObject Settings;

    public GameObject Exit;
    public GameObject WatchingVideos;
    public GameObject Warning;
    public GameObject LoadingScreen;

    /// <summary>
    /// Coin costs of the three health packs, used by BuyHealth at indices 0 to 2 for PackOne to
    /// PackThree. The array needs at least three entries, and ArmourPrice is used the same way by
    /// BuyArmour.
    /// </summary>
    public int[] HealthPrice;
    public int[] ArmourPrice;
    public Text HealthText;
    public Text ArmourText;
    public Image LoadingBar;

    /// <summary>
    /// Indices 0, 1 and 2 are the Easy, Medium and Hard buttons, which are tinted green when
    /// chosen. Index 3 is the button whose interactable flag lets the player continue. The array
    /// needs at least four elements, and each must have a Button component.
    /// </summary>
    public GameObject[] GameModesArray;

    /// <summary>
    /// Assigned by OnLevelPlay. Update reads it only while load is true, so it is not used before a
    /// load has started.
    /// </summary>
    AsyncOperation asyn_Op;
    protected static UIManager _instance = null;

    public CurrentScreen currentscreen;
    public PopUps popups;
    public ShopType shoptype;
    public GameMode gameMode;

    /// <summary>
    /// On first access it searches the scene for a UIManager and caches the result, so the search
    /// is not repeated. It returns null if the scene has none.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UIManager)) as UIManager;

            }
            return _instance;
        }
    }

    /// <summary>
    /// Shows only the main menu, clears the loading flag, asks for a banner ad and registers
    /// HandleNotification to receive push messages.
    /// </summary>
    void Start()
    {

        ShowScreen(CurrentScreen.MainMenu);

        load = false;


        GoogleMobileAdsImplement.Instance.ShowBanner();
        PushNotification.Init(HandleNotification);


    }

    /// <summary>
    /// Any notification, whatever its message, data or active flag, adds 500 to TotalCoins. A
    /// missing key reads as 0, so the first notification leaves a balance of 500.
    /// </summary>
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 500);

    }

    /// <summary>
    /// Becomes true in OnLevelPlay and turns on the progress readout in Update.
    /// </summary>
    bool load;
    /// <summary>
    /// Update reads both counters from PlayerPrefs on every frame, so a purchase shows in the
    /// labels on the next frame without a separate refresh. Missing keys show as 0.
    /// </summary>
    void Update()
    {
        if (load == true)
        {
            LoadingBar.fillAmount = asyn_Op.progress;
            Debug.Log(asyn_Op.progress);
        }
        HealthText.text = (PlayerPrefs.GetInt("Health")).ToString();
        ArmourText.text = (PlayerPrefs.GetInt("TotalNumberOfPickUps")).ToString();

    }


    /// <summary>
    /// Re-applies whatever pop-up is stored in popups. The Buy methods only set popups to Warning
    /// when coins fall short, so a call here is what actually shows the warning panel.
    /// </summary>
    public void showWarning()
    {
        ShowPopUp(popups);
    }
    #region Screens
    /// <summary>
    /// Calls HideAllScreens and then turns on the panel that matches screen; a value outside the
    /// enum leaves everything hidden.
    /// </summary>
    public void ShowScreen(CurrentScreen screen)
    {

        if (screen == CurrentScreen.MainMenu)
        {
            HideAllScreens();
            MainMenu.SetActive(true);

        }
        else if (screen == CurrentScreen.Shop)
        {
            HideAllScreens();
            Shop.SetActive(true);
        }

        else if (screen == CurrentScreen.LevelSelection)
        {
            HideAllScreens();
            LevelSelection.SetActive(true);
        }
        else if (screen == CurrentScreen.LevelTypes)
        {
            HideAllScreens();
            LevelTypes.SetActive(true);
        }
        else if (screen == CurrentScreen.Setting)
        {
            HideAllScreens();
            Settings.SetActive(true);
        }

    }

    /// <summary>
    /// Every branch clears all pop-ups first, so at most one pop-up is active when this returns.
    /// </summary>
    public void ShowPopUp(PopUps popUp)
    {
        if (popUp == PopUps.Exit)
        {
            HideAllPopUps();
            Exit.SetActive(true);

        }
        else if (popUp == PopUps.Warning)
        {
            HideAllPopUps();
            Warning.SetActive(true);
        }

        else if (popUp == PopUps.WatchingVideo)
        {
            HideAllPopUps();
            WatchingVideos.SetActive(true);
        }
        else if (popUp == PopUps.none)
        {
            HideAllPopUps();

        }
    }

    /// <summary>
    /// Must run after ShowScreen, because HideAllScreens also turns off Armour, CoinScreen and
    /// AirStrike and would undo the sub-panel chosen here.
    /// </summary>
    public void ShowShop(ShopType shop)
    {
        if (shop == ShopType.Armour)
        {
            HideShopScreen();
            Armour.SetActive(true);

        }
        else if (shop == ShopType.CoinScreen)
        {
            HideShopScreen();
            CoinScreen.SetActive(true);

        }
        else if (shop == ShopType.AirStrike)
        {
            HideShopScreen();
            AirStrike.SetActive(true);

        }
        else if (shop == ShopType.MediKits)
        {
            HideShopScreen();
            MediKits.SetActive(true);

        }

        else
        {
            HideShopScreen();

        }
    }
    #endregion

    #region HideScreens
    /// <summary>
    /// Also turns off three of the shop sub-panels; MediKits is turned off only by HideShopScreen.
    /// </summary>
    public void HideAllScreens()
    {
        MainMenu.SetActive(false);
        Shop.SetActive(false);
        Armour.SetActive(false);
        CoinScreen.SetActive(false);
        AirStrike.SetActive(false);

        LevelSelection.SetActive(false);
        LevelTypes.SetActive(false);
        Settings.SetActive(false);
    }

    public void HideAllPopUps()
    {

        Exit.SetActive(false);
        Warning.SetActive(false);
        WatchingVideos.SetActive(false);

    }

    public void HideShopScreen()
    {
        Armour.SetActive(false);
        CoinScreen.SetActive(false);
        AirStrike.SetActive(false);
        MediKits.SetActive(false);

    }
    #endregion

    #region MainScreen
    /// <summary>
    /// Handles the main-menu buttons, picked by the string that the UI event passes in. It plays
    /// the click sound, updates the state fields, then re-applies screen, pop-up and shop in that
    /// order. An unknown name changes no state but still re-applies the current state.
    /// </summary>
    public void ButtonClick(string ButtonName)
    {
        SoundController.Instance.ClickPlay();


        switch (ButtonName)
        {
            case "Play":
                // first_Play reads as 0 when the key is absent, and then Play goes straight to
                // loading GamePlay. Any non-zero value sends Play to the armour page of the shop.
                if (PlayerPrefs.GetInt("first_Play", 0) == 0)
                {
                    OnLevelPlay();
                    // The loading screen stays alone: the menu state is not re-applied over it.
                    return;
                }
                else
                {
                    currentscreen = CurrentScreen.Shop;
                    shoptype = ShopType.Armour;
                }
                break;


            case "Store":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.Armour;
                break;
            case "Setting":
                currentscreen = CurrentScreen.Setting;
                break;
            case "SettingBack":
                currentscreen = CurrentScreen.MainMenu;
                break;
            case "Games":
                // Games and RateUs only open a store page and leave the menu state as it was, so
                // the re-apply below changes nothing.
                Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
                break;
            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame&hl=en");
                break;

        }

        ShowScreen(currentscreen);
        ShowPopUp(popups);
        ShowShop(shoptype);
    }

    public void RemoveAds()
    {
        SoundController.Instance.ClickPlay();

    }
    #endregion

    #region ShopMenu
    /// <summary>
    /// Chooses a shop sub-panel. Weapons and Armour both select ShopType.Armour, and
    /// PlayLevelSelection leaves the shop for the level-type screen with no sub-panel.
    /// </summary>
    public void ButtonClickStoreMenu(string ButtonName)
    {
        SoundController.Instance.ClickPlay();


        switch (ButtonName)
        {
            case "Coins":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.CoinScreen;
                break;
            case "Armour":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.Armour;
                break;
            case "Weapons":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.Armour;
                break;
            case "Missile":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.AirStrike;
                break;
            case "MediKit":
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.MediKits;
                break;
            case "PlayLevelSelection":
                currentscreen = CurrentScreen.LevelTypes;
                shoptype = ShopType.none;
                break;

        }

        ShowScreen(currentscreen);
        ShowPopUp(popups);
        ShowShop(shoptype);
    }
    #endregion

    #region GameMode
    /// <summary>
    /// The tapped mode button turns green and the other two turn white. Medium and Hard count as
    /// unlocked only when their PlayerPrefs string is exactly "true"; a missing key reads as empty,
    /// so they start locked. When a mode is locked, its button is still highlighted, but gameMode
    /// keeps its old value and the continue button at index 3 is disabled.
    /// </summary>
    public void ButtonGameMode(string ButtonName)
    {
        SoundController.Instance.ClickPlay();


        switch (ButtonName)
        {
            case "Easy":
                gameMode = GameMode.Easy;
                GameModesArray[0].GetComponent<Button>().image.color = Color.green;
                GameModesArray[1].GetComponent<Button>().image.color = Color.white;
                GameModesArray[2].GetComponent<Button>().image.color = Color.white;
                GameModesArray[3].GetComponent<Button>().interactable = true;
                break;
            case "Medium":

                if (PlayerPrefs.GetString("Medium").Equals("true"))
                {
                    gameMode = GameMode.Medium;
                    GameModesArray[1].GetComponent<Button>().image.color = Color.green;
                    GameModesArray[0].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[2].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[3].GetComponent<Button>().interactable = true;


                }

                else
                {
                    GameModesArray[1].GetComponent<Button>().image.color = Color.green;
                    GameModesArray[0].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[2].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[3].GetComponent<Button>().interactable = false;
                }

                break;


            case "Hard":

                if (PlayerPrefs.GetString("Hard").Equals("true"))
                {
                    gameMode = GameMode.Hard;

                    GameModesArray[2].GetComponent<Button>().image.color = Color.green;
                    GameModesArray[1].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[0].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[3].GetComponent<Button>().interactable = true;

                }
                else
                {
                    GameModesArray[2].GetComponent<Button>().image.color = Color.green;
                    GameModesArray[0].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[1].GetComponent<Button>().image.color = Color.white;
                    GameModesArray[3].GetComponent<Button>().interactable = false;
                }


                break;

            // Moves on to level selection and resets every highlight and the continue button, so
            // the mode screen starts clean the next time it is shown.
            case "Play":
                currentscreen = CurrentScreen.LevelSelection;

                GameModesArray[0].GetComponent<Button>().image.color = Color.white;
                GameModesArray[1].GetComponent<Button>().image.color = Color.white;
                GameModesArray[2].GetComponent<Button>().image.color = Color.white;
                GameModesArray[3].GetComponent<Button>().interactable = false;
                break;

        }

        ShowScreen(currentscreen);
        ShowPopUp(popups);
        ShowShop(shoptype);
    }
    #endregion


    #region Warning
    /// <summary>
    /// Yes opens the coin page of the shop. No closes the pop-up and sets the sub-panel to coins,
    /// but leaves currentscreen as it was.
    /// </summary>
    public void WarningButton(string Button)
    {
        SoundController.Instance.ClickPlay();

        switch (Button)
        {
            case "Yes":
                popups = PopUps.none;
                currentscreen = CurrentScreen.Shop;
                shoptype = ShopType.CoinScreen;
                break;

            case "No":
                popups = PopUps.none;
                shoptype = ShopType.CoinScreen;
                break;


        }

        ShowScreen(currentscreen);
        ShowPopUp(popups);
        ShowShop(shoptype);
    } 
    #endregion

    #region BackButton
    /// <summary>
    /// Most cases set all three fields, so the re-apply below lands on a fixed state; for example,
    /// LevelType returns to the shop's armour page with no pop-up. Shop sets only the screen and
    /// sub-panel and keeps whatever pop-up was stored.
    /// </summary>
    public void BackButton(string Button)
    {
        SoundController.Instance.ClickPlay();

        switch (Button)
        {
            case "Shop":
                shoptype = ShopType.none;
                currentscreen = CurrentScreen.MainMenu;
                break;


            case "Settings":
                shoptype = ShopType.none;
                popups = PopUps.none;
                currentscreen = CurrentScreen.MainMenu;
                break;
            case "LevelType":
                shoptype = ShopType.Armour;
                popups = PopUps.none;
                currentscreen = CurrentScreen.Shop;
                break;
            case "LevelSelect":
                shoptype = ShopType.none;
                popups = PopUps.none;
                currentscreen = CurrentScreen.LevelTypes;
                break;
            // Exit shows the quit-confirmation pop-up over the main menu and asks for an
            // interstitial ad. The pop-up's Yes then reaches the Application.Quit case, which has
            // no effect in the editor, and No just closes it.
            case "Exit":
                shoptype = ShopType.none;
                popups = PopUps.Exit;
                currentscreen = CurrentScreen.MainMenu;

                GoogleMobileAdsImplement.Instance.ShowInterstitial();


                break;
            case "Yes":
                shoptype = ShopType.none;
                popups = PopUps.none;
                currentscreen = CurrentScreen.MainMenu;
                Application.Quit();
                break;

            case "No":
                shoptype = ShopType.none;
                popups = PopUps.none;
                currentscreen = CurrentScreen.MainMenu;
                break;


        }
        ShowScreen(currentscreen);
        ShowPopUp(popups);
        ShowShop(shoptype);

    }
    #endregion

    #region OnPayBtn

    /// <summary>
    /// Hides the banner and every group of panels, shows the loading screen and starts loading
    /// GamePlay in the background. Setting load before asyn_Op is assigned does no harm, because
    /// Update only runs on a later frame, after this method has returned.
    /// </summary>
    public void OnLevelPlay()
    {
        SoundController.Instance.ClickPlay();





        GoogleMobileAdsImplement.Instance.HideBanner();

        HideAllPopUps();
        HideAllScreens();
        HideShopScreen();

        LoadingScreen.SetActive(true);

        load = true;

        asyn_Op = Application.LoadLevelAsync("GamePlay");
        Debug.Log(asyn_Op.progress);

    }




    /// <summary>
    /// A pack is bought only when its price is no more than TotalCoins. The price is then taken off
    /// and Health goes up by 1, 3 or 5. For example, with 120 coins and HealthPrice[1] = 100,
    /// PackTwo leaves 20 coins and adds 3 health. When coins fall short, only popups becomes
    /// Warning, and nothing is shown here.
    /// </summary>
    public void BuyHealth(string Button)
    {
        SoundController.Instance.ClickPlay();


        switch (Button)
        {
            case "PackOne":
                if (HealthPrice[0] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - HealthPrice[0]);
                    PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("Health") + 1);
                }

                else
                {
                    popups = PopUps.Warning;
                }


                break;

            case "PackTwo":

                if (HealthPrice[1] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - HealthPrice[1]);
                    PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("Health") + 3);
                }

                else
                {
                    popups = PopUps.Warning;
                }

                break;
            case "PackThree":

                if (HealthPrice[2] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - HealthPrice[2]);
                    PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("Health") + 5);
                }

                else
                {
                    popups = PopUps.Warning;
                }


                break;
        }

    }





    /// <summary>
    /// Follows the same price check as BuyHealth, but adds 1, 3 or 5 to TotalNumberOfPickUps, the
    /// count that Update shows in ArmourText.
    /// </summary>
    public void BuyArmour(string Button)
    {
        SoundController.Instance.ClickPlay();


        switch (Button)
        {
            case "PackOne":
                if (ArmourPrice[0] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - ArmourPrice[0]);
                    PlayerPrefs.SetInt("TotalNumberOfPickUps", PlayerPrefs.GetInt("TotalNumberOfPickUps") + 1);
                }

                else
                {
                    popups = PopUps.Warning;
                }


                break;

            case "PackTwo":

                if (ArmourPrice[1] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - ArmourPrice[1]);
                    PlayerPrefs.SetInt("TotalNumberOfPickUps", PlayerPrefs.GetInt("TotalNumberOfPickUps") + 3);
                }

                else
                {
                    popups = PopUps.Warning;
                }

                break;
            case "PackThree":

                if (ArmourPrice[2] <= (PlayerPrefs.GetInt("TotalCoins")))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - ArmourPrice[2]);
                    PlayerPrefs.SetInt("TotalNumberOfPickUps", PlayerPrefs.GetInt("TotalNumberOfPickUps") + 5);



                }

                else
                {
                    popups = PopUps.Warning;
                }


                break;
        }

    }


    public void BuyCoins(string Name)
    {


    }

    #endregion



    #region socialMediaBtn


    public void FBButton(string Button)
    {

    } 
    #endregion


    /// <summary>
    /// Plays the click sound and, for Link1 to Link3, opens the matching store page; any other name
    /// does nothing more.
    /// </summary>
    public void GameQuit(string Button)
    {
        SoundController.Instance.ClickPlay();


        switch (Button)
        {
            case "Link1":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");

                break;

            case "Link2":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");

                break;
            case "Link3":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gamethree");

                break;

        }
    }

}
