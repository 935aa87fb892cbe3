/*
 * Checks enemy spawning, kill order and win/lose rules inside level play.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void SpawnPlacementDependsOnTheModeAndTheLastDeath()
    {
        Level(1);
        EnemyManager manager = Get<EnemyManager>("GameManager");
        // In chase mode the first car spawns at z −170 in one of three lanes, facing 180°. With a
        // last death position set, the next car spawns at −100. Once that car is destroyed and a
        // frame has run, spawning falls back to −170.
        manager.InitializeEnemyCar(1);
        Transform first = Engine.Find("EnemyB(Clone)").transform;
        Assert.Equal(-170, first.position.z);
        Assert.Contains(first.position.x, new[] { 14f, 3f, 6f });
        Assert.Equal(180, first.eulerAngles.y);
        manager.lastCarDiePosition = first;
        manager.InitializeEnemyCar(2);
        Assert.Equal(-100, Engine.Find("EnemyC(Clone)").transform.position.z);
        Object.Destroy(first.gameObject);
        Do("run 0.02");
        manager.InitializeEnemyCar(3);
        Assert.Equal(-170, Engine.Find("EnemyD(Clone)").transform.position.z);

        // In attacking mode firing cars spawn at fixed spots: (9, 60), then (4, 100) after a
        // death. A death at x 5 moves the next spawn to x 13.
        Get<SmoothFollowCsharp>("MainCamera").gamemode = SmoothFollowCsharp.GameMode.ATTACKING;
        manager.lastCarDiePosition = null;
        manager.InitializeEnemyCar(1);
        Transform firing = Engine.Find("FiringEnemyB(Clone)").transform;
        Assert.Equal(new Vector3(9, -14.17854f, 60), firing.position);
        manager.lastCarDiePosition = firing;
        manager.InitializeEnemyCar(2);
        Assert.Equal(new Vector3(4, -14.17854f, 100), Engine.Find("FiringEnemyC(Clone)").transform.position);
        firing.position = new Vector3(5, -14.17854f, 60);
        manager.InitializeEnemyCar(3);
        Assert.Equal(13, Engine.Find("FiringEnemyD(Clone)").transform.position.x);
    }

    [Fact]
    public void KillsSpawnTypesAThenBThenCThenDUntilTheTarget()
    {
        // On level 4 each kill spawns the next type, A to D. The fifth kill spawns none and leaves
        // the target count at 0.
        Level(4);
        Do("run 3.6");
        var spawned = new List<string>();
        for (int kill = 0; kill < 5; kill++)
        {
            GameObject.FindWithTag("Enemy").GetComponent<EnemyController>().Update_EnemyHealth(100);
            GameObject next = GameObject.FindWithTag("Enemy");
            if (next != null) spawned.Add(next.name);
            Do("run 0.05");
        }
        Assert.Equal(new[] { "EnemyA(Clone)", "EnemyB(Clone)", "EnemyC(Clone)", "EnemyD(Clone)" }, spawned);
        Assert.Equal(0, Get<InGame>("UI Root").totalTarget);
    }

    [Fact]
    public void OnlyTheLastTargetWinsAndAFailedLevelIsNotWon()
    {
        Level(1);
        InGame hud = Get<InGame>("UI Root");
        // One target update does not clear the level. After a game over, the time scale is reset
        // and another update still does not count as a win.
        hud.Update_Total_Target();
        Do("run 2.1");
        Assert.False(Shows("LevelClear"));
        hud.GameOverWhenCarHit();
        Do("run 2.1");
        Assert.True(Shows("GameOver"));
        Time.timeScale = 1;
        hud.Update_Total_Target();
        Do("run 2.1");
        Assert.False(Shows("LevelClear"));
    }
}
