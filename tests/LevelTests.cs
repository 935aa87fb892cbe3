/*
 * Plays single levels through the Play helpers and checks the rules of a match: the countdown
 * before play, the set-up a level reads from its tables and from stored PlayerPrefs, losing when
 * the clock runs out, firing and rockets, how defending and attacking enemy cars move, and winning
 * once the target count reaches zero. Kill, Steer and the command strings of Do come from Play;
 * enemies are found by their tags, Enemy in levels 1 and 3 and EnemyFiring in level 5.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Looked up on each use, as a reload brings new objects under the same names.
    /// </summary>
    static GameObject Player { get { return Engine.Find("PlayerCar"); } }
    static InGame Hud { get { return Get<InGame>("UI Root"); } }

    [Fact]
    public void CountdownThenGoTurnsTheGameOnAndTheEnemiesCome()
    {
        Level(2);
        Assert.False(Shows("FireButton") || Shows("TrafficPanel") || Get<CarControllerV2>("PlayerCar").enabled);
        var shown = new List<string>();
        // Steps one frame of 1/60 s at a time and keeps each countdown text once, in the order
        // first seen, so the expected list fails on a missing or reordered number.
        while (Shows("Countdown"))
        {
            if (!shown.Contains(Get<UILabel>("Countdown").text)) shown.Add(Get<UILabel>("Countdown").text);
            Engine.Frame(1 / 60f);
        }
        Assert.Equal(new[] { "4", "3", "2", "1" }, shown);
        Assert.Equal("Go", Get<UILabel>("Countdown").text);
        Assert.True(Shows("FireButton") && Shows("TimeLabel") && Get<CarControllerV2>("PlayerCar").enabled);
        Assert.NotNull(Engine.Find("EnemyA(Clone)"));
        Do("run 4.9");
        // The FrontAttacker arrives between 4.9 and 5.1 seconds of run after Go.
        Assert.Null(Engine.Find("FrontAttacker(Clone)"));
        Do("run 0.2");
        Assert.NotNull(Engine.Find("FrontAttacker(Clone)"));
    }

    [Fact]
    public void LevelSetUpReadsTheTablesAndTheStoredPacks()
    {
        Level(1);
        Assert.Equal(SmoothFollowCsharp.GameMode.DEFENDING, Get<SmoothFollowCsharp>("MainCamera").gamemode);
        Assert.Equal(4, Get<BoxCollider>("PlayerCar").size.z);
        Assert.Equal("2", Get<UILabel>("TargetLabel").text);
        Assert.Equal("60", Get<UILabel>("TimeLabel").text);

        PlayerPrefs.SetInt("Health", 2);
        PlayerPrefs.SetInt("TotalNumberOfPickUps", 3);
        PlayerPrefs.SetInt("LevelCompleted", 5);
        PlayerPrefs.SetInt("CurrentLevel", 5);
        Application.LoadLevel(Application.loadedLevel);
        Do("run 0.05");
        Assert.Equal(SmoothFollowCsharp.GameMode.ATTACKING, Get<SmoothFollowCsharp>("MainCamera").gamemode);
        // With the stored values, level 5 reads as attacking, with a longer player box (7 against
        // 4), a 90-second clock, and the stored health and missile counts on their labels.
        Assert.Equal(7, Get<BoxCollider>("PlayerCar").size.z);
        Assert.Equal("2", Get<UILabel>("TargetLabel").text);
        Assert.Equal("90", Get<UILabel>("TimeLabel").text);
        Assert.Equal("2", Get<UILabel>("HealthLabel").text);
        Assert.Equal("3", Get<UILabel>("MissileLabel").text);
    }

    [Fact]
    public void ClockRunningOutFailsTheLevel()
    {
        Level(1);
        Hud.timer = 1;
        Do("run 0.6");
        Assert.Equal("0", Get<UILabel>("TimeLabel").text);
        // The clock label already reads 0 after 0.6, yet the popup only comes by 1.1.
        Assert.False(Shows("GameOver"));
        Do("run 0.5");
        Assert.True(Shows("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Failed", Get<GoogleAnalyticsV3>("GoogleAnalytics").events.Last().action);
        Assert.True(Get<AudioSource>("LostSound").isPlaying);
        Do("run 1");
        GoogleAnalyticsV3 analytics = Get<GoogleAnalyticsV3>("GoogleAnalytics");
        Do("click GameOver Replay", "run 0.05");
        // analytics is taken before the replay, so this counts on the same object's list: the
        // frames run while the popup shows and the replay add no second Failed event.
        Assert.Single(analytics.events, e => e.action == "Failed");
    }

    [Fact]
    public void FireEveryQuarterSecondAndRocketsSpendMissiles()
    {
        Level(1);
        PlayerPrefs.SetInt("TotalNumberOfPickUps", 1);
        Do("run 3.6");
        GameObject car = GameObject.FindWithTag("Enemy");
        Steer(car, 2);
        Do("click \"UI Root\" OnPressedState");
        Steer(car, 1.1f);
        Do("click \"UI Root\" OnReleaseState");
        Steer(car, 1);
        UISlider health = car.transform.FindChild("HealthSlider").GetComponent<UISlider>();
        // Holding fire between press and release leaves the enemy at 0.8 health.
        Assert.Equal(0.8f, health.value, 3);
        Do("click \"UI Root\" Rocket_btn_Clicked");
        // The one stored missile takes a further 0.5 health, and then the count, the button and
        // the label show none left.
        Assert.Equal(0.3f, health.value, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalNumberOfPickUps"));
        Assert.False(Get<BoxCollider>("RocketButton").enabled);
        Assert.Equal("0", Get<UILabel>("MissileLabel").text);
    }

    [Fact]
    public void DefendingCarsDodgeAndAKillBringsTheNextCar()
    {
        Level(3);
        Do("run 3.6");
        GameObject car = GameObject.FindWithTag("Enemy");
        float z = car.transform.position.z;
        Do("run 1");
        // A defending car comes 15 units toward -z in a second.
        Assert.Equal(z - 15, car.transform.position.z, 0);
        Player.transform.position = new Vector3(car.transform.position.x, Player.transform.position.y, 0);
        float x = car.transform.position.x;
        Do("run 0.5");
        // Placing the player in the car's lane makes the car change its x.
        Assert.NotEqual(x, car.transform.position.x);

        Kill(car);
        Assert.Equal(3, Hud.totalTarget);
        Assert.Equal("3", Get<UILabel>("TargetLabel").text);
        Assert.NotNull(Engine.Find("Explosion(Clone)"));
        Assert.NotNull(Engine.Find("EnemyA(Clone)"));
        Do("run 3.1");
        // After 3.1 the killed car and its explosion are gone; car == null holds through the
        // engine's == for destroyed objects.
        Assert.True(car == null);
        Assert.Null(Engine.Find("Explosion(Clone)"));
    }

    [Fact]
    public void AttackingCarsHoldTheirDistanceAndKillsWinTheLevel()
    {
        Level(5);
        Do("run 3.6");
        GameObject car = GameObject.FindWithTag("EnemyFiring");
        Assert.Equal(9, car.transform.position.x);
        Do("axis Horizontal -1", "run 0.5", "axis Horizontal 0", "run 2");
        // After the player's half second to the left, the attacker keeps 100 units ahead in z and
        // takes the player's x.
        Assert.Equal(Player.transform.position.z + 100, car.transform.position.z, 0);
        Assert.Equal(Player.transform.position.x, car.transform.position.x, 0);

        Kill(car);
        Assert.Equal(1, Hud.totalTargetAttacking);
        Assert.Equal("1", Get<UILabel>("TargetLabel").text);
        GameObject next = GameObject.FindWithTag("EnemyFiring");
        // The next attacker comes in on the other side: x 4 if the killed one was right of 8, else
        // x 13.
        Assert.Equal(car.transform.position.x > 8 ? 4 : 13, next.transform.position.x, 0);
        Do("run 3.1");
        Assert.True(car == null);
        Assert.Null(Engine.Find("Explosion(Clone)"));
        Kill(next);
        Do("run 2.1");
        Assert.True(Shows("LevelClear"));
    }

    [Fact]
    public void KillingTheTargetWinsTheLevel()
    {
        Level(1);
        Do("run 3.6");
        Kill(GameObject.FindWithTag("Enemy"));
        Kill(GameObject.FindWithTag("Enemy"));
        Assert.Equal("0", Get<UILabel>("TargetLabel").text);
        Do("run 1.9");
        Assert.False(Shows("LevelClear"));
        Do("run 0.2");
        // The win popup follows the last kill between 1.9 and 2.1 seconds of run, then time stops
        // and LevelCompleted becomes 2.
        Assert.True(Shows("LevelClear"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("first_Play"));
        Assert.Equal("Game_Win", Get<GoogleAnalyticsV3>("GoogleAnalytics").events.Last().action);
        Assert.True(Get<AudioSource>("WinSound").isPlaying);

        Do("click LevelClear Replay", "run 3.6");
        Kill(GameObject.FindWithTag("Enemy"));
        Kill(GameObject.FindWithTag("Enemy"));
        Do("run 2.1");
        Assert.True(Shows("LevelClear"));
        // Winning level 1 again leaves LevelCompleted at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        Do("click LevelClear Next", "run 0.05");
        Assert.Equal("3", Get<UILabel>("TargetLabel").text);
    }
}
