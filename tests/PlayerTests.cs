/*
 * Plays level 1 through Play.Level, which starts afresh, opens the level from the menu and runs
 * its first frame. Each fact then moves the player car directly, feeds axis and run commands, or
 * calls game methods such as damage and spawning. It checks pickups, HUD labels, warnings, game
 * over, tile recycling and lane limits. Several facts rely on timing thresholds, so their run
 * lengths matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PlayerTests
{
    /// <summary>
    /// The car is looked up anew on every access, because each Level call reloads it and death
    /// destroys it.
    /// </summary>
    static GameObject Player { get { return Engine.Find("PlayerCar"); } }

    /// <summary>
    /// Moves the car on x and z but keeps its height.
    /// </summary>
    static void Place(float x, float z) { Player.transform.position = new Vector3(x, Player.transform.position.y, z); }

    [Fact]
    public void PickupsAddMissilesAndAFiringCarHitEndsTheLevel()
    {
        Level(1);
        Do("run 3.6");
        GameObject pickup = Engine.Find("Pickup6");
        pickup.SetActive(true);
        // Driving onto the pickup hides it, counts it, shows one missile and enables the rocket
        // button's collider.
        Place(6, -60);
        Do("run 0.05");
        Assert.False(pickup.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalNumberOfPickUps"));
        Assert.Equal("1", Get<UILabel>("MissileLabel").text);
        Assert.True(Get<BoxCollider>("RocketButton").enabled);

        Get<EnemyManager>("GameManager").InitilizeFrontEnemy();
        Engine.Find("FrontAttacker(Clone)").transform.position = Player.transform.position;
        // A front attacker placed on the car ends the level only after a delay: there is no game
        // over at 1.9 s, but there is one by 2.1 s.
        Do("run 1.9");
        Assert.False(Shows("GameOver"));
        Do("run 0.2");
        Assert.True(Shows("GameOver"));
    }

    [Fact]
    public void WrongWaySignHurryUpAndFailByDistance()
    {
        Level(1);
        Do("run 3.6");
        // Yaw 0 points the car the wrong way. Yaw 180 is the normal heading, in which pushing
        // Vertical lowers z.
        Player.transform.localEulerAngles = Vector3.zero;
        Do("run 0.5");
        Assert.True(Shows("WrongWay"));
        Player.transform.localEulerAngles = new Vector3(0, 180, 0);

        GameObject car = GameObject.FindWithTag("Enemy");
        // 230 units behind the enemy shows HurryUp, and 420 behind for five seconds fails the
        // level.
        Place(9, car.transform.position.z + 230);
        Do("run 1");
        Assert.True(Shows("HurryUp"));
        Assert.False(Shows("GameOver"));
        Place(9, car.transform.position.z + 420);
        Do("run 5");
        Assert.True(Shows("GameOver"));
    }

    [Fact]
    public void HealthPackAtHalfHealthAndDeathAtZero()
    {
        Level(1);
        PlayerPrefs.SetInt("Health", 1);
        PlayerPrefs.SetInt("Armour", 1);
        PlayerController driver = Get<PlayerController>("PlayerCar");
        // At full health the pack is not used, so the stored count stays 1.
        Do("click \"UI Root\" HealthPackUp");
        Assert.Equal(1, PlayerPrefs.GetInt("Health"));
        driver.Update_EnemyHealth(60);
        // After 60 damage the health slider reads 0.4.
        Assert.Equal(0.4f, Get<UISlider>("PlayerHealth").value, 3);
        Do("click \"UI Root\" HealthPackUp", "click \"UI Root\" MissilePackUp");
        Assert.Equal(150, driver.PlayerHealth);
        Assert.Equal(0, PlayerPrefs.GetInt("Health"));
        Assert.Equal(0, PlayerPrefs.GetInt("Armour"));

        // The car explodes, the target label reads 1, and the car is removed about three seconds
        // later.
        driver.Update_EnemyHealth(150);
        driver.Update_EnemyHealth(10);
        Assert.Equal("1", Get<UILabel>("TargetLabel").text);
        Assert.NotNull(Engine.Find("Explosion(Clone)"));
        Do("run 3.1");
        Assert.Null(Engine.Find("PlayerCar"));
    }

    [Fact]
    public void LeavingATileMovesItAheadByTheLoopSoDrivingAlwaysHasATileAhead()
    {
        Level(1);
        // Stepping back 50 units at a time moves each tile left behind ahead, ending at −175 to
        // −325. The next SetPathAccordingly call moves Tile1 to −375 and the index to 2.
        foreach (float z in new[] { -3, -53, -103, -153 })
        {
            Place(9, z);
            Do("run 0.05");
        }
        PathGenerator path = Get<PathGenerator>("PathGenerator");
        Assert.Equal(new[] { -175f, -225, -275, -325 }, path.tiles.Select(tile => tile.transform.position.z));
        path.SetPathAccordingly();
        Assert.Equal(-375, Engine.Find("Tile1").transform.position.z);
        Assert.Equal(2, path.currentTileIndex);

        Level(1);
        Engine.Find("Pickup12").SetActive(true);
        // Thirty seconds of driving must always have a tile at a lower z than the car. The drive
        // also collects Pickup12 and passes the traffic car.
        Do("axis Horizontal -1", "run 0.3", "axis Horizontal 0", "axis Vertical 1");
        for (int second = 0; second < 30; second++)
        {
            Do("run 1");
            Assert.Contains(Get<PathGenerator>("PathGenerator").tiles, tile => tile.transform.position.z < Player.transform.position.z);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("TotalNumberOfPickUps"));
        Assert.True(Player.transform.position.z < Engine.Find("TrafficCar").transform.position.z);
    }

    [Fact]
    public void PickupsAreShownOrHiddenTogetherEveryTenSeconds()
    {
        Level(1);
        GameObject first = Engine.Find("Pickup6"), second = Engine.Find("Pickup12");
        first.SetActive(true);
        second.SetActive(false);
        Do("run 9.8");
        // The pickups switch on the ten-second mark, so they still differ at 9.8 s and match again
        // by 10.1 s.
        Assert.NotEqual(first.activeSelf, second.activeSelf);
        Do("run 0.3");
        Assert.Equal(first.activeSelf, second.activeSelf);
    }

    [Fact]
    public void VerticalPushesAlongZAndHorizontalStaysWithinTheLanes()
    {
        Level(1);
        Do("axis Vertical 1", "run 1");
        Assert.True(Player.transform.position.z < -1);
        Do("axis Vertical 0", "axis Horizontal -1", "run 2");
        // Steering stops near x 14 to the left and near x 4 to the right, with a small margin
        // allowed.
        Assert.InRange(Player.transform.position.x, 14, 14.21f);
        Do("axis Horizontal 1", "run 2");
        Assert.InRange(Player.transform.position.x, 3.79f, 4);
    }
}
