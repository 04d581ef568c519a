using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The endless run (TestSelravex) as the host builds it: waves, level-ups, pickups, bosses, pause
/// and the end of the run.
/// </summary>
public class EndlessTests
{
    static PlayerController Ship { get { return PlayerController.player; } }

    static LevelManager Level { get { return UnityEngine.Object.FindObjectOfType<LevelManager>(); } }

    /// <summary>
    /// A run past its countdown, when waves start to come.
    /// </summary>
    static void StartRun()
    {
        HostGame.Start("TestSelravex");
        HostGame.Do("wait 3.2");
    }

    static bool EnemyShot()
    {
        return UnityEngine.Object.FindObjectsOfType<Projectile>().Any(p => p.tag == "EnemyProj" || p.tag == "IEnemyProj" || p.tag == "OccamBullet");
    }

    [Fact]
    public void RunCountsDownThenWavesShootDieAndScore()
    {
        HostGame.Start("TestSelravex");
        Assert.Contains("Countdown: 3", Play.Screen("wait 0.1"));
        Assert.Contains("Countdown: GO!", Play.Screen("wait 3"));
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<Enemy>() != null, 5));
        Assert.True(Play.Until(EnemyShot, 10));
        // The ship fires on its own: what comes in front of it dies and scores.
        Assert.True(Play.Until(() => PlayerPrefsManager.GetEnemyKilled() > 0, 20));
        Assert.True(Ship.GetCurrentScore() + Ship.GetScore() > 0);
        Assert.Matches("(currentScoreText|scoreText): [1-9]", Play.Screen(""));
    }

    static string Stats()
    {
        return string.Join(" ", Ship.GetTotalDamage(), Ship.GetTotalFireRate(), Ship.GetSpeed() + Ship.GetItemSpeed(),
            Ship.GetShieldRegenerationRate(), Ship.GetChainTime(), Ship.GetComboCount(), Ship.lives);
    }

    [Fact]
    public void StartLevelsChosenInLevelSelectionShowOnTheHudFromTheStart()
    {
        HostGame.Start("MainMenu");
        string screen = Play.Screen("click LevelSelection\nclick Max\npress Cancel\nclick Play\nwait 1");
        Assert.Contains("scene: TestSelravex", screen);
        Assert.Contains("bonus1Text: MAX", screen);
        Assert.Contains("bonus7Text: MAX", screen);
    }

    [Fact]
    public void LevelUpOffersItemsAndThePickedOneChangesTheShip()
    {
        // The level score of the first level, as ten kills give it, during the countdown: the
        // choice comes instead of the first wave.
        HostGame.Start("TestSelravex");
        HostGame.Do("wait 0.5");
        Ship.AddLevelScore(Ship.levelScoreStep);
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectsOfType<Item>().Length == 3, 5));
        Assert.Contains("Countdown: LEVEL UP", Play.Screen(""));
        Item offered = UnityEngine.Object.FindObjectsOfType<Item>().First(i => (i.transform.position - Level.item1Location.position).magnitude < 0.01f);
        string before = Stats();

        Ship.transform.position = offered.transform.position;
        Assert.Contains("Item: " + offered.inGameDescription, Play.Screen("wait 0.1"));
        HostGame.Do("press Fire2\nwait 0.1");

        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Item>());
        Assert.Equal(1, PlayerPrefsManager.GetItemsCollected());
        Assert.NotEqual(before, Stats());
        // The waves come again.
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<EnemyWave>() != null, 10));
    }

    [Fact]
    public void BonusesAndRepairPartsArePickedUp()
    {
        StartRun();
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<Enemy>() != null, 5));
        Enemy target = UnityEngine.Object.FindObjectOfType<Enemy>();
        target.SetDropRate(100);
        // The ship stays under it until its shots bring it down.
        Assert.True(Play.Until(() => target == null, 20, () => Ship.transform.position = new Vector3(target.transform.position.x, -3, 0)));
        Bonus bonus = UnityEngine.Object.FindObjectOfType<Bonus>();
        Assert.NotNull(bonus);
        Bonus.BonusType type = bonus.bonusType;
        Assert.True(Play.Until(() => bonus == null, 1, () => Ship.transform.position = bonus.transform.position));
        Assert.Equal(1, Ship.GetCurrentBonusLevel());
        Assert.Equal(type, Ship.GetCurrentBonusType());

        // A hit breaks the ship into parts; collecting them all rebuilds it.
        Ship.Kill();
        Assert.True(Ship.GetLastChance());
        Play.CollectParts();
        Assert.False(Ship.GetLastChance());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MissingPart>());
    }

    [Fact]
    public void BossArrivesIsBeatenUnlocksAndDropsCredits()
    {
        // Five levels' worth of kills during the countdown: the boss comes first.
        HostGame.Start("TestSelravex");
        HostGame.Do("wait 0.5");
        Level.bossWave = new List<GameObject> { GameParts.Bosses[0] };
        Ship.AddChallengeUp(1500);
        Ship.AddLevelScore(Ship.levelScoreStep * Ship.bossEveryLevels);
        Assert.True(Level.GetBoss());
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<BossZorg>() != null, 5));
        Boss boss = UnityEngine.Object.FindObjectOfType<Boss>();
        Assert.True(Level.bossJauge.activeSelf);
        Assert.True(Play.Until(EnemyShot, 10));

        Assert.True(Play.Until(() => boss == null, 90, () => Ship.transform.position = new Vector3(boss.transform.position.x, -3, 0)));
        HostGame.Do("wait 0.1");
        Assert.False(Level.GetBoss());
        Assert.False(Level.bossJauge.activeSelf);
        Assert.Equal(1, PlayerPrefsManager.IsBossUnlocked(0));
        Assert.Equal(1, PlayerPrefsManager.GetBossKilled());

        Money credits = UnityEngine.Object.FindObjectOfType<Money>();
        Assert.NotNull(credits);
        Ship.transform.position = credits.transform.position;
        HostGame.Do("wait 0.1\npress Fire2\nwait 0.1");
        Assert.Equal(credits.credits, PlayerPrefsManager.GetCredits());
    }

    [Fact]
    public void BossLevelReachedDuringALevelUpBringsABossInReach()
    {
        // The boss level comes while a level-up is pending: only BossAppear brings the boss, at the
        // origin.
        StartRun();
        Ship.AddLevelScore(Ship.levelScoreStep * (Ship.bossEveryLevels - 1));
        Engine.Frame();
        Ship.AddLevelScore(Ship.levelScoreStep);
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<Boss>() != null, 15));
        Boss boss = UnityEngine.Object.FindObjectOfType<Boss>();

        Assert.True(Play.Until(() => boss == null, 30, () => Ship.transform.position = new Vector3(boss.transform.position.x, -3, 0)));
        // The choices of the levels gained, picked as they come, then the waves again.
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<EnemyWave>() != null, 30, () =>
        {
            if (Level.IsItemOnScreen())
            {
                Ship.transform.position = Level.item1Location.position;
                Input.Press("Fire2");
            }
        }));
    }

    /// <summary>
    /// One push of the stick, released long enough for the next one.
    /// </summary>
    static string Push(int value)
    {
        return "axis Vertical " + value + "\nwait 0.02\naxis Vertical 0\nwait 0.2";
    }

    [Fact]
    public void PauseFreezesTheRunUntilResumedAndLeadsToTheMenu()
    {
        StartRun();
        Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<Enemy>() != null, 5));
        Enemy enemy = UnityEngine.Object.FindObjectOfType<Enemy>();

        string screen = Play.Screen("press Pause");
        Vector3 at = enemy.transform.position;
        HostGame.Do("wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(at, enemy.transform.position);
        Assert.Contains("Resume: Resume", screen);
        Assert.Contains("selected: Resume", screen);
        Assert.Contains("selected: Restart", Play.Screen(Push(-1)));
        // While time stands still, each push moves one button, down to the last and back up.
        Assert.Contains("selected: Quit", Play.Screen(Push(-1) + "\n" + Push(-1) + "\n" + Push(-1)));
        Assert.Contains("selected: Resume", Play.Screen(Push(1) + "\n" + Push(1) + "\n" + Push(1)));
        // A pause closed and opened again starts from Resume, whatever the last one chose.
        Play.Screen(Push(-1) + "\npress Pause\nwait 1");
        Assert.Contains("selected: Restart", Play.Screen("press Pause\n" + Push(-1)));
        Play.Screen(Push(1));

        screen = Play.Screen("press Submit\nwait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("Resume: Resume", screen);
        Assert.NotEqual(at, enemy.transform.position);

        Assert.Contains("scene: MainMenu", Play.Screen("press Pause\nclick Menu\nwait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LosingTheLastLifeEndsInGameOverWithTheScore()
    {
        StartRun();
        Assert.True(Play.Until(() => Ship.GetCurrentScore() > 0, 20));
        int score = 0;
        // Each life takes two hits: the first breaks the ship, the second loses it.
        for (int hits = 0; hits < 20 && SceneManager.GetActiveScene().name == "TestSelravex"; hits++)
        {
            Ship.Kill();
            score = Ship.GetScore();
            HostGame.Do("wait 2.1");
        }
        Assert.True(score > 0);
        string screen = Play.Screen("");
        Assert.Contains("scene: GameOver", screen);
        Assert.Contains("Score: " + score.ToString("n0"), screen);
    }
}
