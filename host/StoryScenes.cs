using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story levels and the tutorial: a LevelManager in story mode that plays its waves in order
/// (the pilot's text, enemies, an item choice, the ship's destruction, the level's boss, the end),
/// in the shared play area, with the ship carried over from the level before.
/// </summary>
public static class StoryScenes
{
    // Story levels 1 to 6 meet these enemy families and their bosses (GameParts.Bosses order);
    // the final level meets the strongest of every family and the older Boss3.
    static readonly string[] families = { "Zorg", "Occam", "Veno", "Apex", "Lux", "Nox" };

    // The item, wreck and boss waves end by their own rule only: a time that play never reaches.
    const float never = float.MaxValue;

    // The wave prefabs of each level, index storyLevel (0 the tutorial), built once after each
    // engine reset: prefabs outlive scenes.
    static EnemyWave[][] levels = new EnemyWave[8][];

    public static void Build(int storyLevel, string name, string next)
    {
        LevelManager lm = Level(storyLevel, next);
        if (levels[storyLevel] == null || levels[storyLevel][0] == null)
        {
            string boss = storyLevel <= families.Length ? families[storyLevel - 1] : "The mothership";
            GameObject bossPrefab = storyLevel <= families.Length ? GameParts.Bosses[storyLevel - 1] : GameParts.OldBosses[1];
            levels[storyLevel] = Waves(name, storyLevel, Foes(storyLevel), new[] {
                boss + "'s fleet is right ahead. Clear the way, pilot!",
                "Supplies! Fly onto the one you want and press Fire2.",
                "Incoming hit! Once the ship breaks, pick up its parts to repair it.",
                boss + " is coming. Take it down!"
            }, bossPrefab);
        }
        lm.waves = levels[storyLevel];
    }

    /// <summary>
    /// The tutorial teaches the same steps against level-three Zorg1 and the first boss, which can
    /// destroy a ship that flies into everything; a death there loads TutoLose.
    /// </summary>
    public static void BuildTutorial()
    {
        LevelManager lm = Level(0, "MainMenu");
        lm.tuto = true;
        if (levels[0] == null || levels[0][0] == null)
        {
            levels[0] = Waves("Tutorial", 0, new[] { Foe("Zorg1", 3), Foe("Zorg1", 3), Foe("Zorg1", 3) }, new[] {
                "Welcome, pilot. Move with the stick: your guns fire on their own. Submit skips my talk.",
                "Items make the ship stronger. Fly onto one and press Fire2 to equip it.",
                "Without its shield a hit breaks the ship. Pick up its parts to repair it.",
                "Your overcharge is full: Fire2 blasts everything around you, but breaks the ship and spends its bonus."
            }, GameParts.Bosses[0]);
        }
        lm.waves = levels[0];
    }

    /// <summary>
    /// The scene around the waves: the LevelManager, the play area, the ship (only when no earlier
    /// level left one), the HUD and the star systems that UIManager hands to the ship.
    /// </summary>
    static LevelManager Level(int storyLevel, string next)
    {
        LevelManager lm = GameParts.Level(true);
        lm.storyLevel = storyLevel;
        lm.nextLevelName = next;
        GameParts.PlayArea();
        if (PlayerController.player == null)
        {
            GameParts.Ship();
        }
        GameParts.Hud(lm);
        new GameObject("StarSystemBack").AddComponent<ParticleSystem>();
        new GameObject("StarSystemFront").AddComponent<ParticleSystem>();
        return lm;
    }

    /// <summary>
    /// Three of the level's family, or two Nox turrets (they stop and stay); the final level brings
    /// the third of each family. Their level rises through the chain: 1, 1, 2, 2, 3, 3, 3.
    /// </summary>
    static Enemy[] Foes(int storyLevel)
    {
        int level = Mathf.Min((storyLevel + 1) / 2, 3);
        if (storyLevel > families.Length)
        {
            List<Enemy> all = new List<Enemy>();
            foreach (string family in families)
            {
                all.Add(Foe(family + "3", level));
            }
            return all.ToArray();
        }
        string f = families[storyLevel - 1];
        if (f == "Nox")
        {
            return new[] { Foe("Nox1", level), Foe("Nox2", level) };
        }
        return new[] { Foe(f + "1", level), Foe(f + "2", level), Foe(f + "1", level) };
    }

    /// <summary>
    /// A variant of the family's enemy prefab (a copy kept under a prefab of its own) with its level
    /// flags preset, as an inspector would: story mode keeps them; the shared prefab, which DDA
    /// changes, is left as it is.
    /// </summary>
    static Enemy Foe(string family, int level)
    {
        Enemy e = Object.Instantiate(GameParts.Enemy(family), Vector3.zero, Quaternion.identity, GameObject.CreatePrefab(family + "Level" + level).transform);
        e.level1 = level >= 1;
        e.level2 = level >= 2;
        e.level3 = level >= 3;
        return e;
    }

    /// <summary>
    /// A level's waves: the pilot talks while the guns and the overcharge are held, the first
    /// enemies free them; then two items to choose from, the ship broken until it is repaired, a
    /// full overcharge and the boss, and the end. Each line of lines
    /// comes before its step.
    /// </summary>
    static EnemyWave[] Waves(string name, int storyLevel, Enemy[] foes, string[] lines, GameObject boss)
    {
        EnemyWave intro = Text(name + "Intro", lines[0]);
        intro.lockShoot = true;
        intro.lockOvercharge = true;
        EnemyWave attack = GameParts.Wave(name + "Attack", 8, foes);
        attack.lockShoot = true;
        attack.lockOvercharge = true;

        EnemyWave items = GameParts.Wave(name + "Items", never);
        items.itemWave = true;
        List<Item> basics = ItemPrefabs.Basics;
        items.storyItems.Add(basics[2 * storyLevel % basics.Count]);
        items.storyItems.Add(basics[(2 * storyLevel + 1) % basics.Count]);

        EnemyWave wreck = GameParts.Wave(name + "Destroy", never);
        wreck.destroyWave = true;

        EnemyWave fight = GameParts.Wave(name + "Boss", never, boss.GetComponent<Boss>());
        fight.bossWave = true;
        // The older bosses hang 5.5 below the spot and do not descend: theirs is raised.
        if (GameParts.OldBosses.Contains(boss))
        {
            fight.enemies[0].transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        EnemyWave charge = Text(name + "Warning", lines[3]);
        charge.chargeMax = true;

        EnemyWave end = GameParts.Wave(name + "End", 1);
        end.endWave = true;
        return new[] {
            intro, attack, Text(name + "ItemsTalk", lines[1]), items, Text(name + "RepairTalk", lines[2]), wreck, charge, fight, end
        };
    }

    /// <summary>
    /// The pilot's line, until Submit (or half a minute).
    /// </summary>
    static EnemyWave Text(string name, string sentence)
    {
        EnemyWave wave = GameParts.Wave(name, 30);
        wave.textWave = true;
        wave.sentence = sentence;
        return wave;
    }
}
