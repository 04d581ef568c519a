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
        // 50 % challenge: DDA raises the score of every enemy of the next wave, and its life from
        // that of the second tier, which a difficulty of 150 reaches.
        Ship.AddChallengeUp(5000);
        HostGame.Do("wait 3");
        Enemy[] spawned = Object.FindObjectsOfType<Enemy>();
        Assert.NotEmpty(spawned);
        foreach (Enemy e in spawned)
        {
            Enemy prefab = GameParts.Enemy(e.name.Replace("(Clone)", ""));
            Assert.True(prefab.GetScore() > prefab.baseScore);
            Assert.True(prefab.GetLife() >= prefab.level2Life);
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

    [Fact]
    public void TwoLethalShotsInOneFrameKillAndPayOnce()
    {
        // During the countdown the combo is locked.
        HeldFireRun();
        Assert.True(Ship.GetComboLocked());
        Vector3 at = new Vector3(3, 1, 0);
        Enemy e = Object.Instantiate(GameParts.Enemy("Kamikaze"), at, Quaternion.identity);
        Engine.Frame();
        e.SetLife(1);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<Enemy2>());
        Assert.Equal(1, PlayerPrefsManager.GetEnemyKilled());
        Assert.Equal(e.GetScore(), Ship.GetCurrentScore());
    }

    [Fact]
    public void EachRocketBlastHurtsEnemiesAndBosses()
    {
        HeldFireRun();
        Enemy e = Object.Instantiate(GameParts.Enemy("Zorg1"), new Vector3(3, 1, 0), Quaternion.identity);
        Enemy boss = Object.Instantiate(GameParts.Bosses[0], new Vector3(-2, 2, 0), Quaternion.identity).GetComponent<Enemy>();
        Engine.Frame();
        e.SetLife(100);
        boss.SetLife(100);
        // Two blasts on the enemy a second apart, one on the boss.
        Object.Instantiate(Ship.rocket.explosion, e.transform.position, Quaternion.identity);
        Object.Instantiate(Ship.rocket.explosion, boss.transform.position, Quaternion.identity);
        HostGame.Do("wait 1");
        Assert.True(e.GetLife() < 100);
        Assert.True(boss.GetLife() < 100);
        float life = e.GetLife();
        Object.Instantiate(Ship.rocket.explosion, e.transform.position, Quaternion.identity);
        Engine.Frame();
        Engine.Frame();
        Assert.True(e.GetLife() < life);
    }

    [Fact]
    public void LevelThreeEnemiesUnlockTheirAchievementWhenKilledNotWhenTheSceneCloses()
    {
        string[] families = { "Apex3", "Occam3", "Lux3", "Zorg3" };
        string[] achievements = { "ACHIEVEMENT_APEX", "ACHIEVEMENT_OCCAM", "ACHIEVEMENT_LUX", "ACHIEVEMENT_ZORG" };
        for (int kill = 0; kill < 2; kill++)
        {
            // 100 % challenge: the enemies come at level three.
            HeldFireRun();
            Ship.AddChallengeUp(10000);
            Enemy[] spawned = new Enemy[families.Length];
            for (int i = 0; i < families.Length; i++)
            {
                spawned[i] = Object.Instantiate(GameParts.Enemy(families[i]), new Vector3(-3 + 2 * i, 2, 0), Quaternion.identity);
            }
            Engine.Frame();
            for (int i = 0; i < families.Length; i++)
            {
                Assert.True(spawned[i].GetLevelThree());
                if (kill == 1)
                {
                    spawned[i].Damage(spawned[i].GetLife());
                }
            }
            HostGame.Do("wait 0.1\npress Pause\nclick Menu\nwait 0.1");
            foreach (string a in achievements)
            {
                Assert.Equal(kill == 1, Facepunch.Steamworks.Client.Instance.Achievements.Find(a).State);
            }
        }
    }

    [Fact]
    public void WeavingShotsKeepTheirPathWhenFramesAreShorter()
    {
        HeldFireRun();
        Projectile shot = GameParts.Enemy("Apex3").GetComponentInChildren<Apex3>().shot;
        Vector3 start = new Vector3(-3, 0, 0);
        Vector3[] end = new Vector3[2];
        // One second of game time at 60 frames a second, then at 120 (half the time a frame).
        for (int halves = 1; halves <= 2; halves++)
        {
            Time.timeScale = 1f / halves;
            Projectile p = Object.Instantiate(shot, start, Quaternion.identity);
            for (int i = 0; i < 60 * halves; i++)
            {
                Engine.Frame();
            }
            end[halves - 1] = p.transform.position;
        }
        Assert.True((end[0] - end[1]).magnitude < 0.01f);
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
