using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The parts every level scene shares (endless and story): the play area, the ship, the HUD, the
/// LevelManager with its level animations, and the prefabs of the enemies, their shots, the bosses
/// and the pickups. Prefabs are built once after each engine reset; they survive scene loads, and
/// so do the changes LevelManager.DDA makes to them, as in the game.
/// </summary>
public static class GameParts
{
    // The play area the ship and MissingPart keep to is x -4.5..4.5, y -4.5..4.25. Waves come in
    // above it, bosses stop at y 2.5.
    static readonly Vector3 spawnPosition = new Vector3(0, 6.5f, 0);
    static readonly Vector3 shipStart = new Vector3(0, -3, 0);

    // The project's physics layers. Layers that do not meet (LayerMatrix) keep shots fired
    // together, and shots and the body that fires them, from hitting one another.
    const int shipLayer = 8, shotLayer = 9, enemyLayer = 10, enemyShotLayer = 11, sceneryLayer = 13,
        spawnerLayer = 14, parallaxLayer = 15, blastLayer = 16, enemyBlastLayer = 17, shredderLayer = 18;

    // The pairs of layers that meet. Pickups (Items, Bonus, MissingPart) keep the default layer 0.
    static readonly int[,] meetings = {
        { 0, shipLayer }, { 0, shredderLayer },
        { shipLayer, enemyLayer }, { shipLayer, enemyShotLayer }, { shipLayer, enemyBlastLayer },
        { shotLayer, enemyLayer }, { shotLayer, enemyBlastLayer }, { shotLayer, shredderLayer },
        { enemyLayer, blastLayer }, { enemyLayer, shredderLayer },
        { enemyShotLayer, blastLayer }, { enemyShotLayer, shredderLayer },
        { sceneryLayer, shredderLayer }, { spawnerLayer, parallaxLayer }, { parallaxLayer, shredderLayer }
    };

    // The rocket's blast stops hitting after a moment; its drifting box sits at this depth, where
    // only the Shredders (deep boxes) reach it.
    const float debrisDepth = 30;

    // Enemy difficulty: DDA and Enemy.Start compare 100 + challenge % with these.
    const int level1Score = 120, level2Score = 150, level3Score = 200;

    static Dictionary<string, Enemy> enemies;
    static List<GameObject> bosses, oldBosses;
    static GameObject hit, explosion, enemyExplosion, parallax;
    static GameObject[] asteroids;
    static GameObject[] scenery;
    static GameObject[] bonuses;
    static GameObject[] subBullets;
    static PlayerController ship;

    /// <summary>
    /// The enemy prefabs by family: Zorg1..3, Occam1..3, Veno1..3, Apex1..3, Lux1..3, Nox1..3 and
    /// Kamikaze (Enemy2).
    /// </summary>
    public static Enemy Enemy(string family)
    {
        Build();
        return enemies[family];
    }

    /// <summary>
    /// The six story bosses in boss id order (0 Zorg, 1 Occam, 2 Veno, 3 Apex, 4 Lux, 5 Nox), as
    /// LevelManager.unlockablesBossWave holds them.
    /// </summary>
    public static List<GameObject> Bosses { get { Build(); return bosses; } }

    /// <summary>
    /// The older bosses Boss1, Boss3 and Boss4, with a Boss added for LevelManager's scaling.
    /// </summary>
    public static List<GameObject> OldBosses { get { Build(); return oldBosses; } }

    /// <summary>
    /// A wave prefab: its enemies spread evenly across the play area, facing down, in rows 1.2
    /// apart past seven. The caller keeps it: prefabs outlive scenes.
    /// </summary>
    public static EnemyWave Wave(string name, float time, params Enemy[] members)
    {
        Build();
        GameObject go = GameObject.CreatePrefab(name);
        // The spent holder drifts off with the scenery and is shredded.
        go.AddComponent<ParallaxMover>().speed = 3;
        Hitbox(go, sceneryLayer, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true);
        EnemyWave wave = go.AddComponent<EnemyWave>();
        wave.baseTimeBeforeNextWave = time;
        wave.enemies = new List<GameObject>();
        wave.storyItems = new List<Item>();
        int perRow = Mathf.Min(members.Length, 7);
        for (int i = 0; i < members.Length; i++)
        {
            int column = i % perRow;
            float x = perRow == 1 ? 0 : -3.6f + 7.2f * column / (perRow - 1);
            GameObject spot = Child(go, "Spawn" + i, new Vector3(x, 1.2f * (i / perRow), 0), 0);
            spot.AddComponent<WaveInstantiator>().e = members[i];
            wave.enemies.Add(spot);
        }
        return wave;
    }

    // ---- The scene objects

