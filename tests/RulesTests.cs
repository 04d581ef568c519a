/*
 * Checks combat and scoring rules inside a running game. Most tests start the TestSelravex run
 * with the ship's fire locked, place enemies, shots, asteroids or bosses by instantiating prefabs
 * from GameParts, and advance time one frame at a time with Engine.Frame or by seconds with
 * HostGame.Do. They then read lives, scores, saved prefs and achievements. BossRun builds on
 * HeldFireRun: it swaps LevelManager's boss wave, adds challenge and level score, and waits until
 * a boss exists. Ship and Level look their objects up on every access, so they follow each new
 * scene that HostGame.Start loads.
 */
using System.Collections.Generic;
using System.Linq;
using Facepunch.Steamworks;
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
        // Locking the ship's shots keeps its own fire from hitting what the tests place, so every
        // hit comes from a shot the test instantiates.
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
        // Three seconds give the next wave time to spawn at the raised challenge.
        HostGame.Do("wait 3");
        Enemy[] spawned = Object.FindObjectsOfType<Enemy>();
        Assert.NotEmpty(spawned);
        foreach (Enemy e in spawned)
        {
            // Each clone's name minus "(Clone)" finds its prefab, whose score and life DDA is
            // expected to have raised, and each clone must carry the same values.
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
        // Both shots start on the asteroid in the same frame, so an asteroid that counted each hit
        // would leave 20 points instead of 10.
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
        // The enemy gets one frame of its own before SetLife, so its life is 1 when both shots
        // arrive in the next frame.
        Engine.Frame();
        e.SetLife(1);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Object.Instantiate(Ship.shot, at, Quaternion.identity);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<Enemy2>());
        // One recorded kill and one enemy's score show that the second lethal shot neither killed
        // again nor paid again.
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
        // Both lives are set to 100 after the first frame, and the checks only compare against
        // them, so no exact blast damage is assumed.
        e.SetLife(100);
        boss.SetLife(100);
        // Two blasts on the enemy a second apart, one on the boss.
        Object.Instantiate(Ship.rocket.explosion, e.transform.position, Quaternion.identity);
        Object.Instantiate(Ship.rocket.explosion, boss.transform.position, Quaternion.identity);
        // One second passes before the second blast on the enemy.
        HostGame.Do("wait 1");
        Assert.True(e.GetLife() < 100);
        Assert.True(boss.GetLife() < 100);
        float life = e.GetLife();
        Object.Instantiate(Ship.rocket.explosion, e.transform.position, Quaternion.identity);
        // Two frames let the new explosion act, and a life below the one after the first blast
        // shows it hurt the same enemy again.
        Engine.Frame();
        Engine.Frame();
        Assert.True(e.GetLife() < life);
    }

    [Fact]
    public void LevelThreeEnemiesUnlockTheirAchievementWhenKilledNotWhenTheSceneCloses()
    {
        string[] families = { "Apex3", "Occam3", "Lux3", "Zorg3" };
        string[] achievements = { "ACHIEVEMENT_APEX", "ACHIEVEMENT_OCCAM", "ACHIEVEMENT_LUX", "ACHIEVEMENT_ZORG" };
        // Pass 0 leaves the four level-three enemies alive and quits through the pause menu,
        // expecting no achievement; pass 1 kills them first and expects all four. The alive pass
        // runs first, so its all-false check cannot see achievements the killing pass unlocked.
        for (int kill = 0; kill < 2; kill++)
        {
            // 100 % challenge: the enemies come at level three.
            HeldFireRun();
            Ship.AddChallengeUp(10000);
            Enemy[] spawned = new Enemy[families.Length];
            for (int i = 0; i < families.Length; i++)
            {
                // x positions of -3, -1, 1 and 3 keep the four enemies apart on one row.
                spawned[i] = Object.Instantiate(GameParts.Enemy(families[i]), new Vector3(-3 + 2 * i, 2, 0), Quaternion.identity);
            }
            Engine.Frame();
            for (int i = 0; i < families.Length; i++)
            {
                Assert.True(spawned[i].GetLevelThree());
                if (kill == 1)
                {
                    // Damage equal to the current life is a lethal hit.
                    spawned[i].Damage(spawned[i].GetLife());
                }
            }
            // The 0.1 s wait lets the deaths be handled before Pause and Menu close the scene.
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
            // With halves at 1 the shot runs 60 frames at time scale 1, and with halves at 2 it
            // runs 120 frames at 0.5. Both add up to one second of game time, so a path that
            // follows game time ends at the same point within 0.01.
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
        // The ship is placed on the asteroid so the two overlap in the frame that follows.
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
        // The first hit takes the shield but not the last chance, and it destroys the asteroid, so
        // the next OntoAsteroid meets a fresh one.
        Assert.False(Ship.IsShieldOn());
        Assert.False(Ship.GetLastChance());
        Assert.Null(Object.FindObjectOfType<Asteroid>());

        OntoAsteroid();
        // A second hit without a shield leaves the ship on its last chance.
        Assert.True(Ship.GetLastChance());
        // The test waits 2.1 s before the third hit, which is expected to cost exactly one life.
        HostGame.Do("wait 2.1");
        OntoAsteroid();
        Assert.Equal(lives - 1, Ship.lives);
    }

    [Fact]
    public void HighscoresComeBackBestFirst()
    {
        HostGame.Start("MainMenu");
        // Scores are added out of order, 500, 2000 and 1000, and the list must show them highest
        // first.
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
        // Replacing the boss wave with one prefab fixes which boss appears.
        Level.bossWave = new List<GameObject> { GameParts.Bosses[0] };
        Ship.AddChallengeUp(1500);
        // Level score of levelScoreStep times bossEveryLevels is what the test adds to bring on
        // the boss wave.
        Ship.AddLevelScore(Ship.levelScoreStep * Ship.bossEveryLevels);
        HostGame.Do("wait 3");
        Boss boss = Object.FindObjectOfType<Boss>();
        Assert.NotNull(boss);
        // The gauge's x scale is compared to three decimals and reads 1 at full life.
        Assert.Equal(1, Level.bossJauge.transform.localScale.x, 3);

        // A quarter of maxLife must give a scale of 0.25, so the gauge follows life over maxLife.
        boss.SetLife(boss.maxLife / 4);
        Engine.Frame();
        Assert.Equal(0.25f, Level.bossJauge.transform.localScale.x, 3);
    }

    /// <summary>
    /// A held-fire run whose first wave is the given boss (its prefab, taken once the run has
    /// started), and that boss once it is there.
    /// </summary>
    static Boss BossRun(System.Func<GameObject> prefab)
    {
        HeldFireRun();
        Level.bossWave = new List<GameObject> { prefab() };
        Ship.AddChallengeUp(1500);
        Ship.AddLevelScore(Ship.levelScoreStep * Ship.bossEveryLevels);
        // The boss gets up to five seconds, 300 frames, to appear.
        Assert.True(Play.Until(() => Object.FindObjectOfType<Boss>() != null, 5));
        // Twenty lives keep the ship alive under the boss's fire through the tests' longer waits.
        Ship.lives = 20;
        return Object.FindObjectOfType<Boss>();
    }

    [Fact]
    public void Boss1FiresItsSpinnersFromCanonsSixAndSeven()
    {
        Boss1 boss = BossRun(() => GameParts.OldBosses[0]).GetComponent<Boss1>();
        HashSet<Boss2RotativeBullet> seen = new HashSet<Boss2RotativeBullet>();
        // Phases 3 and 4 fire three pairs each, each spinner where it leaves its canon.
        Assert.True(Play.Until(() =>
        {
            // seen.Add returns true only for spinners not seen before. Each spinner is therefore
            // checked once, in the first frame it exists, and must lie within 0.1 of canon 6 or 7.
            foreach (Boss2RotativeBullet spinner in Object.FindObjectsOfType<Boss2RotativeBullet>().Where(seen.Add))
            {
                Vector3 at = spinner.transform.position;
                Assert.True(Mathf.Min(Vector3.Distance(at, boss.canons[6].transform.position), Vector3.Distance(at, boss.canons[7].transform.position)) < 0.1f);
            }
            // Two phases of three pairs make 12 spinners.
            return seen.Count == 12;
        }, 15));
    }

    [Fact]
    public void Boss4OpensWithOneBarrage()
    {
        BossRun(() => GameParts.OldBosses[2]);
        // From 1 s on, two shots every 0.2 s.
        HostGame.Do("wait 1.9");
        // From 1.0 s to 1.8 s the boss fires at most five pairs, so between 2 and 10 BossShot
        // projectiles are expected.
        Assert.InRange(Object.FindObjectsOfType<Projectile>().Count(p => p.name.StartsWith("BossShot")), 2, 10);
    }

    [Fact]
    public void BossApexFiresAllFiveBurstsOfACycle()
    {
        BossRun(() => GameParts.Bosses[3]);
        HashSet<Projectile> shots = new HashSet<Projectile>();
        System.Func<int> fired = () =>
        {
            // The set keeps every BossShot ever found, so shots that have since left still count
            // toward the total.
            shots.UnionWith(Object.FindObjectsOfType<Projectile>().Where(p => p.name.StartsWith("BossShot")));
            return shots.Count;
        };
        Assert.True(Play.Until(() => fired() > 0, 10));
        // Above 60 % life: volleys of 5, 5, 5, 4 and 3, two shots each, then the next cycle later.
        Play.Until(() => fired() > 44, 12);
        Assert.Equal(44, shots.Count);
    }

    [Fact]
    public void BossZorgTakesOneStepAFrameThroughItsTour()
    {
        Boss boss = BossRun(() => GameParts.Bosses[0]);
        Assert.True(Play.Until(() => boss.transform.position.y <= 2.5f, 5));
        Vector3 at = boss.transform.position;
        float step = 0, longest = 0;
        // Well past the first fire cycle, while the first tour goes on. A leg's first frame, after
        // a wait, may take two steps; then one step of at most 0.1 a frame.
        Play.Until(() =>
        {
            float last = step;
            step = Vector3.Distance(at, boss.transform.position);
            at = boss.transform.position;
            // A step counts toward longest only when the previous frame also moved, which skips a
            // leg's first frame after a wait.
            longest = last > 0 ? Mathf.Max(longest, step) : longest;
            return longest > 0.101f;
        }, 30);
        // Until stops early once a step over 0.101 is seen, and the message shows its length.
        Assert.True(longest < 0.101f, longest.ToString());
    }

    [Fact]
    public void Boss3GrowsIntoSight()
    {
        BossRun(() => GameParts.OldBosses[1]);
        HostGame.Do("wait 2");
        // After two seconds, the boss's ScaleBoss3 part must be scaled above 1.
        Assert.True(Object.FindObjectOfType<ScaleBoss3>().transform.localScale.x > 1);
    }

    [Fact]
    public void BossesAliveWhenThePlayerLeavesOrDiesUnlockNothing()
    {
        string[] names = { "ZORG", "OCCAM", "VENO", "APEX", "LUX", "NOX" };
        for (int id = 0; id < names.Length; id++)
        {
            Boss boss = BossRun(() => GameParts.Bosses[id]);
            // Even ids leave through the pause menu and odd ids lose the last life. Either way,
            // the boss must be gone without any unlock.
            if (id % 2 == 0)
            {
                HostGame.Do("press Pause\nclick Menu\nwait 0.1");
            }
            else
            {
                Ship.lives = 0;
                Ship.Kill();
                Ship.Kill();
                HostGame.Do("wait 0.1");
            }
            // boss == null uses Unity's overloaded equality, which is true once the object has
            // been destroyed.
            Assert.True(boss == null);
            Assert.Equal(0, PlayerPrefsManager.IsBossUnlocked(id));
            Assert.Equal(0, PlayerPrefsManager.IsSkinUnlocked(id));
            Assert.False(Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_" + names[id]).State);
        }
    }
}
