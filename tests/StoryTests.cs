using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The story levels and the tutorial, played through the host's story scenes as a user types them.
/// </summary>
public class StoryTests
{
    /// <summary>
    /// Steers the ship with the stick toward target, frame by frame, until done (or three minutes).
    /// </summary>
    static void Fly(System.Func<Vector3> target, System.Func<bool> done)
    {
        for (int frame = 0; frame < 10800 && !done(); frame++)
        {
            Vector3 d = target() - PlayerController.player.transform.position;
            HostGame.Do("axis Horizontal " + Stick(d.x) + "\naxis Vertical " + Stick(d.y) + "\nwait 0.016");
        }
        HostGame.Do("axis Horizontal 0\naxis Vertical 0");
    }

    /// <summary>
    /// The last life's two hits: the ship breaks, then it is lost.
    /// </summary>
    static void Die()
    {
        PlayerController.player.lives = 0;
        PlayerController.player.Kill();
        PlayerController.player.Kill();
    }

    /// <summary>
    /// The nearest foe (the boss too), else the item on offer, else a part of the broken ship.
    /// </summary>
    static Transform Target()
    {
        Vector3 ship = PlayerController.player.transform.position;
        Transform nearest = null;
        foreach (Enemy e in Object.FindObjectsOfType<Enemy>())
        {
            if (nearest == null || Vector3.Distance(e.transform.position, ship) < Vector3.Distance(nearest.position, ship))
            {
                nearest = e.transform;
            }
        }
        Item[] items = Object.FindObjectsOfType<Item>();
        MissingPart[] parts = Object.FindObjectsOfType<MissingPart>();
        return nearest ?? (items.Length > 0 ? items[0].transform : parts.Length > 0 ? parts[0].transform : null);
    }

    static string Stick(float distance)
    {
        return Mathf.Clamp(distance * 10, -1, 1).ToString(CultureInfo.InvariantCulture);
    }

    [Fact]
    public void StoryLevelPlaysTextItemRepairAndBossThenLoadsTheNextLevel()
    {
        HostGame.Start("StoryZorg");
        // The pilot's text stays until Submit.
        Assert.Contains("pnjtext: Zorg's fleet is right ahead", Play.Screen("wait 5"));
        PlayerController ship = PlayerController.player;
        Assert.Contains("pnjtext: Supplies!", Play.Screen("press Submit\nwait 8.5"));

        // Two items wait for a pick.
        HostGame.Do("press Submit\nwait 5");
        Item[] offered = Object.FindObjectsOfType<Item>();
        Assert.Equal(2, offered.Length);
        Fly(() => offered[0].transform.position, () => Vector3.Distance(offered[0].transform.position, ship.transform.position) < 0.1f);
        Assert.Contains("pnjtext: Incoming hit!", Play.Screen("press Fire2\nwait 0.5"));
        Assert.Empty(Object.FindObjectsOfType<Item>());

        // Broken, the ship waits for its parts.
        HostGame.Do("press Submit\nwait 3");
        Assert.False(ship.IsRepaired());
        Assert.DoesNotContain("Zorg is coming", Play.Screen(""));
        while (Object.FindObjectsOfType<MissingPart>().Length > 0)
        {
            MissingPart part = Object.FindObjectsOfType<MissingPart>()[0];
            Fly(() => part.transform.position, () => part == null);
        }
        Assert.True(ship.IsRepaired());
        Assert.Contains("pnjtext: Zorg is coming", Play.Screen("wait 1"));

        // The boss: the level goes on once it is dead.
        HostGame.Do("press Submit\nwait 3");
        Boss boss = Object.FindObjectOfType<Boss>();
        Assert.NotNull(boss);
        // Right under the boss, where the guns hit it, the ship needs more than four lives.
        ship.lives = 20;
        Fly(() => new Vector3(boss.transform.position.x, -3, 0), () => boss == null);
        Assert.True(boss == null);
        Assert.Contains("scene: StoryOccam", Play.Screen("wait 0.5"));
        Assert.Same(ship, PlayerController.player);
    }

    [Fact]
    public void StoryDeathGoesToContinueWhileContinuesRemainElseToStoryLose()
    {
        HostGame.Start("StoryOccam");
        PlayerPrefsManager.SetCurrentContinues(1);
        HostGame.Do("wait 1");
        PlayerController ship = PlayerController.player;
        Die();
        Assert.Contains("scene: Continue", Play.Screen("wait 0.1"));

        // The continue brings the same ship back to the level it died in, with its lives.
        Assert.Contains("scene: StoryOccam", Play.Screen("click Continue\nwait 0.1"));
        Assert.Same(ship, PlayerController.player);
        Assert.Equal(4, ship.lives);
        Assert.Equal(0, PlayerPrefsManager.GetCurrentContinues());
        Die();
        Assert.Contains("scene: StoryLose", Play.Screen("wait 0.1"));
    }

    [Fact]
    public void TutorialDeathGoesToTutoLose()
    {
        HostGame.Start("Tutorial");
        PlayerPrefsManager.SetCurrentContinues(1);
        Assert.Contains("pnjtext: Welcome, pilot.", Play.Screen("wait 2"));
        Die();
        Assert.Contains("scene: TutoLose", Play.Screen("wait 0.1"));
    }

    [Fact]
    public void TutorialFlownIntoEveryFoeIsLostAndTutoLoseRetriesOrGoesToTheMenu()
    {
        HostGame.Start("Tutorial");
        // Texts skipped, the item and the parts taken, and otherwise straight into the nearest foe
        // and the shots on the way.
        for (int frame = 0; frame < 7200 && SceneManager.GetActiveScene().name == "Tutorial"; frame++)
        {
            Transform target = Target();
            Vector3 d = target == null ? Vector3.zero : target.position - PlayerController.player.transform.position;
            bool onItem = target != null && target.GetComponent<Item>() != null && d.magnitude < 0.1f;
            HostGame.Do("axis Horizontal " + Stick(d.x) + "\naxis Vertical " + Stick(d.y) + (onItem ? "\npress Fire2" : "\npress Submit"));
        }
        Assert.Contains("scene: TutoLose", Play.Screen(""));
        Assert.Contains("scene: Tutorial", Play.Screen("click Retry\nwait 0.1"));
        Die();
        Assert.Contains("scene: MainMenu", Play.Screen("wait 0.1\nclick Menu\nwait 0.1"));
    }
}
