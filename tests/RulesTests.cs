using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the enemies, asteroids, bosses and highscores, in the scenes the host builds.
/// </summary>
public class RulesTests
{
    static PlayerController Ship { get { return PlayerController.player; } }

    static LevelManager Level { get { return Object.FindObjectOfType<LevelManager>(); } }

    /// <summary>
    /// An endless run during its countdown, with the ship holding its fire.
    /// </summary>
    static void HeldFireRun()
    {
        HostGame.Start("TestSelravex");
        HostGame.Do("wait 0.5");
        Ship.ToggleStoryShootLocked();
    }

    [Fact]
    public void WaveEnemiesSpawnWithTheLifeAndScoreDDAGaveTheirPrefab()
    {
        HeldFireRun();
        // The enemy RandomGeneration brings at the start is no wave's.
        Object.Destroy(Object.FindObjectOfType<Enemy>().gameObject);
        // 50 % challenge: DDA raises the score of every enemy of the next wave.
        Ship.AddChallengeUp(5000);
        HostGame.Do("wait 3");
        Enemy[] spawned = Object.FindObjectsOfType<Enemy>();
        Assert.NotEmpty(spawned);
        foreach (Enemy e in spawned)
        {
            Enemy prefab = GameParts.Enemy(e.name.Replace("(Clone)", ""));
            Assert.True(prefab.GetScore() > prefab.baseScore);
            Assert.Equal(prefab.GetScore(), e.GetScore());
            Assert.Equal(prefab.GetLife(), e.GetLife());
        }
    }

    [Fact]
    public void TwoShotsOnOneAsteroidInAFrameScoreOnce()
    {
        HeldFireRun();
        Vector3 at = new Vector3(3, 1, 0);
        Object.Instantiate(GameParts.Asteroids[0], at, Quaternion.identity);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<Asteroid>());
        Assert.Equal(10, Ship.GetCurrentScore());
    }

    /// <summary>
    /// The ship flown onto an asteroid, and the frame they meet in.
    /// </summary>
    static void OntoAsteroid()
    {
        Vector3 at = new Vector3(2, -2, 0);
        Object.Instantiate(GameParts.Asteroids[0], at, Quaternion.identity);
        Ship.transform.position = at;
        Engine.Frame();
    }

    [Fact]
    public void AsteroidsTakeTheShieldThenBreakTheShipThenCostALife()
    {
        HeldFireRun();
        int lives = Ship.lives;
        OntoAsteroid();
        Assert.False(Ship.IsShieldOn());
        Assert.False(Ship.GetLastChance());
        Assert.Null(Object.FindObjectOfType<Asteroid>());

        OntoAsteroid();
        Assert.True(Ship.GetLastChance());
        HostGame.Do("wait 2.1");
        OntoAsteroid();
        Assert.Equal(lives - 1, Ship.lives);
    }

    [Fact]
    public void HighscoresComeBackBestFirst()
    {
        HostGame.Start("MainMenu");
        Highscores.AddNewHighscore("Ada", 500);
        Highscores.AddNewHighscore("Bo", 2000);
        Highscores.AddNewHighscore("Cy", 1000);
        string screen = HostGame.Do("wait 0.1\nclick Highscores\nwait 0.1\nscreen");
        Assert.Contains("Highscore: 1. Bo - 2,000\nHighscore: 2. Cy - 1,000\nHighscore: 3. Ada - 500\n", screen);
    }

    [Fact]
    public void BossGaugeFollowsItsLife()
    {
        HeldFireRun();
        Level.bossWave = new List<GameObject> { GameParts.Bosses[0] };
        Ship.AddChallengeUp(1500);
        Ship.AddLevelScore(Ship.levelScoreStep * Ship.bossEveryLevels);
        HostGame.Do("wait 3");
        Boss boss = Object.FindObjectOfType<Boss>();
        Assert.NotNull(boss);
        Assert.Equal(1, Level.bossJauge.transform.localScale.x, 3);

        boss.SetLife(boss.maxLife / 4);
        Engine.Frame();
        Assert.Equal(0.25f, Level.bossJauge.transform.localScale.x, 3);
    }
}
