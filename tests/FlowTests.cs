/*
 * Plays whole levels through the Play helpers (Level, Do, Get, Shows) and checks how control
 * passes between screens and objects: pausing and the two ways to resume, the replay, next and
 * home buttons of the popups, the traffic car's moves, and the view the camera follows in each
 * mode. Do takes commands as strings, such as "run 3.6" or a click naming an object and a method,
 * as in "click PauseMenu Replay".
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class FlowTests
{
    [Fact]
    public void PauseStopsTimeAndBothResumesGoBack()
    {
        Level(1);
        Do("run 3.6", "click \"UI Root\" PausedBtnClicked");
        Assert.True(Shows("PauseMenu"));
        // While paused, the fire and pause buttons' colliders are off, so they take no clicks.
        Assert.False(Get<BoxCollider>("FireButton").enabled || Get<BoxCollider>("PauseButton").enabled);
        Assert.Equal("ShowHeyzApp", GoogleMobileAdsImplement.Instance.requests.Last());
        string time = Get<UILabel>("TimeLabel").text;
        Do("run 2");
        // The clock label stays the same through the run, so paused time does not count down.
        Assert.Equal(time, Get<UILabel>("TimeLabel").text);
        Do("click \"UI Root\" ResumeBtn");
        Assert.False(Shows("PauseMenu"));
        Assert.True(Get<BoxCollider>("FireButton").enabled && Get<BoxCollider>("PauseButton").enabled);
        Assert.Equal(1, Time.timeScale);
        // The second resume goes through the pause menu's own Resume rather than the HUD's
        // ResumeBtn; both must restore timeScale 1.
        Do("click \"UI Root\" PausedBtnClicked", "click PauseMenu Resume");
        Assert.False(Shows("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ReplayNextAndHomeFromThePopups()
    {
        Level(2);
        InGame first = Get<InGame>("UI Root");
        Do("click PauseMenu Replay", "run 0.05");
        // Assert.True(first == null) rather than Assert.Null: the replaced InGame still exists as
        // a reference and equals null only through the engine's == on a destroyed object.
        Assert.True(first == null);
        Assert.Equal(1, Application.loadedLevel);
        Do("click GameOver Replay", "run 0.05");
        Assert.Contains("Replay GameOverUIController", Log.ToString());
        Do("click LevelClear Next", "run 0.05");
        Assert.Equal(1, Application.loadedLevel);
        // Next from level 2 stays in scene 1 and loads the next level, whose target label reads 4.
        Assert.Equal("4", Get<UILabel>("TargetLabel").text);
        Do("click GameOver Home", "run 0.05");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shows("MainMenu"));
    }

    [Fact]
    public void TrafficDrivesOnDodgesEnemiesAndIsPushedBackByThePlayer()
    {
        Level(1);
        GameObject traffic = Engine.Find("TrafficCar");
        float z = traffic.transform.position.z;
        Do("run 1");
        // The traffic car covers 30 units toward -z in one second of run.
        Assert.Equal(z - 30, traffic.transform.position.z, 0);

        Get<EnemyManager>("GameManager").InitializeEnemyCar(0);
        Engine.Find("EnemyA(Clone)").transform.position = traffic.transform.position;
        Do("run 0.05");
        Assert.Equal(6, traffic.transform.position.x);

        traffic.rigidbody.velocity = new Vector3(0, 0, 10);
        Engine.Find("PlayerCar").transform.position = traffic.transform.position;
        Do("run 0.05");
        Assert.True(traffic.rigidbody.velocity.z < 0);
    }

    [Fact]
    public void CameraFollowsTheTargetOfTheLevelsMode()
    {
        Level(1);
        Engine.Find("PlayerCar").transform.position = new Vector3(12, -14.59f, -20);
        Do("run 1");
        Transform camera = Engine.Find("MainCamera").transform;
        Assert.Equal(0, Vector3.Distance(Engine.Find("DefendingView").transform.position, camera.position), 1);
        Assert.Equal(180, camera.eulerAngles.y);

        PlayerPrefs.SetInt("CurrentLevel", 5);
        Application.LoadLevel(Application.loadedLevel);
        Do("run 1");
        camera = Engine.Find("MainCamera").transform;
        Assert.Equal(0, Vector3.Distance(Engine.Find("AttackingView").transform.position, camera.position), 1);
        Assert.Equal(0, camera.eulerAngles.y);
    }
}
