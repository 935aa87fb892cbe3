/*
 * Drives the main-menu scene through the Play helpers and checks the screens shown, the stored
 * preferences, the ad requests and the log. xUnit makes a new instance for each fact, so the
 * constructor's Start gives every fact a fresh engine and first-run state. The first fact fixes
 * that state: 2000 coins, level 1 completed and current, and the first gun showing at 500 and not
 * owned. Later facts click buttons in order, each screen depending on the one before, and set
 * preferences directly between clicks to reach states such as low coins or an unlocked mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Runs before every fact. Play.cs disables parallel runs for the assembly, so facts cannot
    /// share the engine.
    /// </summary>
    public MenuTests() { Start(); }

    [Fact]
    public void MenuStartShowsTheMainMenuAndStoresTheFirstRun()
    {
        Assert.True(Shows("MainMenu"));
        Assert.False(Shows("Shop"));
        // Start clears the request list, so this banner request must come from this menu start.
        Assert.Contains("ShowBanner", GoogleMobileAdsImplement.Instance.requests);
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.False(Engine.Find("Level1Lock").activeSelf);
        Assert.True(Engine.Find("Level2Lock").activeSelf);
        Assert.False(Engine.Find("Level1Star1").activeSelf);
        Assert.True(Engine.Find("Gun1").activeSelf);
        Assert.True(Engine.Find("BuyButton").activeSelf);
        Assert.Equal("500", Get<Text>("GunPrice").text);
        // Play stays off until gun 0 is bought; GunsSwitchWithinBoundsAndBuyOnAFreshStart shows
        // that buying it turns Play on.
        Assert.False(Get<Button>("PlayButton").interactable);
        Assert.Equal("2000", Get<Text>("ScoreBar").text);
        Assert.Equal("0", Get<Text>("HealthText").text);
        Assert.True(Get<AudioSource>("MainMenuMusic").isPlaying);
        // Start sends Console error output to Log, so an exception written there fails the check.
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void NavigationShowsTheScreenPopupAndShopPanelTheButtonsSet()
    {
        // Each click command names the "UI Root" object, then a handler and its argument. Every
        // assertion depends on the screens left by the clicks before it.
        Do("click \"UI Root\" ButtonClick Store");
        Assert.True(Shows("Shop") && Shows("Armour") && !Shows("MainMenu"));
        Do("click \"UI Root\" ButtonClickStoreMenu Missile");
        Assert.True(Shows("AirStrike") && !Shows("Armour"));
        Do("click \"UI Root\" ButtonClickStoreMenu PlayLevelSelection");
        Assert.True(Shows("LevelTypes") && !Shows("Shop"));
        // Going back from the level types lands on the shop's Armour panel, not on the main menu.
        Do("click \"UI Root\" BackButton LevelType");
        Assert.True(Shows("Armour"));
        Do("click \"UI Root\" BackButton Shop", "click \"UI Root\" ButtonClick Setting");
        Assert.True(Shows("Settings") && !Shows("MainMenu"));
        Do("click \"UI Root\" ButtonClick SettingBack", "click \"UI Root\" BackButton Exit");
        // The Exit popup opens over the main menu, and opening it also records an interstitial
        // request.
        Assert.True(Shows("MainMenu") && Shows("Exit"));
        Assert.Contains("ShowInterstitial", GoogleMobileAdsImplement.Instance.requests);
        Do("click \"UI Root\" BackButton Yes");
        Assert.False(Shows("Exit"));
        // Quitting only writes a log line, so the run goes on to the next clicks.
        Assert.Contains("Application.Quit", Log.ToString());
        Do("click \"UI Root\" ButtonClick RateUs", "click \"UI Root\" GameQuit Link2");
        // The rate button and the second link each log an OpenURL line with their store address.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.shootergame", Log.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.gametwo", Log.ToString());
    }

    [Fact]
    public void DifficultyEnablesPlayOnlyForAnUnlockedMode()
    {
        // On a fresh start only Easy is unlocked. The chosen mode turns green and the others
        // white, and ModePlay is on only when the chosen mode is unlocked.
        Do("click \"UI Root\" ButtonGameMode Easy");
        Assert.Equal(Color.green, Get<Image>("Easy").color);
        Assert.True(Get<Button>("ModePlay").interactable);
        Do("click \"UI Root\" ButtonGameMode Medium");
        Assert.Equal(Color.green, Get<Image>("Medium").color);
        Assert.Equal(Color.white, Get<Image>("Easy").color);
        Assert.False(Get<Button>("ModePlay").interactable);
        // A mode counts as unlocked once the string "true" is stored under its name.
        PlayerPrefs.SetString("Hard", "true");
        Do("click \"UI Root\" ButtonGameMode Hard");
        Assert.True(Get<Button>("ModePlay").interactable);
        // Play resets the choice, so Hard turns white again and ModePlay goes off.
        Do("click \"UI Root\" ButtonGameMode Play");
        Assert.True(Shows("LevelSelection"));
        Assert.Equal(Color.white, Get<Image>("Hard").color);
        Assert.False(Get<Button>("ModePlay").interactable);
    }

    [Fact]
    public void PacksTakeTheirPriceOrStoreTheWarning()
    {
        // The run step lets the labels refresh. PackTwo costs 500 and gives 3 health, and
        // PackThree costs 600 and gives 5 armour, leaving 2000 − 500 − 600 = 900 coins.
        Do("click \"UI Root\" BuyHealth PackTwo", "click \"UI Root\" BuyArmour PackThree", "run 0.1");
        Assert.Equal(2000 - 500 - 600, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("3", Get<Text>("HealthText").text);
        Assert.Equal("5", Get<Text>("ArmourText").text);
        // With only 100 coins PackOne is refused: the coins and the 3 stored health stay, and the
        // popup state becomes Warning.
        PlayerPrefs.SetInt("TotalCoins", 100);
        Do("click \"UI Root\" BuyHealth PackOne");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(3, PlayerPrefs.GetInt("Health"));
        Assert.Equal(UIManager.PopUps.Warning, Get<UIManager>("UI Root").popups);
    }

    [Fact]
    public void GunsSwitchWithinBoundsAndBuyOnAFreshStart()
    {
        // Buying gun 0 costs 500 (2000 → 1500). It stores UnLocked, sends exactly one analytics
        // event, hides BuyButton and turns Play on.
        Do("click \"UI Root\" BuyGun");
        Assert.Equal(1500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("UnLocked", PlayerPrefs.GetString("Gun_0"));
        Assert.Equal("Gun_Buyed", Get<GoogleAnalyticsV3>("GoogleAnalytics").events.Single().action);
        Assert.False(Engine.Find("BuyButton").activeSelf);
        Assert.True(Get<Button>("PlayButton").interactable);
        // BackGun on the first gun leaves Gun1 showing. The two NextGun clicks end on Gun2, which
        // is priced 1500.
        Do("click \"UI Root\" BackGun");
        Assert.True(Engine.Find("Gun1").activeSelf);
        Do("click \"UI Root\" NextGun", "click \"UI Root\" NextGun");
        Assert.True(Engine.Find("Gun2").activeSelf && !Engine.Find("Gun1").activeSelf);
        Assert.Equal("1500", Get<Text>("GunPrice").text);
        PlayerPrefs.SetInt("TotalCoins", 1000);
        // 1000 coins are less than the 1500 price, so the Warning shows and nothing is taken.
        Do("click \"UI Root\" BuyGun");
        Assert.True(Shows("Warning"));
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void UpgradesTakeTheStepPriceUpToLevelFour()
    {
        // The two aim steps cost 100 and then 200, leaving 1700 coins and the slider at 0.5.
        Do("click \"UI Root\" SetUpdateForAim", "click \"UI Root\" SetUpdateForAim", "run 0.1");
        Assert.Equal(2000 - 100 - 200, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(0.5f, Get<Slider>("Aim").value);
        PlayerPrefs.SetInt("TotalCoins", 200);
        // With 200 coins the third aim step is refused, and the coins stay unchanged.
        Do("click \"UI Root\" SetUpdateForAim");
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shows("Warning"));
        Do("click \"UI Root\" WarningButton No");
        Assert.False(Shows("Warning"));
        // With gun 0's stored strike level at 4, the strike upgrade is refused: the coins stay at
        // 200 and the Warning shows.
        PlayerPrefs.SetFloat("Gun_0_Strike", 4);
        Do("click \"UI Root\" SetUpdateForStrike");
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shows("Warning"));
    }

    [Fact]
    public void LevelChoiceWithinTheCompletedLevelsAndStarsOnTheNextLoad()
    {
        // Only levels up to LevelCompleted can be chosen. Level 2 is taken and turns
        // GamePlayButton on, while level 3 keeps the current level at 2 and turns the button off.
        PlayerPrefs.SetInt("LevelCompleted", 2);
        Do("click \"UI Root\" LevelLoad 2");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Get<Button>("GamePlayButton").interactable);
        Do("click \"UI Root\" LevelLoad 3");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.False(Get<Button>("GamePlayButton").interactable);
        // Stars and progress are only shown after the scene reloads and runs a moment. Two stars
        // for level 1 show star images 1 and 2 and hide 3, and with 6 levels completed the locks
        // on levels 2 to 6 are gone.
        Get<LevelManager>("UI Root").SetLevelStars(1, 2);
        PlayerPrefs.SetInt("LevelCompleted", 6);
        Application.LoadLevel("MainScene");
        Do("run 0.05");
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(star => Engine.Find("Level1Star" + star).activeSelf));
        Assert.False(Engine.Find("Level2Lock").activeSelf || Engine.Find("Level6Lock").activeSelf);
    }

    [Fact]
    public void PlayShowsTheLoadingScreenThenLoadsTheLevel()
    {
        // Play shows the loading screen and hides the banner. One frame at 60 fps is enough to
        // load scene 1, after which the menu objects no longer exist.
        Do("click \"UI Root\" ButtonClick Play");
        Assert.True(Shows("LoadingScreen") && !Shows("Shop"));
        Assert.Contains("HideBanner", GoogleMobileAdsImplement.Instance.requests);
        Engine.Frame(1 / 60f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(Engine.Find("MainMenu"));
    }
}
