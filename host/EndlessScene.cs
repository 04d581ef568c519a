using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// TestSelravex, the endless run: a LevelManager out of story mode with its 135 waves, asteroids,
/// scenery, item pools and bosses, in the shared play area with the ship and the HUD.
/// </summary>
public static class EndlessScene
{
    // The enemy families each player level brings into the waves.
    static readonly string[][] newFamilies = {
        new[] { "Zorg1", "Occam1", "Veno1", "Kamikaze" },
        new[] { "Apex1", "Lux1", "Zorg2" },
        new[] { "Nox1", "Occam2" },
        new[] { "Veno2", "Apex2" },
        new[] { "Lux2", "Zorg3" },
        new[] { "Nox2", "Occam3" },
        new[] { "Veno3", "Apex3" },
        new[] { "Lux3", "Nox3" }
    };

    // The sizes of LevelManager's slices of waves, player level 0 to 10 and beyond.
    static readonly int[] sliceSizes = { 10, 10, 10, 10, 10, 11, 13, 15, 9, 9, 28 };

    static EnemyWave[] waves;

    public static void Build()
    {
        LevelManager lm = GameParts.Level(false);
        lm.waves = Waves();
        lm.asteroids = GameParts.Asteroids;
        lm.asteroidSpawnRate = 7;
        lm.backgroundObjects = GameParts.Scenery;
        lm.backgroundObjectsRate = 9;
        // LevelManager adds the unlocked upgrades and removes exhausted items: lists of this run.
        lm.itemPool = new List<Item>(ItemPrefabs.Basics);
        lm.unlockableItems = new List<Item>(ItemPrefabs.Upgrades);
        lm.passItemPool = new List<Item>(ItemPrefabs.Passes);
        GameParts.PlayArea();
        // Between the waves, now and then an enemy of the first families.
        GameParts.RandomGeneration(8, newFamilies[0]);
        GameParts.Ship();
        GameParts.Hud(lm);
    }

    /// <summary>
    /// Half of a level's waves bring the families new at that level, the others any family met so
    /// far; from level 8 on they mix two families. Nox turrets stop and stay, so they come in pairs.
    /// </summary>
    static EnemyWave[] Waves()
    {
        // Built once after each engine reset, like the other prefabs.
        if (waves != null && waves[0] != null)
        {
            return waves;
        }
        waves = new EnemyWave[135];
        List<string> met = new List<string>();
        int index = 0;
        for (int level = 0; level < sliceSizes.Length; level++)
        {
            string[] fresh = level < newFamilies.Length ? newFamilies[level] : new string[0];
            met.AddRange(fresh);
            for (int j = 0; j < sliceSizes[level]; j++)
            {
                string a = j % 2 == 0 && fresh.Length > 0 ? fresh[j / 2 % fresh.Length] : met[(j * 7 + level) % met.Count];
                string b = level >= 8 ? met[(j * 5 + 3) % met.Count] : a;
                int count = a.StartsWith("Nox") || b.StartsWith("Nox") ? 2 : 3 + j % 4;
                Enemy[] members = new Enemy[count];
                for (int k = 0; k < count; k++)
                {
                    members[k] = GameParts.Enemy(k % 2 == 0 ? a : b);
                }
                waves[index] = GameParts.Wave("Wave" + index, Mathf.Max(3, 5.5f - 0.2f * level), members);
                index++;
            }
        }
        return waves;
    }
}
