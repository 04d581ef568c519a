/*
 * Drives the ship through a started endless run and asserts on its public state. Each test first
 * calls QuietRun, then acts through host-game script commands, frame steps and direct calls.
 * Shots, items and bonuses are spawned at the ship's position so that they touch it on the next
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The ship's rules (PlayerController) in an endless run whose waves are held back, so that only
/// what a test sends hits it, scores or is picked up.
/// </summary>
public class ShipTests
{
    /// <summary>
    /// This is read anew on every use, so after a ship is lost the tests see whatever
    /// PlayerController.player then holds.
    /// </summary>
    static PlayerController Ship { get { return PlayerController.player; } }

    /// <summary>
    /// An endless run just past its countdown, with the LevelManager stopped: no waves come.
    /// </summary>
    static void QuietRun()
    {
        HostGame.Start("TestSelravex");
        HostGame.Do("wait 0.5");
        // Stopping the manager half a second in keeps any wave from starting; the later wait
        // brings the total to 3.2 seconds, which is past the countdown.
        Object.FindObjectOfType<LevelManager>().stop = true;
        HostGame.Do("wait 2.7");
    }

    /// <summary>
    /// One enemy bullet where the ship is, and the frame it hits in.
    /// </summary>
    static void Hit()
    {
        // The shot prefab is taken from the Veno1 enemy prefab. Placing it on the ship makes it
        // overlap, so the following frame registers the hit.
        Object.Instantiate(GameParts.Enemy("Veno1").GetComponentInChildren<Veno1>().shot, Ship.transform.position, Quaternion.identity);
        Engine.Frame();
    }

    [Fact]
    public void HitsTakeTheShieldThenBreakTheShipThenCostALife()
    {
        QuietRun();
        int lives = Ship.lives;
        // With 15 combos the first hit is absorbed: the shield goes off and 5 combos remain.
        Ship.AddCombos(15);
        Hit();
        Assert.False(Ship.IsShieldOn());
        Assert.Equal(5, Ship.GetComboCount());
        Assert.False(Ship.GetLastChance());

        Hit();
        Assert.True(Ship.GetLastChance());
        // Invincible for a moment after breaking.
        Hit();
        Assert.True(Ship.GetLastChance());
        Assert.Equal(lives, Ship.lives);

        // This wait outlasts the invincibility after breaking, so the next hit costs a life and
        // clears last chance.
        HostGame.Do("wait 2.1");
        Hit();
        Assert.Equal(lives - 1, Ship.lives);
        Assert.False(Ship.GetLastChance());
    }

    [Fact]
    public void BreakingTakesAPartsStatOnceAndRepairingGivesItBackOnce()
    {
        QuietRun();
        float bare = Ship.GetTotalDamage();
        Object.Instantiate(ItemPrefabs.Basics.OfType<DamageUp>().First(), Ship.transform.position, Quaternion.identity);
        // The item's damage counts only after Fire2 is pressed over it, as the check that armed
        // exceeds bare shows.
        HostGame.Do("wait 0.1\npress Fire2\nwait 0.1");
        float armed = Ship.GetTotalDamage();
        Assert.True(armed > bare);

        Ship.Kill();
        Assert.Equal(bare, Ship.GetTotalDamage());
        // Repair restores exactly the damage that the break removed.
        Play.CollectParts();
        Assert.True(Ship.IsRepaired());
        Assert.Equal(armed, Ship.GetTotalDamage());

        // Broken again, then lost: the next ship has the part whole.
        Ship.Kill();
        Assert.Equal(bare, Ship.GetTotalDamage());
        // A second kill on a broken ship loses it, and the damage comes back at the armed value.
        Ship.Kill();
        Assert.Equal(armed, Ship.GetTotalDamage());
    }

    [Fact]
    public void ChainEndsAfterItsTimeUnlessTheComboIsLocked()
    {
        QuietRun();
        Ship.AddPoints(50);
        Ship.AddCombos(4);
        Ship.MaintainCombo();
        Ship.SetComboLocked(true);
        // The combo is locked, so 4 combos survive past the chain time.
        Engine.Run(Ship.GetChainTime() + 1);
        Assert.Equal(4, Ship.GetComboCount());

        Ship.SetComboLocked(false);
        Engine.Run(Ship.GetChainTime() - 0.1f);
        Assert.Equal(4, Ship.GetComboCount());
        Assert.Equal(0, Ship.GetScore());
        // Crossing the chain time ends the chain: 50 points times 4 combos banks 200, and the
        // current score and combo are cleared.
        HostGame.Do("wait 0.2");
        Assert.Equal(0, Ship.GetComboCount());
        Assert.Equal(50 * 4, Ship.GetScore());
        Assert.Equal(0, Ship.GetCurrentScore());
    }

    [Fact]
    public void OverchargeFiresOnFire2OnlyOnceReady()
    {
        QuietRun();
        // This runs the timer to half a second short of ready, so Fire2 does nothing yet.
        Engine.Run(Ship.timeBeforeOvercharge - Ship.GetOverchargeTimer() - 0.5f);
        HostGame.Do("press Fire2");
        Assert.False(Ship.IsOverchargeReady());
        Assert.False(Ship.overchargeZone.activeSelf);

        HostGame.Do("wait 0.5");
        Assert.True(Ship.IsOverchargeReady());
        HostGame.Do("press Fire2");
        Assert.True(Ship.overchargeZone.activeSelf);
        Assert.False(Ship.IsOverchargeReady());
    }

    [Fact]
    public void SameBonusRisesToLevelFiveAndAnotherOneLocksIt()
    {
        QuietRun();
        GameObject[] bonuses = GameParts.Enemy("Zorg1").bonuses;
        // Seven damage bonuses raise the level 1, 2, 3, 4, 5, then hold at 5.
        for (int i = 1; i <= 7; i++)
        {
            Object.Instantiate(bonuses[(int)Bonus.BonusType.damage], Ship.transform.position, Quaternion.identity);
            Engine.Frame();
            Assert.Equal(Mathf.Min(i, 5), Ship.GetCurrentBonusLevel());
        }
        // A different type replaces the current bonus at level 1 and stores damage at level 5 in
        // bonusesLocked.
        Object.Instantiate(bonuses[(int)Bonus.BonusType.speed], Ship.transform.position, Quaternion.identity);
        Engine.Frame();
        Assert.Equal(Bonus.BonusType.speed, Ship.GetCurrentBonusType());
        Assert.Equal(1, Ship.GetCurrentBonusLevel());
        Assert.Contains(Ship.bonusesLocked, b => b.bonusType == Bonus.BonusType.damage && b.level == 5);
    }
}
