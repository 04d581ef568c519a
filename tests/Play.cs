using System;
using UnityEngine;

/// <summary>
/// What the tests do as a player: type commands and look at the screen, keep doing something
/// until a condition holds, pick up the parts of a broken ship.
/// </summary>
static class Play
{
    public static string Screen(string commands)
    {
        return HostGame.Do(commands + "\nscreen");
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds of game time; each frame
    /// first does what a player keeps doing (e.g. staying under a target).
    /// </summary>
    public static bool Until(Func<bool> condition, float seconds, Action each = null)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            each?.Invoke();
            Engine.Frame();
        }
        return condition();
    }

    /// <summary>
    /// Flies the ship onto every part it dropped, once they can be picked up.
    /// </summary>
    public static void CollectParts()
    {
        HostGame.Do("wait 1.1");
        foreach (MissingPart part in UnityEngine.Object.FindObjectsOfType<MissingPart>())
        {
            Until(() => part == null, 1, () => PlayerController.player.transform.position = part.transform.position);
        }
    }
}