    /// <summary>
    /// What every level scene has around the game: the Steam start-up, the sounds, the ScoreKeeper,
    /// the camera that shakes, the Shredders around the play area and the scrolling background.
    /// </summary>
    public static void PlayArea()
    {
        Build();
        new GameObject("SteamStartup").AddComponent<SteamStartup>();
        MenuScenes.AddAudio();
        Keeper();
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraShaker>();
        Shredder("ShredderTop", new Vector3(0, 40, 0), new Vector3(18, 2, 100));
        Shredder("ShredderBottom", new Vector3(0, -8, 0), new Vector3(18, 2, 100));
        Shredder("ShredderLeft", new Vector3(-8, 16, 0), new Vector3(2, 50, 100));
        Shredder("ShredderRight", new Vector3(8, 16, 0), new Vector3(2, 50, 100));
        // The star field scrolls its texture; parallax strips follow one another down the screen.
        GameObject stars = new GameObject("Stars");
        stars.transform.position = new Vector3(0, 0, 50);
        stars.AddComponent<SpriteRenderer>().materials = new[] { new Material() };
        stars.AddComponent<ScrollingUVs>().uvAnimationRate = new Vector2(0, 0.1f);
        GameObject spawner = new GameObject("ParallaxSpawner");
        spawner.transform.position = new Vector3(0.5f, 0, 0);
        spawner.AddComponent<ParallaxSpawner>().parallax = parallax;
        Hitbox(spawner, spawnerLayer, Vector3.zero, new Vector3(1, 0.2f, 1), true);
        Object.Instantiate(parallax, new Vector3(0.5f, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// The endless mode's RandomGeneration: every spawnRate seconds one of the families comes on
    /// its own, from one of five spots above the play area.
    /// </summary>
    public static void RandomGeneration(float spawnRate, string[] families)
    {
        GameObject go = new GameObject("RandomGeneration");
        RandomGeneration random = go.AddComponent<RandomGeneration>();
        random.positions = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            random.positions[i] = Spot(go, "Spot" + i, -3 + 1.5f * i, 6.5f);
        }
        random.enemies = new Enemy[families.Length];
        for (int i = 0; i < families.Length; i++)
        {
            random.enemies[i] = Enemy(families[i]);
        }
        random.spawnRate = spawnRate;
    }

    /// <summary>
    /// The ScoreKeeper that the ship keeps into GameOver when the run ends: the one a former run
    /// left is used again. Every level has one, the later story levels too (the ship comes along).
    /// </summary>
    public static void Keeper()
    {
        if (Object.FindObjectOfType<ScoreKeeper>() == null)
        {
            new GameObject("ScoreKeeper").AddComponent<ScoreKeeper>();
        }
    }

    /// <summary>
    /// The menus' MenuDestroyer: a trigger over the screen that removes the pickups a run left
    /// (Items keep themselves across scenes). It is on the Shredders' layer, which the ship that
    /// Continue keeps does not meet.
    /// </summary>
    public static void MenuDestroyer()
    {
        GameObject go = new GameObject("MenuDestroyer");
        go.AddComponent<MenuDestroyer>();
        Hitbox(go, shredderLayer, Vector3.zero, new Vector3(100, 100, 100), true);
    }

    /// <summary>
    /// The player's ship at its start, with its shots, pickups and children.
    /// </summary>
    public static PlayerController Ship()
    {
        Build();
        PlayerController p = Object.Instantiate(ship, shipStart, Quaternion.identity);
        p.gameObject.name = "Player";
        return p;
    }

    /// <summary>
    /// The HUD canvas: UIManager with every field it reads, and the pause panel whose buttons
    /// resume, restart, go to the main menu or quit through the level's LevelManager.
    /// </summary>
    public static UIManager Hud(LevelManager lm)
    {
        GameObject canvas = new GameObject("Canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        ui.notBrokenUI = new Image[6];
        ui.brokenUI = new Image[6];
        ui.animsBonus = new GameObject[7];
        ui.lockImages = new GameObject[28];
        ui.comboFrames = new GameObject[5];
        ui.comboTextColor = new[] { Color.white, Color.red };
        ui.comboOutlineColor = new[] { Color.black, Color.red };
        ui.overchargeColors = new[] { Color.white, Color.cyan };
        ui.comboOutline = Child(canvas, "ComboOutline", Vector3.zero, 0).AddComponent<Outline>();
        ui.overchargeJauge = Child(canvas, "OverchargeJauge", Vector3.zero, 0);
        ui.overchargeJauge.AddComponent<Image>();
        ui.anim = Child(canvas, "ComboAnimation", Vector3.zero, 0).AddComponent<Animator>();
        ui.textAnim = Child(canvas, "ComboTextAnimation", Vector3.zero, 0).AddComponent<Animator>();
        ui.pausePanel = Child(canvas, "PausePanel", Vector3.zero, 0);
        ui.pauseButtons = new[] {
            Button(ui.pausePanel, "Resume", lm.Unpause),
            Button(ui.pausePanel, "Restart", lm.Restart),
            Button(ui.pausePanel, "Menu", () => lm.ChangeScene("MainMenu")),
            Button(ui.pausePanel, "Quit", lm.QuitGame)
        };
        Blank.Fill(ui);
        return ui;
    }

    /// <summary>
    /// The LevelManager with what both modes read: its Animator with the level animations' events,
    /// the spawn point, item and credit spots, the boss gauge, the countdown text, the older bosses
    /// in bossWave and the story bosses in unlockablesBossWave, and the credits pickup.
    /// </summary>
    public static LevelManager Level(bool storyMode)
    {
        Build();
        GameObject go = new GameObject("LevelManager");
        LevelManager lm = go.AddComponent<LevelManager>();
        lm.storyMode = storyMode;
        lm.spawnPosition = spawnPosition;
        lm.item1Location = Spot(go, "Item1", -2.5f, 2);
        lm.item2Location = Spot(go, "Item2", 2.5f, 2);
        lm.item3Location = Spot(go, "Item3", -2.5f, -0.5f);
        lm.item4Location = Spot(go, "Item4", 2.5f, -0.5f);
        lm.passItemLocation = Spot(go, "PassItem", 0, 0.75f);
        // A boss's credits come with the next item choice: they lie above it, apart.
        lm.creditsSpawn = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            lm.creditsSpawn[i] = Spot(go, "Credits" + i, -3 + 1.5f * i, 3.5f);
        }
        lm.credits = ItemPrefabs.Passes[1].gameObject;
        lm.bossWave = new List<GameObject>(oldBosses);
        lm.unlockablesBossWave = new List<GameObject>(bosses);
        lm.jaugeFrame = Child(go, "BossGaugeFrame", new Vector3(0, 4.6f, 0), 0);
        lm.bossJauge = Child(go, "BossGauge", new Vector3(0, 4.6f, 0), 0);
        lm.levelZeroAnimation = Child(go, "Countdown", Vector3.zero, 0);
        lm.levelZeroAnimation.AddComponent<TextMesh>();
        Animator anim = go.AddComponent<Animator>();
        // Level0, the run's start: the ship is held for a countdown, then waves may come.
        anim.AddEvent("Level0", 0, "StopPlayer");
        anim.AddEvent("Level0", 0, "LockCombo");
        for (int i = 0; i < 3; i++)
        {
            anim.AddEvent("Level0", i, "LevelZeroCountdown", (3 - i).ToString());
            anim.AddEvent("Level0", i, "PlaySound", "Countdown");
        }
        anim.AddEvent("Level0", 3, "LevelZeroCountdown", "GO!");
        anim.AddEvent("Level0", 3, "PlaySound", "Go");
        anim.AddEvent("Level0", 3, "PlayerCanAct");
        anim.AddEvent("Level0", 3, "UnlockCombo");
        anim.AddEvent("Level0", 3, "CanSpawnAgain");
        anim.AddEvent("Level0", 4, "LevelZeroCountdown", "");
        // Level1, a level-up: the combo waits while the items are offered; equipping one lets the
        // waves come again (LevelManager.CleanItems).
        anim.AddEvent("Level1", 0, "LockCombo");
        anim.AddEvent("Level1", 0, "PlaySound", "Level_Up");
        anim.AddEvent("Level1", 0, "LevelZeroCountdown", "LEVEL UP");
        anim.AddEvent("Level1", 2, "LevelZeroCountdown", "");
        return lm;
    }

    // ---- Prefabs of the endless mode

    /// <summary>
    /// Asteroids, in two sizes.
    /// </summary>
    public static GameObject[] Asteroids { get { Build(); return asteroids; } }

    /// <summary>
    /// The five background props LevelManager drops behind the play.
    /// </summary>
    public static GameObject[] Scenery { get { Build(); return scenery; } }

    // ---- Building the prefabs

    static void Build()
    {
        // Engine.Reset destroys prefabs, and a destroyed object equals null.
        if (hit != null)
        {
            return;
        }
        LayerMatrix();
        hit = Effect("Hit");
        explosion = Effect("Explosion");
        enemyExplosion = GameObject.CreatePrefab("EnemyExplosion");
        enemyExplosion.AddComponent<EnemyExplosion>().explosionTime = 0.5f;
        Sphere(enemyExplosion, enemyBlastLayer, 1, true);

        asteroids = new[] { Rock("Asteroid", 0.4f, 1.5f), Rock("BigAsteroid", 0.7f, 1) };

        scenery = new GameObject[5];
        string[] props = { "Planet", "Nebula", "Wreck", "Station", "Comet" };
        for (int i = 0; i < 5; i++)
        {
            scenery[i] = GameObject.CreatePrefab(props[i]);
            scenery[i].AddComponent<ParallaxMover>().speed = 1 + i;
            Hitbox(scenery[i], sceneryLayer, Vector3.zero, Vector3.one, true);
        }
        parallax = GameObject.CreatePrefab("Parallax");
        parallax.AddComponent<ParallaxMover>().speed = 4;
        Hitbox(parallax, parallaxLayer, Vector3.zero, new Vector3(1, 0.2f, 1), true);

        bonuses = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            Bonus b = GameObject.CreatePrefab("Bonus").AddComponent<Bonus>();
            b.bonusType = (Bonus.BonusType)i;
            b.gameObject.name = "Bonus_" + b.bonusType;
            Label(b.gameObject, "Pickup", "Bonus " + b.bonusType);
            b.speed = 1.5f;
            Sphere(b.gameObject, 0, 0.35f, true);
            bonuses[i] = b.gameObject;
        }

        subBullets = new[] {
            SubBullet<OccamSubBulletUp>(), SubBullet<OccamSubBulletDown>(),
            SubBullet<OccamSubBulletLeft>(), SubBullet<OccamSubBulletRight>()
        };
        BuildShip();
        BuildEnemies();
        BuildBosses();
    }

    /// <summary>
    /// The layer collision matrix: every pair of layers where one is the game's is ignored, but
    /// the meetings.
    /// </summary>
    static void LayerMatrix()
    {
        for (int a = 0; a < 32; a++)
        {
            for (int b = shipLayer; b < 32; b++)
            {
                Physics.IgnoreLayerCollision(a, b);
            }
        }
        for (int i = 0; i < meetings.GetLength(0); i++)
        {
            Physics.IgnoreLayerCollision(meetings[i, 0], meetings[i, 1], false);
        }
    }

    /// <summary>
    /// The ship prefab: tag Player, a solid box and a body for the enemies to hit, its shots and
    /// the pickups it breaks into, the inactive overcharge blast with its shockwave, the laser
    /// beam and shield looks, and a sprite per skin.
    /// </summary>
    static void BuildShip()
    {
        GameObject go = GameObject.CreatePrefab("Player");
        go.tag = "Player";
        go.AddComponent<SpriteRenderer>();
        Label(go, "Ship", "Player");
        go.AddComponent<Rigidbody>().isKinematic = true;
        Hitbox(go, shipLayer, Vector3.zero, new Vector3(0.5f, 0.5f, 1), false);
        ship = go.AddComponent<PlayerController>();
        ship.overchargeZone = Child(go, "OverchargeZone", Vector3.zero, 0);
        ship.overchargeZone.SetActive(false);
        Sphere(ship.overchargeZone, blastLayer, 2.5f, true);
        Explosion zone = ship.overchargeZone.AddComponent<Explosion>();
        zone.bossDamage = 50;
        zone.explosionTime = 0.5f;
        ship.shockwave = Child(ship.overchargeZone, "Shockwave", Vector3.zero, 0);
        ship.shockwave.transform.localScale = Vector3.one * 25;
        ship.laser = Child(go, "Laser", new Vector3(0, 4.5f, 0), 0);
        ship.shieldEffect = Child(go, "Shield", Vector3.zero, 0);
        ship.shot = Shot<Proj1Move>("Shot", "PlayerProj", 12);
        ship.rocket = Shot<Proj1Move>("Rocket", "PlayerProj", 8);
        ship.rocket.rocket = true;
        ship.rocket.explosionRange = 2;
        GameObject blast = GameObject.CreatePrefab("RocketExplosion");
        blast.AddComponent<RocketExplosion>();
        Sphere(blast, shotLayer, 0.5f, true);
        // When its blast is over it drifts off like debris, with a box only the Shredders reach.
        blast.AddComponent<ParallaxMover>().speed = 3;
        Hitbox(blast, shotLayer, new Vector3(0, 0, debrisDepth), new Vector3(0.1f, 0.1f, 0.1f), true);
        ship.rocket.explosion = blast;
        ship.multiShot = Shot<MultiShotMover>("MultiShot", "PlayerProj", 3);
        ship.lateralShot = Shot<LateralBullets>("LateralShot", "PlayerProj", 1);
        foreach (Projectile p in new Projectile[] { ship.shot, ship.rocket, ship.multiShot, ship.lateralShot })
        {
            p.gameObject.AddComponent<Rigidbody>();
        }
        ship.wingsPart = Part(MissingPart.PartType.wings);
        ship.reactorPart = Part(MissingPart.PartType.reactor);
        ship.shieldPart = Part(MissingPart.PartType.shield);
        ship.itemPart = Part(MissingPart.PartType.item);
        ship.scorePopup = GameObject.CreatePrefab("ScorePopup").AddComponent<TextMesh>();
        // The default skins, then one per boss, as ItemPrefabs numbers them.
        ship.skins = new Sprite[8];
        for (int i = 0; i < ship.skins.Length; i++)
        {
            ship.skins[i] = new Sprite();
        }
    }

    static MissingPart Part(MissingPart.PartType type)
    {
        MissingPart part = GameObject.CreatePrefab("Part_" + type).AddComponent<MissingPart>();
        part.partType = type;
        part.usableTimer = 1;
        Label(part.gameObject, "Pickup", type + " part");
        part.gameObject.AddComponent<Rigidbody>();
        Sphere(part.gameObject, 0, 0.4f, true);
        return part;
    }

    /// <summary>
    /// Every family on an Enemy1 (or Enemy3 for Nox, Enemy2 for the kamikaze), with its weapon on
    /// the enemy or on a cannon just in front of it (outside its body, so its shots are not born
    /// inside it). An enemy's nose is its -up, as LookAt then Rotate(0, -90, 90) turns it toward the
    /// ship: unturned, it faces down the screen.
    /// </summary>
    static void BuildEnemies()
    {
        enemies = new Dictionary<string, Enemy>();

        Zorg1 zorg1 = Foe<Enemy1>("Zorg1", 3, 3).gameObject.AddComponent<Zorg1>();
        zorg1.shot = Mine<Enemy1Proj>();
        zorg1.levelOneSpeed = 1;
        zorg1.blinkShieldTime = 0.4f;
        Zorg2 zorg2 = Foe<Enemy1>("Zorg2", 4, 2.5f).gameObject.AddComponent<Zorg2>();
        Burst(zorg2, Mine<Enemy2Proj>(), 2);
        zorg2.blinkShieldTime = 0.4f;
        Zorg3Bullet zorgMine = Shot<Zorg3Bullet>("Zorg3Bullet", "IEnemyProj", 0);
        zorgMine.timeBeforeDespawn = 3;
        zorgMine.gameObject.AddComponent<ParallaxMover>().speed = 3;
        Zorg3 zorg3 = Weapon<Zorg3>(Foe<Enemy1>("Zorg3", 6, 2));
        Burst(zorg3, zorgMine, 3);
        zorg3.levelTwoTime = 5;

        Occam1Bullet occamShot = Shot<Occam1Bullet>("Occam1Bullet", "EnemyProj", 0.06f);
        Occam3Bullet aimed = Shot<Occam3Bullet>("Occam3Bullet", "OccamBullet", 0.06f);
        aimed.timeBeforeChangingDirection = 0.5f;
        // The Occam1 shot turns into an aimed one after a while.
        ZoulouOccam1v3 seeker = occamShot.gameObject.AddComponent<ZoulouOccam1v3>();
        seeker.aimingProj = aimed.gameObject;
        seeker.framesBeforeFire = 40;
        Occam2Bullet occam2Shot = Shot<Occam2Bullet>("Occam2Bullet", "OccamBullet", 0.06f);
        occam2Shot.timeBeforeChangingDirection = 0.6f;
        Occam1 occam1 = Weapon<Occam1>(Foe<Enemy1>("Occam1", 4, 2.5f));
        Burst(occam1, occamShot, 3);
        Occam2 occam2 = Weapon<Occam2>(Foe<Enemy1>("Occam2", 6, 2.5f));
        Burst(occam2, occam2Shot, 3);
        Occam3 occam3 = Weapon<Occam3>(Foe<Enemy1>("Occam3", 8, 2));
        Burst(occam3, aimed, 3);
        foreach (Projectile o in new Projectile[] { occam1, occam2, occam3 })
        {
            Field(o, "level1Timer", 1f);
            Field(o, "level2Explosion", enemyExplosion);
            Field(o, "level2CanExplode", true);
            Field(o, "level3BulletUp", subBullets[0]);
            Field(o, "level3BulletDown", subBullets[1]);
            Field(o, "level3BulletLeft", subBullets[2]);
            Field(o, "level3BulletRight", subBullets[3]);
        }

        Veno1Bullet venoShot = Shot<Veno1Bullet>("Veno1Bullet", "EnemyProj", 0.07f);
        Veno2Bullet venoBig = Shot<Veno2Bullet>("Veno2Bullet", "EnemyProj", 0.05f);
        Veno3Bullet quick = Shot<Veno3Bullet>("Veno3Bullet", "EnemyProj", 0.09f);
        Veno3Bullet slow = Shot<Veno3Bullet>("Veno3SlowBullet", "EnemyProj", 0.09f);
        slow.slow = true;
        slow.slowFactor = 3;
        Veno1 veno1 = Weapon<Veno1>(Foe<Enemy1>("Veno1", 4, 2.5f));
        Burst(veno1, venoShot, 3);
        veno1.level3Shot = venoBig;
        veno1.level1Explosion = true;
        Enemy veno2Body = Foe<Enemy1>("Veno2", 5, 1.5f);
        veno2Body.gameObject.AddComponent<AutoDestruction>().autoDestructionTime = 6;
        Veno2 veno2 = Weapon<Veno2>(veno2Body);
        Burst(veno2, venoBig, 2);
        veno2.level3Shot = quick;
        Enemy veno3Body = Foe<Enemy1>("Veno3", 8, 1.5f);
        AutoDestruction fuse = veno3Body.gameObject.AddComponent<AutoDestruction>();
        fuse.autoDestructionTime = 8;
        fuse.manyWaves = true;
        Veno3 veno3 = Weapon<Veno3>(veno3Body);
        Burst(veno3, quick, 4);
        veno3.slowShot = slow;
        veno3.level3QuickShot = venoShot;
        veno3.level3SlowShot = venoBig;

        Apex1 apex1 = Weapon<Apex1>(Foe<Enemy1>("Apex1", 4, 3));
        Burst(apex1, Shot<Apex1Bullet>("Apex1Bullet", "EnemyProj", 0.07f), 2);
        apex1.level1SpeedDown = 1;
        Apex2 apex2 = Weapon<Apex2>(Foe<Enemy1>("Apex2", 6, 3));
        Burst(apex2, Weave<Apex2Bullet>("Apex2Bullet", false), 2);
        apex2.level2LeftShot = Weave<Level2Apex2Bullet>("Level2Apex2LeftBullet", true);
        apex2.level2RightShot = Weave<Level2Apex2Bullet>("Level2Apex2RightBullet", false);
        apex2.level1SpeedDown = 1;
        apex2.leftCannon = true;
        Apex3 apex3 = Weapon<Apex3>(Foe<Enemy1>("Apex3", 8, 3));
        Burst(apex3, Weave<Apex3Bullet>("Apex3Bullet", true), 2);
        apex3.level2LeftShot = Weave<Level2Apex3Bullet>("Level2Apex3LeftBullet", true);
        apex3.level2RightShot = Weave<Level2Apex3Bullet>("Level2Apex3RightBullet", false);
        apex3.level1SpeedDown = 1;

        Lux1 lux1 = Weapon<Lux1>(Foe<Enemy1>("Lux1", 4, 2.5f));
        Burst(lux1, Shot<Lux1Bullet>("Lux1Bullet", "EnemyProj", 0.07f), 3);
        Lux2 lux2 = Weapon<Lux2>(Foe<Enemy1>("Lux2", 6, 2));
        Burst(lux2, Shot<Lux2Bullet>("Lux2Bullet", "EnemyProj", 0.06f), 10);
        Lux3 lux3 = Weapon<Lux3>(Foe<Enemy1>("Lux3", 8, 2));
        Burst(lux3, Shot<Lux3Bullet>("Lux3Bullet", "EnemyProj", 0.06f), 19);

        Nox1Bullet noxShot = Shot<Nox1Bullet>("Nox1Bullet", "EnemyProj", 0.07f);
        Nox2Bullet noxShot2 = Shot<Nox2Bullet>("Nox2Bullet", "EnemyProj", 0.06f);
        NoxLevel3 homing = Shot<NoxLevel3>("NoxLevel3", "EnemyProj", 0.04f);
        Nox3Bullet splitter = Shot<Nox3Bullet>("Nox3Bullet", "EnemyProj", 0.06f);
        splitter.separationTime = 0.8f;
        splitter.subProjectile = noxShot;
        Nox4Bullet splitter2 = Shot<Nox4Bullet>("Nox4Bullet", "EnemyProj", 0.05f);
        splitter2.separationTime = 0.8f;
        splitter2.subProjectile = noxShot2;
        Nox1 nox1 = Weapon<Nox1>(Foe<Enemy3>("Nox1", 5, 2));
        Burst(nox1, noxShot, 3);
        nox1.lateralSpeed = 0.02f;
        nox1.level3Shot = homing;
        Nox2 nox2 = Weapon<Nox2>(Foe<Enemy3>("Nox2", 7, 2));
        Burst(nox2, noxShot2, 3);
        nox2.lateralSpeed = 0.02f;
        nox2.level3Shot = homing;
        Nox3 nox3 = Weapon<Nox3>(Foe<Enemy3>("Nox3", 9, 2));
        Burst(nox3, splitter, 2);
        nox3.level2Shot = splitter2;
        nox3.level3Shot = homing;
        foreach (Nox nox in new Nox[] { nox1, nox2, nox3 })
        {
            nox.levelOneShieldTimer = 2;
            Enemy3 body = nox.GetComponentInParent<Enemy3>();
            body.immobilizationTime = 1.5f;
            body.nl = nox is Nox1 ? Enemy3.NoxLevel.level1 : nox is Nox2 ? Enemy3.NoxLevel.level2 : Enemy3.NoxLevel.level3;
        }

        Enemy2 kamikaze = Foe<Enemy2>("Kamikaze", 3, 2.5f);
        kamikaze.sr = kamikaze.GetComponent<SpriteRenderer>();
        // Its level marks stay upright while it turns toward the ship.
        foreach (GameObject mark in kamikaze.levelUpEffects)
        {
            mark.AddComponent<Zoulou2>();
        }
    }

    /// <summary>
    /// An enemy body: tag Enemy, a solid box (the ship hits it), the hit-flash sprite, the three
    /// level marks, the shield look, its explosion and the seven bonuses it may drop.
    /// </summary>
    static T Foe<T>(string family, float life, float speed) where T : Enemy
    {
        GameObject go = GameObject.CreatePrefab(family);
        go.tag = "Enemy";
        go.AddComponent<SpriteRenderer>().color = Color.black;
        Label(go, "Enemy", family);
        Hitbox(go, enemyLayer, Vector3.zero, new Vector3(0.8f, 0.8f, 1), false);
        T e = go.AddComponent<T>();
        e.baseLife = life;
        e.level1Life = (int)life;
        e.level2Life = (int)(life * 1.5f);
        e.level3Life = (int)(life * 2);
        e.SetLife(life);
        e.baseScore = 100;
        e.SetScore(100);
        e.SetDropRate(10);
        e.levelScore = 10;
        e.DDAScore = 200;
        e.level1ScoreNeeded = level1Score;
        e.level2ScoreNeeded = level2Score;
        e.level3ScoreNeeded = level3Score;
        e.speed = speed;
        e.trajectory = Vector3.down;
        e.explosion = explosion;
        e.bonuses = bonuses;
        e.levelUpEffects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            e.levelUpEffects[i] = Child(go, "Level" + (i + 1), Vector3.zero, 0);
            e.levelUpEffects[i].SetActive(false);
        }
        e.enemyShieldEffect = Child(go, "EnemyShield", Vector3.zero, 0);
        e.enemyShieldEffect.SetActive(false);
        enemies[family] = e;
        return e;
    }

