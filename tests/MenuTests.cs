/*
 * Drives the menu scenes through HostGame's typed command script and checks them two ways: through
 * the text Play.Screen returns after running the commands, and through the values
 * PlayerPrefsManager has saved. Each test starts its own scene with StartAt, which also waits 0.1
 * s, then mixes command strings built by Push with direct calls on the game's static managers.
 * EndRun carries a ScoreKeeper across the load of GameOver so that scene can read a finished run's
 * score. Commands in one string run in order, and their waits give scenes time to load and inputs
 * time to be read.
 */
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu screens, played through the host as a user types them.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// One push of the stick: a frame held, then released long enough for the next push.
    /// </summary>
    static string Push(string axis, int value)
    {
        // Builds four commands: the axis set to value, 0.02 s held, the axis back at 0, then 0.2 s
        // of rest. Push("Vertical", -1) therefore reads as one step down, and the assertions below
        // expect each call to move the selection exactly one entry.
        return "axis " + axis + " " + value + "\nwait 0.02\naxis " + axis + " 0\nwait 0.2\n";
    }

    /// <summary>
    /// Past the first frame, when the menu has seeded the prefs of a first launch.
    /// </summary>
    static void StartAt(string scene, string dataDir = null)
    {
        // dataDir is passed on as given: the volume test passes a fresh directory so that two
        // starts share saved prefs, and the other tests pass null.
        HostGame.Start(scene, dataDir);
        HostGame.Do("wait 0.1");
    }

    [Fact]
    public void MainMenuVerticalAndSubmitOpenTheSelectedScreen()
    {
        StartAt("MainMenu");
        // An empty command string only reads the screen, and on a first launch the selection
        // starts on Play.
        Assert.Contains("selected: Play", Play.Screen(""));
        // Three pushes down move from Play to Shop, and the next line's single push up lands on
        // Tutorial, so Tutorial sits directly above Shop.
        Assert.Contains("selected: Shop", Play.Screen(Push("Vertical", -1) + Push("Vertical", -1) + Push("Vertical", -1)));
        Assert.Contains("selected: Tutorial", Play.Screen(Push("Vertical", 1)));
        // One push down returns to Shop, and Submit loads that scene; the 0.1 s wait lets the load
        // finish before the screen is read.
        Assert.Contains("scene: Shop", Play.Screen(Push("Vertical", -1) + "press Submit\nwait 0.1"));
    }

    [Fact]
    public void ShopPurchasesLowerCreditsAndUnlock()
    {
        StartAt("Shop");
        // The developers' cheat: N held for five seconds.
        HostGame.Do("hold N\nwait 5.1\nrelease N");
        Assert.Equal(10000000, PlayerPrefsManager.GetCredits());

        // The first tab lists Upgrades, and Buy1 buys entry 1, whose price is read from the same
        // ItemPrefabs table so the total below does not hard-code it.
        string screen = Play.Screen("click Buy1");
        int laser = ItemPrefabs.Upgrades[1].price;
        Assert.True(PlayerPrefsManager.IsItemUnlocked(1));
        Assert.Contains("State1: Owned", screen);

        // Perks: the fourth item slot needs the third one first.
        HostGame.Do("press LeaderboardRight\nwait 0.1\nclick Buy1");
        // Perk 1 clicked without perk 0 stays locked, and the final credit total shows that
        // refused click cost nothing.
        Assert.False(PlayerPrefsManager.IsPassiveItemUnlocked(1));
        HostGame.Do("click Buy0\nclick Buy1\nclick Buy2");
        Assert.True(PlayerPrefsManager.IsPassiveItemUnlocked(1));
        Assert.Equal(1, PlayerPrefsManager.GetTotalContinues());

        // A second LeaderboardRight moves on to the skins tab, where skin 1 is bought and then
        // equipped.
        HostGame.Do("press LeaderboardRight\nwait 0.1\nclick Buy1\nclick Equip1");
        Assert.True(PlayerPrefsManager.IsSkinItemUnlocked(1));
        Assert.Equal(1, PlayerPrefsManager.GetSkinEquipped());

        // Five purchases went through: upgrade 1, perks 0, 1 and 2, and skin 1. The first, refused
        // perk-1 click is left out.
        int spent = laser + ItemPrefabs.Perks[0].price + ItemPrefabs.Perks[1].price + ItemPrefabs.Perks[2].price + ItemPrefabs.Skins[1].price;
        Assert.Equal(10000000 - spent, PlayerPrefsManager.GetCredits());
        // The expected text uses the current culture's "n0" format, digit groups with no decimals,
        // as in 9,998,500 for 1,500 spent.
        Assert.Contains("Credits: " + (10000000 - spent).ToString("n0"), Play.Screen(""));
    }

    [Fact]
    public void SlidersSaveAndApplyTheVolumes()
    {
        // A unique temporary directory gives this test a first launch of its own, and the second
        // StartAt reuses the same path so the saved volumes can be read back.
        string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "menu-tests-" + System.Guid.NewGuid().ToString("N"));
        StartAt("Options", data);
        // 0.10 is the music volume the first launch seeds.
        Assert.Contains("music: Menu at 0.10", Play.Screen(""));
        Assert.Contains("music: Menu at 0.50", Play.Screen("slide Music 0.5\nslide Effects 0.3"));
        Assert.Equal(0.3f, PlayerPrefsManager.GetSFX());

        // Starting Options again on the same data directory checks that both volumes come back
        // from what was saved.
        StartAt("Options", data);
        Assert.Contains("music: Menu at 0.50", Play.Screen(""));
        Assert.Equal(0.3f, PlayerPrefsManager.GetSFX());

        // Muted, they stay muted in the next scenes of the launch.
        Assert.Contains("music: Menu at 0.00", Play.Screen("slide Music 0\nslide Effects 0\npress Cancel"));
        // After Cancel, clicking Options opens the settings again, and the music value still reads
        // 0.00.
        Assert.Contains("Music: 0.00", Play.Screen("click Options"));
        Assert.Equal(0f, PlayerPrefsManager.GetSFX());
    }

    [Fact]
    public void CombatThemeCyclesBothWays()
    {
        StartAt("Options");
        // The trailing newline pins the first theme's name exactly, so "Combat Theme 2" and the
        // others cannot match.
        Assert.Contains("CombatTheme: Combat Theme\n", Play.Screen(""));
        Assert.Contains("CombatTheme: Combat Theme 2", Play.Screen("click ThemeRight"));
        // From theme 2, two steps left pass the first theme and wrap to theme 4, the last; the
        // next line wraps right from 4 back to the first.
        Assert.Contains("CombatTheme: Combat Theme 4", Play.Screen("click ThemeLeft\nclick ThemeLeft"));
        Assert.Contains("CombatTheme: Combat Theme\n", Play.Screen("click ThemeRight"));
    }

    [Fact]
    public void UnlockEverythingThenResetTheShop()
    {
        StartAt("Options");
        // The checks sample upgrade 40, perk 10 and skin 7.
        HostGame.Do("click UnlockEverything");
        Assert.True(PlayerPrefsManager.IsItemUnlocked(40));
        Assert.True(PlayerPrefsManager.IsPassiveItemUnlocked(10));
        Assert.True(PlayerPrefsManager.IsSkinItemUnlocked(7));

        // ResetShop first shows a warning, and ConfirmReset then hides it and relocks the same
        // three items.
        Assert.Contains("WarningText", Play.Screen("click ResetShop"));
        Assert.DoesNotContain("WarningText", Play.Screen("click ConfirmReset"));
        Assert.False(PlayerPrefsManager.IsItemUnlocked(40));
        Assert.False(PlayerPrefsManager.IsPassiveItemUnlocked(10));
        Assert.False(PlayerPrefsManager.IsSkinItemUnlocked(7));
    }

    [Fact]
    public void HelpTurnsOnePagePerPushAndWraps()
    {
        StartAt("Help");
        Assert.Contains("Page: 1/5", Play.Screen(""));
        // Held for half a second, the stick still turns one page.
        Assert.Contains("Page: 2/5", Play.Screen("axis Horizontal 1\nwait 0.5\naxis Horizontal 0\nwait 0.1"));
        // From page 2, two pushes left pass page 1 and wrap round to page 5.
        Assert.Contains("Page: 5/5", Play.Screen(Push("Horizontal", -1) + Push("Horizontal", -1)));
        string screen = Play.Screen(Push("Horizontal", 1));
        Assert.Contains("Page: 1/5", screen);
        // Right from page 5 wraps to 1, and the DoesNotContain check makes sure the screen shows
        // only the current page.
        Assert.DoesNotContain("Page: 5/5", screen);
    }

    [Fact]
    public void StatisticsShowTheSavedCounts()
    {
        StartAt("MainMenu");
        // The counts are written straight through PlayerPrefsManager after the menu has started,
        // and the Stats screen reads them when it opens.
        PlayerPrefsManager.CollectItem();
        PlayerPrefsManager.CollectItem();
        PlayerPrefsManager.GainCredits(1500);
        string screen = Play.Screen("click Stats\nwait 0.1");
        Assert.Contains("ItemsCollected: 2", screen);
        // The 1500 credits gained appear grouped as 1,500.
        Assert.Contains("CreditsEarned: 1,500", screen);
        Assert.Contains("MaxDifficulty: 0%", screen);
    }

    /// <summary>
    /// The end of an endless run: the player's ScoreKeeper holds the score, then GameOver loads.
    /// </summary>
    static void EndRun(int score)
    {
        // The object is named Player and kept with DontDestroyOnLoad, so it and its saved score
        // outlive the load of GameOver.
        GameObject run = new GameObject("Player");
        run.AddComponent<ScoreKeeper>().SaveScore(score);
        Object.DontDestroyOnLoad(run);
        SceneManager.LoadScene("GameOver");
        // The wait lets GameOver load before the caller reads the screen.
        HostGame.Do("wait 0.1");
    }

    [Fact]
    public void GameOverAwardsCreditsAndPostsTheScore()
    {
        StartAt("MainMenu");
        // With the multiplier set to 1, a run of 12,345 is expected to award 61 credits. The
        // balance afterwards is also 61, so it started at 0.
        PlayerPrefsManager.SetCreditsMultiplier(1);
        // Steam takes a second of frames to find the board: the screen runs meanwhile, then posts.
        Client.Instance.BoardSearchUpdates = 60;
        EndRun(12345);
        string screen = Play.Screen("");
        Assert.Contains("Score: 12,345", screen);
        Assert.Contains("Your run awards you 61 credits", screen);
        Assert.Equal(61, PlayerPrefsManager.GetCredits());

        // The buttons wait 1.5 s, then Menu leads back after its click sound.
        Assert.Contains("scene: Leaderboard", Play.Screen("wait 1.5\nclick Menu\nwait 1.1\nclick Leaderboard\nwait 0.1"));
        // The posted score must be the first entry. Rank and score are checked as two separate
        // parts, leaving the text between them open.
        Assert.Contains("Entry: 1. ", Play.Screen(""));
        Assert.Contains(" - 12,345", Play.Screen(""));
    }

    [Fact]
    public void SavedHighscoreIsListed()
    {
        StartAt("MainMenu");
        EndRun(5000);
        // The typed name and Save store the 5000 run under Ada before the menu is reached.
        HostGame.Do("type Name Ada\nclick Save");
        string screen = Play.Screen("wait 1.5\nclick Menu\nwait 1.1\nclick Highscores\nwait 0.1");
        // Ada's entry must be first, and the second row must be empty after its rank, so no other
        // score sits in the list.
        Assert.Contains("Highscore: 1. Ada - 5,000\nHighscore: 2. \n", screen);
    }

    [Fact]
    public void LeaderboardViewsSwitchBothWays()
    {
        StartAt("Leaderboard");
        Assert.Contains("View: Global", Play.Screen(""));
        // Right steps Global, Around me, Friends and back to Global, and one step left from Global
        // goes to Friends.
        Assert.Contains("View: Around me", Play.Screen("press LeaderboardRight"));
        Assert.Contains("View: Friends", Play.Screen("press LeaderboardRight"));
        Assert.Contains("View: Global", Play.Screen("press LeaderboardRight"));
        Assert.Contains("View: Friends", Play.Screen("press LeaderboardLeft"));
        Assert.Contains("Entry: No entry", Play.Screen(""));
    }

    [Fact]
    public void ContinueRestoresLivesAndReloadsTheStoryLevel()
    {
        StartAt("StoryOccam");
        // What StartStory leaves when the shop's Continue perk is owned.
        PlayerPrefsManager.SetCurrentContinues(1);
        // The instance is kept to check that it is the same object after the continue reloads the
        // level.
        PlayerController player = PlayerController.player;
        player.lives = 0;
        // The ship breaks, then the last chance is lost.
        player.Kill();
        player.Kill();
        Assert.Contains("scene: Continue", Play.Screen("wait 0.1"));

        Assert.Contains("scene: StoryOccam", Play.Screen("click Continue\nwait 0.1"));
        // Assert.Same shows the continue keeps the one PlayerController across the scene reload.
        Assert.Same(player, PlayerController.player);
        // The continue restores 4 lives and spends the single continue, which leaves 0.
        Assert.Equal(4, player.lives);
        Assert.Equal(0, PlayerPrefsManager.GetCurrentContinues());
    }
}
