using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 0, the menu, as a designer sets it up: the menu's screens, popups and shop panels, prices,
/// guns and their upgrade prices, six level entries, the sound controller, notifications and
/// analytics. Art is blank.
/// </summary>
public static class MainScene
{
    public static void Setup()
    {
        GameObject root = Make("UI Root");
        UIManager ui = root.AddComponent<UIManager>();
        LevelManager levels = root.AddComponent<LevelManager>();

        ui.MainMenu = Make("MainMenu", root);
        ui.Shop = Make("Shop", root, false);
        ui.Armour = Make("Armour", ui.Shop, false);
        ui.CoinScreen = Make("CoinScreen", ui.Shop, false);
        ui.AirStrike = Make("AirStrike", ui.Shop, false);
        ui.MediKits = Make("MediKits", ui.Shop, false);
        ui.LevelSelection = Make("LevelSelection", root, false);
        ui.LevelTypes = Make("LevelTypes", root, false);
        ui.Settings = Make("Settings", root, false);
        ui.Exit = Make("Exit", root, false);
        ui.WatchingVideos = Make("WatchingVideos", root, false);
        ui.Warning = Make("Warning", root, false);
        ui.LoadingScreen = Make("LoadingScreen", root, false);
        ui.LoadingBar = Add<Image>("LoadingBar", ui.LoadingScreen);
        ui.LoadingBar.fillAmount = 0;
        ui.HealthPrice = new[] { 200, 500, 800 };
        ui.ArmourPrice = new[] { 150, 400, 600 };
        ui.HealthText = Add<Text>("HealthText", ui.Shop);
        ui.ArmourText = Add<Text>("ArmourText", ui.Shop);
        ui.GameModesArray = new[] { "Easy", "Medium", "Hard", "ModePlay" }.Select(name => Add<Image>(name, ui.LevelTypes).gameObject).ToArray();
        foreach (GameObject mode in ui.GameModesArray) mode.AddComponent<Button>();
        ui.GameModesArray[3].GetComponent<Button>().interactable = false;

        levels.Guns = new[] { Make("Gun1", ui.Armour, false), Make("Gun2", ui.Armour, false) };
        levels.GunCost = new[] { 500, 1500 };
        levels.gunsprice = new[] { Upgrades(100), Upgrades(250) };
        levels.Aim = Add<Slider>("Aim", ui.Armour);
        levels.Senstivity = Add<Slider>("Senstivity", ui.Armour);
        levels.Speed = Add<Slider>("Speed", ui.Armour);
        levels.Strike = Add<Slider>("Strike", ui.Armour);
        levels.BuyButton = Make("BuyButton", ui.Armour);
        levels.GunPRice = Add<Text>("GunPrice", levels.BuyButton);
        levels.PlayButton = Add<Button>("PlayButton", ui.Armour).gameObject;
        levels.ScoreBar = Add<Text>("ScoreBar", root);
        levels.GamePlayButton = Add<Button>("GamePlayButton", ui.LevelSelection);
        levels.levelallstar = Enumerable.Range(1, 6).Select(level =>
        {
            GameObject entry = Make("Level" + level, ui.LevelSelection);
            return new LevelManager.LevelAllStar
            {
                Lock = Make("Level" + level + "Lock", entry),
                Stars = Enumerable.Range(1, 3).Select(star => Make("Level" + level + "Star" + star, entry, false)).ToArray()
            };
        }).ToArray();

        GameObject sound = Make("SoundController");
        SoundController sounds = sound.AddComponent<SoundController>();
        sounds.MainMenuMusic = Add<AudioSource>("MainMenuMusic", sound);
        sounds.GamePlayMusic = Add<AudioSource>("GamePlayMusic", sound);
        sounds.Click = Add<AudioSource>("ClickSound", sound);
        sounds.GameWin = Add<AudioSource>("WinSound", sound);
        sounds.GameLost = Add<AudioSource>("LostSound", sound);

        Add<NotificationManager>("NotificationManager");
        Add<GoogleAnalyticsV3>("GoogleAnalytics");
    }

    /// <summary>
    /// A gun's upgrade prices: four steps for each of the four upgrades.
    /// </summary>
    static LevelManager.GunsPrice Upgrades(int step)
    {
        int[] prices = { step, step * 2, step * 3, step * 4 };
        return new LevelManager.GunsPrice { Aim = prices, Senstivity = prices, Speed = prices, Strike = prices };
    }
}