    /// <summary>
    /// A cannon child 0.6 in front of the enemy, its up the way it fires.
    /// </summary>
    static W Weapon<W>(Enemy e) where W : Projectile
    {
        return Child(e.gameObject, "Cannon", new Vector3(0, -0.6f, 0), 180).AddComponent<W>();
    }

    /// <summary>
    /// The fields the burst weapons and emitters share, where the class has them.
    /// </summary>
    static void Burst(Component weapon, Projectile shot, int shots)
    {
        Field(weapon, "shot", shot);
        Field(weapon, "preparingTime", 0.5f);
        Field(weapon, "shotsByBurst", shots);
        Field(weapon, "timeBetweenShots", 0.15f);
        Field(weapon, "timeBetweenBurst", 0.4f);
        Field(weapon, "cooldown", 1.5f);
        Field(weapon, "preparingTime2", 0.8f);
        Field(weapon, "shotsByBurst2", 2);
        Field(weapon, "timeBetweenShots2", 0.3f);
        Field(weapon, "cooldown2", 2f);
        GameObject prep = Child(weapon.gameObject, "PrepFire", Vector3.zero, 0);
        prep.SetActive(false);
        Field(weapon, "prepFire", prep);
        Field(weapon, "prepfire", prep);
        Field(weapon, "canPrep", true);
    }

