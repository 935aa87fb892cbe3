using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Scene 1, a level, as a designer sets it up: the level tables, the player car facing -z with the
/// camera's two targets on it, the HUD and popups under "UI Root" (placed far above the road), the
/// road tiles laid toward -z, pickups and a traffic car ahead of the player, the start marker behind
/// it, and the enemy prefabs.
/// Cars stand at y -14.59 in 2-high boxes; the tiles and pickups lie flat below that height, so that
/// shots and the cars' rays pass over them. Art is blank.
/// </summary>
public static class GamePlay
{
    const float CarY = -14.59f;

    public static void Setup()
    {
        GameObject explosion = Engine.MakePrefab(Make("Explosion"));
        GameObject fire = Engine.MakePrefab(Make("Fire"));

        GameObject manager = Make("GameManager", tag: "GameManager");
        EnemyManager enemies = manager.AddComponent<EnemyManager>();
        LevelsController table = manager.AddComponent<LevelsController>();
        manager.AddComponent<LevelManager>();
        table.totalTimer = new[] { 60, 60, 60, 60, 90, 90 };
        table.totalTarget = new[] { 2, 3, 4, 5, 1, 6 };
        table.totalAttackingTarget = new[] { 0, 0, 0, 0, 2, 0 };
        table.FrontEnemyAttackers = new[] { 1, 1, 1, 1, 0, 1 };
        table.FrontEnemyAttackers_Timer = new[] { 30, 5, 20, 20, 0, 15 };
        table.EnemyList = new[] { Counts(2, 0, 0, 0), Counts(2, 1, 0, 0), Counts(2, 1, 1, 0), Counts(2, 1, 1, 1), Counts(2, 0, 0, 0), Counts(3, 1, 1, 1) };

        BoxCollider playerBox = Box("PlayerCar", null, new Vector3(9, CarY, 0), new Vector3(2.5f, 2, 4), "Player");
        GameObject player = playerBox.gameObject;
        player.transform.localEulerAngles = new Vector3(0, 180, 0);
        player.AddComponent<Rigidbody>().mass = 1000;
        CarControllerV2 carController = player.AddComponent<CarControllerV2>();
        player.AddComponent<SlotBsedController>().Car = player;
        PlayerController driver = player.AddComponent<PlayerController>();
        driver.explosion_prefab = explosion;
        driver.fire_prefab = fire;
        GameObject defendingView = Make("DefendingView", player);
        defendingView.transform.localPosition = new Vector3(0, 0, 3);
        GameObject attackingView = Make("AttackingView", player);
        attackingView.transform.localPosition = new Vector3(0, 0, -5);
        attackingView.transform.localEulerAngles = new Vector3(0, 180, 0);

        GameObject camera = Make("MainCamera");
        camera.transform.localPosition = defendingView.transform.position;
        SmoothFollowCsharp follow = camera.AddComponent<SmoothFollowCsharp>();
        follow.defendingTarget = defendingView.transform;
        follow.attackingTarget = attackingView.transform;

        GameObject root = Make("UI Root");
        root.transform.localPosition = new Vector3(0, 1000, 0);
        root.AddComponent<Fire>();
        InGame ingame = root.AddComponent<InGame>();
        ingame.carv2controller = carController;
        ingame.wc = camera.AddComponent<WeaponController>();
        ingame.PlayerBoxCollder = playerBox;
        ingame.timelbl = Add<UILabel>("TimeLabel", root);
        ingame.targetlbl = Add<UILabel>("TargetLabel", root);
        ingame.MissileCount = Add<UILabel>("MissileLabel", root);
        ingame.Health = Add<UILabel>("HealthLabel", root);
        ingame.Health.text = "0";
        ingame.HealthLabels = ingame.Health.gameObject;
        GameObject fireButton = Box("FireButton", root, new Vector3(2, 0, 0), new Vector3(1, 1, 0)).gameObject;
        GameObject pauseButton = Box("PauseButton", root, new Vector3(4, 0, 0), new Vector3(1, 1, 0)).gameObject;
        ingame.pickupsBtn = Box("RocketButton", root, new Vector3(6, 0, 0), new Vector3(1, 1, 0)).gameObject;
        Add<UISprite>("Background", ingame.pickupsBtn);
        ingame.btnsColl = new[] { fireButton.GetComponent<BoxCollider>(), pauseButton.GetComponent<BoxCollider>() };
        ingame.pauseMenu = Add<BaseUI>("PauseMenu", root, false).gameObject;
        ingame.levelClearPopUp = Add<BaseUI>("LevelClear", root, false).gameObject;
        ingame.gameOverPopUp = Add<GameOverUIController>("GameOver", root, false).gameObject;

        driver.ingame = ingame;
        driver.PlayerHealthSlider = Add<UISlider>("PlayerHealth", root);
        driver.PlayerHealthSlider.value = 1;
        driver.hurryUplbl = Add<UILabel>("HurryUp", root, false).gameObject;
        driver.negitiveSignImg = Add<UISprite>("WrongWay", root, false).gameObject;
        driver.startingpoint = Box("Start", null, new Vector3(9, CarY, 300), new Vector3(20, 4, 1), "start").gameObject;

        GameStarterTimer starter = Add<UILabel>("Countdown", root).gameObject.AddComponent<GameStarterTimer>();
        starter.playerCar = player;
        starter.firebtn = fireButton;
        starter.rocketbtn = ingame.pickupsBtn;
        starter.levelTimerlbl = ingame.timelbl.gameObject;
        starter.levelTargetlbl = ingame.targetlbl.gameObject;
        starter.Health = ingame.Health.gameObject;
        starter.traffic_panel = Make("TrafficPanel", root);
        starter.CameraReference = camera;

        PathGenerator path = Make("PathGenerator", tag: "PathGenerator").AddComponent<PathGenerator>();
        path.sizeOfEachTile = -50;
        path.tiles = Enumerable.Range(1, 4).Select(index =>
        {
            BoxCollider tile = Box("Tile" + index, null, new Vector3(9, -15.5f, 75 - 50 * index), new Vector3(20, 0.2f, 50), "Tiles");
            tile.isTrigger = true;
            tile.gameObject.AddComponent<TileIndex>().thisTileIndex = index;
            return tile.gameObject;
        }).ToArray();

        Pickups pickups = Add<Pickups>("PickUps");
        pickups.total_Pickups = new[] { 6, 12 }.Select(x =>
        {
            GameObject holder = Make("Pickup" + x, pickups.gameObject);
            Box("Cube", holder, new Vector3(x, -15.45f, -60), new Vector3(1, 0.3f, 1), "PickUps").isTrigger = true;
            return holder;
        }).ToArray();

        GameObject traffic = Box("TrafficCar", null, new Vector3(12, CarY, -200), new Vector3(2.5f, 2, 5)).gameObject;
        traffic.transform.localEulerAngles = new Vector3(0, 180, 0);
        traffic.AddComponent<Rigidbody>();
        traffic.AddComponent<TrafficCars>().playeCar = player;

        Add<GoogleAnalyticsV3>("GoogleAnalytics");

        enemies.PlayerCar = player;
        enemies.EnemyCars = "ABCD".Select(type => Enemy<EnemyController>("Enemy" + type, "Enemy", 100, explosion, fire)).ToArray();
        enemies.SurvivalEnemyCars = "ABCD".Select(type => Enemy<EnemyControllerSurvival>("FiringEnemy" + type, "EnemyFiring", 0, explosion, fire)).ToArray();
        enemies.AttackingEnemyCars = new[] { Enemy<EnemyController>("FrontAttacker", "EnemyFiring", 100, explosion, fire) };
    }

    static LevelsController.SurvivalEnemy Counts(int a, int b, int c, int d)
    {
        return new LevelsController.SurvivalEnemy { AEnemyCount = a, BEnemyCount = b, CEnemyCount = c, DEnemyCount = d };
    }

    /// <summary>
    /// An enemy car prefab with its controller, its own health slider, a box and a rigidbody.
    /// </summary>
    static GameObject Enemy<T>(string name, string tag, float speed, GameObject explosion, GameObject fire) where T : Component, new()
    {
        GameObject car = Box(name, null, Vector3.zero, new Vector3(2.5f, 2, 5), tag).gameObject;
        car.AddComponent<Rigidbody>();
        dynamic controller = car.AddComponent<T>();
        controller.enemyHealthSlider = Add<UISlider>("HealthSlider", car);
        controller.enemyHealthSlider.value = 1;
        controller.explosion_prefab = explosion;
        controller.fire_prefab = fire;
        controller.speed = speed;
        return Engine.MakePrefab(car);
    }
}