    static void Field(object o, string name, object value)
    {
        FieldInfo f = o.GetType().GetField(name);
        if (f != null && f.FieldType.IsInstanceOfType(value))
        {
            f.SetValue(o, value);
        }
    }

    /// <summary>
    /// A shot: its tag, its layer (the player's or the enemies'), a small trigger and the hit effect.
    /// </summary>
    static T Shot<T>(string name, string tag, float speed) where T : Projectile
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.tag = tag;
        T p = go.AddComponent<T>();
        p.speed = speed;
        p.hit = hit;
        Sphere(go, tag == "PlayerProj" ? shotLayer : enemyShotLayer, 0.12f, true);
        return p;
    }

    /// <summary>
    /// A shot that does not move by itself: it drifts down with the scenery.
    /// </summary>
    static T Mine<T>() where T : Projectile
    {
        T p = Shot<T>(typeof(T).Name, "EnemyProj", 0);
        p.gameObject.AddComponent<ParallaxMover>().speed = 3;
        return p;
    }

    static T Weave<T>(string name, bool left) where T : Projectile
    {
        T p = Shot<T>(name, "EnemyProj", 0.05f);
        Field(p, "left", left);
        Field(p, "period", 6f);
        return p;
    }

    static GameObject SubBullet<T>() where T : Component
    {
        GameObject go = GameObject.CreatePrefab(typeof(T).Name);
        go.AddComponent<T>();
        Sphere(go, enemyLayer, 0.2f, false);
        return go;
    }

    /// <summary>
    /// Bosses: tag Boss, a Boss scaled by LevelManager, a small round body and cannons around it,
    /// and the boss script with every array it indexes. Shots leave the cannons downward.
    /// </summary>
    static void BuildBosses()
    {
        Projectile down = Shot<Veno1Bullet>("BossShot", "EnemyProj", 0.07f);
        Projectile fall = Shot<BossFireBullet>("BossFireBullet", "EnemyProj", 0.06f);
        Projectile aimedLaser = Shot<BossLaserBullet>("BossLaserBullet", "EnemyProj", 0.08f);
        Boss2HomingLaser homingLaser = Shot<Boss2HomingLaser>("Boss2HomingLaser", "EnemyProj", 0.05f);
        homingLaser.numberOfDirectionChange = 3;
        homingLaser.speedIncrease = 0.01f;
        homingLaser.timeBetweenChanges = 0.7f;

        BossZorgLevel1 zorgEmitter = Shot<BossZorgLevel1>("BossZorgLevel1", "IEnemyProj", 0);
        Burst(zorgEmitter, down, 3);
        zorgEmitter.timeBeforeDespawn = 4;
        BossZorgLevel3 zorgEmitter3 = Shot<BossZorgLevel3>("BossZorgLevel3", "IEnemyProj", 0);
        Burst(zorgEmitter3, down, 3);
        zorgEmitter3.shot = new[] { down, aimedLaser };
        zorgEmitter3.timeBeforeDespawn = 4;
        bosses = new List<GameObject>();
        bosses.Add(Boss<BossZorg>("BossZorg", "Boss_Zorg", 0, 13, 200,
            new[] { down, zorgEmitter, zorgEmitter3 }, "Zorg1", "Zorg2", "Zorg1", "Zorg2", "Zorg3", "Zorg3"));
        bosses.Add(Boss<BossOccam>("BossOccam", "Boss_Occam", 180, 12, 330,
            new[] { enemies["Occam1"].GetComponentInChildren<Occam1>().shot, Shot<Occam2Bullet>("BossOccam2Bullet", "OccamBullet", 0.06f),
                Shot<Occam3Bullet>("BossOccam3Bullet", "OccamBullet", 0.06f), aimedLaser },
            "Occam1", "Occam2", "Occam3", "Occam1", "Occam2", "Occam3"));
        bosses.Add(Boss<BossVeno>("BossVeno", "Boss_Veno", 0, 14, 200,
            new Projectile[] { down, enemies["Veno3"].GetComponentInChildren<Veno3>().slowShot },
            "Veno1", "Veno2", "Veno3", "Veno1", "Veno2", "Veno3", "Veno1", "Veno2", "Veno3", "Veno1", "Veno2", "Veno3", "Veno1", "Veno2"));
        Apex2Emitter weaver = Shot<Apex2Emitter>("Apex2Emitter", "EnemyProj", 0.04f);
        weaver.parent = enemies["Apex1"];
        bosses.Add(Boss<BossApex>("BossApex", "Boss_Apex", 180, 15, 200,
            new[] { down, enemies["Veno1"].GetComponentInChildren<Veno1>().level3Shot, weaver }, "Apex1"));
        bosses.Add(Boss<BossLux>("BossLux", "Boss_Lux", 180, 6, 120,
            new Projectile[] { enemies["Lux1"].GetComponentInChildren<Lux1>().shot }, "Lux1"));
        Nox3SubEmitter noxEmitter = Shot<Nox3SubEmitter>("Nox3SubEmitter", "EnemyProj", 0);
        Burst(noxEmitter, enemies["Nox1"].GetComponentInChildren<Nox1>().shot, 3);
        noxEmitter.gameObject.AddComponent<ParallaxMover>().speed = 3;
        Nox3 nox3 = enemies["Nox3"].GetComponentInChildren<Nox3>();
        bosses.Add(Boss<BossNox>("BossNox", "Boss_Nox", -90, 18, 200,
            new Projectile[] { enemies["Nox1"].GetComponentInChildren<Nox1>().shot, enemies["Nox2"].GetComponentInChildren<Nox2>().shot,
                nox3.shot, nox3.level2Shot, noxEmitter }));

        // The older bosses: no descent, so their body and cannons hang 5.5 below where they appear.
        Boss2RotativeBullet spinner = Shot<Boss2RotativeBullet>("Boss2RotativeBullet", "EnemyProj", 0.04f);
        spinner.timeBeforeStop = 1;
        spinner.gameObject.AddComponent<ParallaxMover>().speed = 2;
        spinner.subEmitters = new Boss2SubEmitter[4];
        for (int i = 0; i < 4; i++)
        {
            spinner.subEmitters[i] = Child(spinner.gameObject, "SubEmitter" + i, Vector3.zero, 90 * i).AddComponent<Boss2SubEmitter>();
            Burst(spinner.subEmitters[i], down, 3);
        }
        oldBosses = new List<GameObject>();
        oldBosses.Add(Boss<Boss1>("Boss1", "Warning", 0, 12, 200,
            new[] { down, Shot<BossSecondLaserBullet>("BossSecondLaserBullet", "EnemyProj", 0.07f), homingLaser, aimedLaser, spinner }));
        Boss3ElectroBotBullet bot = Shot<Boss3ElectroBotBullet>("Boss3ElectroBotBullet", "EnemyProj", 0.04f);
        Projectile spark = Shot<Boss3ElectricSubBullet>("Boss3ElectricSubBullet", "EnemyProj", 0.06f);
        spark.electric = true;
        spark.weaponDisabledTime = 1;
        Burst(bot, spark, 3);
        bot.immobilizationTime = 1;
        bot.gameObject.AddComponent<ParallaxMover>().speed = 2;
        Boss3HorizontalBullet leftSweeper = Shot<Boss3HorizontalBullet>("Boss3HorizontalBullet", "EnemyProj", 0.03f);
        Burst(leftSweeper, Shot<Boss3HorizontalLaser>("Boss3HorizontalLaser", "EnemyProj", 0.08f), 2);
        Boss3HorizontalBullet rightSweeper = Shot<Boss3HorizontalBullet>("Boss3HorizontalRightBullet", "EnemyProj", 0.03f);
        Burst(rightSweeper, Shot<Boss3HorizontalRightLaser>("Boss3HorizontalRightLaser", "EnemyProj", 0.08f), 2);
        Boss3SpinningBullet spinLeft = Shot<Boss3SpinningBullet>("Boss3SpinningBullet", "EnemyProj", 0.05f);
        spinLeft.immobilizationTime = 0.5f;
        spinLeft.left = true;
        Boss3SpinningBullet spinRight = Shot<Boss3SpinningBullet>("Boss3SpinningRightBullet", "EnemyProj", 0.05f);
        spinRight.immobilizationTime = 0.5f;
        GameObject boss3 = Boss<Boss3>("Boss3", "Warning", 0, 13, 200,
            new[] { down, bot, leftSweeper, rightSweeper, spinLeft, spinRight, fall, aimedLaser });
        // ScaleBoss3 grows its object from 0 to 6: it sits on the look, not on the body that is hit.
        Child(boss3, "Look", Vector3.zero, 0).AddComponent<ScaleBoss3>();
        oldBosses.Add(boss3);
        Boss4ExplosiveBullet bomb = Shot<Boss4ExplosiveBullet>("Boss4ExplosiveBullet", "EnemyProj", 0.05f);
        bomb.immobilizationTime = 1;
        bomb.shot = down;
        bomb.explosionSpawns = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bomb.explosionSpawns[i] = Child(bomb.gameObject, "Spawn" + i, Vector3.zero, 90 * i);
        }
        bomb.gameObject.AddComponent<ParallaxMover>().speed = 2;
        oldBosses.Add(Boss<Boss4>("Boss4", "Warning", 0, 13, 200,
            new[] { down, bomb, enemies["Occam2"].GetComponentInChildren<Occam2>().shot, aimedLaser,
                enemies["Veno3"].GetComponentInChildren<Veno3>().shot, homingLaser }));
    }

    /// <summary>
    /// A boss prefab. Its cannons fan out below the body (turned by angle plus their place in the
    /// fan, spread over spread degrees); summons are enemy families.
    /// </summary>
    static GameObject Boss<S>(string name, string sound, float angle, int cannonCount, float spread, Projectile[] shots, params string[] summons) where S : MonoBehaviour
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.tag = "Boss";
        bool old = typeof(S) == typeof(Boss1) || typeof(S) == typeof(Boss3) || typeof(S) == typeof(Boss4);
        Vector3 body = old ? new Vector3(0, -5.5f, 0) : Vector3.zero;
        go.AddComponent<SpriteRenderer>().color = Color.black;
        Label(go, "Boss", name).transform.localPosition = body;
        go.layer = enemyLayer;
        SphereCollider hull = go.AddComponent<SphereCollider>();
        hull.center = body;
        hull.radius = 0.6f;
        // LevelManager.BossAppear brings a boss at the origin, 9 below where SpawnNextWave does: an
        // older boss steps up there at once.
        if (old)
        {
            Scroll lift = go.AddComponent<Scroll>();
            lift.maxY = 1;
            lift.speed = 9;
        }
        Boss boss = go.AddComponent<Boss>();
        boss.sound = sound;
        boss.baseLife = 300;
        boss.SetLife(300);
        boss.baseScore = 5000;
        boss.SetScore(5000);
        boss.SetDropRate(100);
        boss.explosion = explosion;
        boss.bonuses = bonuses;
        boss.levelUpEffects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            boss.levelUpEffects[i] = Child(go, "Level" + (i + 1), body, 0);
            boss.levelUpEffects[i].SetActive(false);
        }
        boss.enemyShieldEffect = Child(go, "BossShield", body, 0);
        boss.enemyShieldEffect.SetActive(false);
        S script = go.AddComponent<S>();
        GameObject[] cannons = new GameObject[cannonCount];
        for (int i = 0; i < cannonCount; i++)
        {
            float a = cannonCount == 1 ? 0 : -spread / 2 + spread * i / (cannonCount - 1);
            Vector3 place = body + Quaternion.Euler(0, 0, a) * Vector3.down * 1.1f;
            cannons[i] = Child(go, "Cannon" + i, place, angle + a);
        }
        Enemy[] foes = new Enemy[summons.Length];
        for (int i = 0; i < summons.Length; i++)
        {
            foes[i] = enemies[summons[i]];
        }
        Field(script, "shots", shots);
        Field(script, "summons", foes);
        Field(script, "canons", cannons);
        Field(script, "preparingTime", 1f);
        Field(script, "preparingMoveTime", 1f);
        Field(script, "shotsByBurst", new[] { 5, 4, 3, 3, 3, 3, 3 });
        // BossZorg waits timeBetweenShots[1] - 1 after a one-second wait: it needs at least 1.
        Field(script, "timeBetweenShots", new[] { 0.2f, typeof(S) == typeof(BossZorg) ? 1.3f : 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f });
        Field(script, "cooldown", new[] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f });
        Field(script, "moveCooldown", new[] { 2f, 2f, 2f, 2f, 2f, 2f });
        Field(script, "movementSpeeds", new[] { 0.1f, 0.03f, 0.03f, 0.03f });
        // BossZorg tours down, up and sideways; BossApex sweeps left and right.
        Field(script, "movementLimits", typeof(S) == typeof(BossApex)
            ? new[] { -2f, 0f, 2f, -1.5f, 1.5f }
            : new[] { 1.5f, 2.5f, -2f, 0f, 2f, 0f, -2f, 0f, 2f });
        return go;
    }

    // ---- Small builders

    static GameObject Child(GameObject parent, string name, Vector3 localPosition, float angle)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.Euler(0, 0, angle);
        return go;
    }

    static Transform Spot(GameObject parent, string name, float x, float y)
    {
        return Child(parent, name, new Vector3(x, y, 0), 0).transform;
    }

    /// <summary>
    /// The stand-in for the art of the ship, the pickups, the enemies, asteroids and bosses: a
    /// TextMesh named by what it is (Ship, Pickup, Enemy, Boss) that says which one on screen.
    /// </summary>
    public static GameObject Label(GameObject go, string kind, string text)
    {
        GameObject label = Child(go, kind, Vector3.zero, 0);
        label.AddComponent<TextMesh>().text = text;
        return label;
    }

    static void Hitbox(GameObject go, int layer, Vector3 center, Vector3 size, bool trigger)
    {
        go.layer = layer;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
    }

    static void Sphere(GameObject go, int layer, float radius, bool trigger)
    {
        go.layer = layer;
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
    }

    /// <summary>
    /// A look that stays where it was left (a hit, an explosion): it drifts down with the scenery
    /// until the bottom Shredder takes it.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.AddComponent<ParallaxMover>().speed = 3;
        Hitbox(go, sceneryLayer, Vector3.zero, new Vector3(0.1f, 0.1f, 0.1f), true);
        return go;
    }

    static GameObject Rock(string name, float radius, float speed)
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.tag = "Asteroid";
        Label(go, "Enemy", name);
        go.AddComponent<Asteroid>().speed = speed;
        Sphere(go, enemyLayer, radius, true);
        return go;
    }

    static void Shredder(string name, Vector3 position, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<Shredder>();
        Hitbox(go, shredderLayer, Vector3.zero, size, true);
    }

    static Button Button(GameObject parent, string name, UnityAction onClick)
    {
        GameObject go = Child(parent, name, Vector3.zero, 0);
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        Child(go, name, Vector3.zero, 0).AddComponent<Text>().text = name;
        return button;
    }
}
