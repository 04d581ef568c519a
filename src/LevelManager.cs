/*
 * Runs one level in one of two modes, chosen by storyMode. In endless mode, Start splits the waves
 * array into one pool per player level. Update counts spawnTimer up to the current wave's delay,
 * and SpawnNextWave then does one of three things: it draws a random wave for the player's level
 * and scales it with DDA, it plays a level transition that offers items through GetNewItem, or it
 * spawns a boss. In story mode the waves play in array order, and Update moves storyIndex on once
 * the current wave's own condition is met. The flags canSpawn, boss, animPlayed and itemsOnScreen
 * drive both paths, and the public methods CanSpawnAgain, SetBoss and CleanItems flip them to move
 * the cycle from one stage to the next. Pausing, scene changes, saved progress and achievements
 * are handled here as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facepunch.Steamworks;

/// <summary>
/// The component needs an Animator on the same object. Start looks up AudioManagement, UIManager
/// and PlayerController in the scene, so those must exist before the first frame. bossJauge and
/// jaugeFrame must be assigned because Start deactivates both.
/// </summary>
public class LevelManager : MonoBehaviour {


    /// <summary>
    /// Selects the endless or the story branch in both Start and Update. Update reads it every
    /// frame, but the wave pools are built only in Start, for the mode set at that moment.
    /// </summary>
    public bool storyMode;
    /// <summary>
    /// Scene that SpawnNextStoryWave loads when it reaches a wave flagged endWave.
    /// </summary>
    public string nextLevelName;

    /// <summary>
    /// Candidates for the four itemPool slots in GetNewItem. Start appends the unlocked entries of
    /// unlockableItems, and ExhaustItem removes entries, which shifts the later indices. For that
    /// reason GetNewItem looks up the equipped weapon's position again on every call.
    /// </summary>
    public List<Item> itemPool;
    public List<Item> unlockableItems;
    /// <summary>
    /// Each offer takes one entry from this list and places it at passItemLocation, and it is never
    /// compared with the other slots.
    /// </summary>
    public List<Item> passItemPool;
    /// <summary>
    /// item1Location and item2Location get an item on every GetNewItem call. item3Location and
    /// item4Location get one only when passive slots 0 and 1 are unlocked in PlayerPrefsManager.
    /// </summary>
    public Transform item1Location;
    public Transform item2Location;
    public Transform item3Location;
    public Transform item4Location;
    public Transform passItemLocation;
    /// <summary>
    /// Becomes true as soon as items are spawned and returns to false 0.2 seconds after CleanItems.
    /// A story item wave completes only once it is false again.
    /// </summary>
    bool itemsOnScreen;

    /// <summary>
    /// In endless mode, Start reads fixed index ranges from this array up to index 134, so it needs
    /// at least 135 entries. In story mode each entry is played once, in order.
    /// </summary>
    public EnemyWave[] waves;
    /// <summary>
    /// Every endless and story wave is instantiated at this position. Background objects appear 15
    /// units above it.
    /// </summary>
    public Vector3 spawnPosition;    

    /// <summary>
    /// spawnRate and enemies are read only by SpawnRandomEnemies, which uses enemies[0] to
    /// enemies[2], so the array needs at least three entries.
    /// </summary>
    public float spawnRate;
    public Enemy[] enemies;

    /// <summary>
    /// Seconds between asteroid bursts, measured by asteroidTimer inside SpawnAsteroids.
    /// </summary>
    public float asteroidSpawnRate;
    public GameObject[] asteroids;

    /// <summary>
    /// Adds up frame time for SpawnRandomEnemies and is reset to 0 after each spawn.
    /// </summary>
    float innerTimer;
    float asteroidTimer;
    bool gameOver;

    /// <summary>
    /// spawnTimer counts up in Update until it reaches nextWaveTimer, which each spawned wave sets
    /// to its own delay. Both start at 0, so the very first Update already finds the timer run out.
    /// </summary>
    float nextWaveTimer;
    float spawnTimer;

    PlayerController player;

    /// <summary>
    /// One pool per player level, filled in Start from consecutive slices of waves. Level 10 and
    /// every level above it draw from level10Waves.
    /// </summary>
    List<EnemyWave> level0Waves;
    List<EnemyWave> level1Waves;
    List<EnemyWave> level2Waves;
    List<EnemyWave> level3Waves;
    List<EnemyWave> level4Waves;
    List<EnemyWave> level5Waves;
    List<EnemyWave> level6Waves;
    List<EnemyWave> level7Waves;
    List<EnemyWave> level8Waves;
    List<EnemyWave> level9Waves;
    List<EnemyWave> level10Waves;
    List<EnemyWave> level11Waves;

    /// <summary>
    /// A copy of waves in inspector order, used in story mode and indexed by storyIndex.
    /// </summary>
    List<EnemyWave> storyWaves;

    /// <summary>
    /// When true, the next Update spawns the wave at storyIndex whatever the timer says.
    /// SpawnNextStoryWave clears it, and the per-wave checks in Update set it again once the
    /// current wave is done.
    /// </summary>
    bool storySpawn;
    /// <summary>
    /// Set when the player dismisses a text wave with Submit, and cleared by the next
    /// SpawnNextStoryWave. GetTextFinished therefore reports true only until the following wave
    /// spawns.
    /// </summary>
    bool textFinished;
    int storyIndex;

    /// <summary>
    /// The instance of the most recently spawned wave, not its prefab. The story branch of Update
    /// reads its flags every frame. Because storySpawn starts true, a wave is spawned before any
    /// flag is read.
    /// </summary>
    EnemyWave newWave;

    Animator anim;
    /// <summary>
    /// Number of level transitions played so far. Update compares it with the player's level to
    /// decide when to stop normal waves. Start resets it to 0, which overwrites any inspector
    /// value.
    /// </summary>
    public int nextLevel;
    
    public GameObject levelZeroAnimation;

    /// <summary>
    /// Gate for normal waves and asteroids. It starts false and becomes true only through
    /// CanSpawnAgain or SetBoss(false). Until then, SpawnNextWave takes its transition branch, so
    /// an endless run opens with the level-zero animation.
    /// </summary>
    bool canSpawn;

    AudioManagement am;
    /// <summary>
    /// Makes the transition branch of SpawnNextWave run once per transition, even though that
    /// method is called every frame after the timer runs out. CanSpawnAgain rearms it.
    /// </summary>
    bool animPlayed;

    /// <summary>
    /// Mirrors whether Pause has set Time.timeScale to 0.
    /// </summary>
    bool pause;
    public GameObject[] backgroundObjects;
    public float backgroundObjectsRate;
    float bgTimer;

    /// <summary>
    /// True from SetBoss(true) until SetBoss(false). While it is set, asteroid bursts, normal waves
    /// and the transition branch are all blocked.
    /// </summary>
    bool boss;
    /// <summary>
    /// Bosses to draw from. In endless mode Start appends each unlocked entry of
    /// unlockablesBossWave, so the draw covers both lists.
    /// </summary>
    public List<GameObject> bossWave;
    public List<GameObject> unlockablesBossWave;
    public GameObject jaugeFrame;
    public GameObject bossJauge;
    Boss currentBoss;

    /// <summary>
    /// Seconds since the last reset. Update adds frame time in both modes, and both the level
    /// transition and CleanItems set it back to 0.
    /// </summary>
    public float timeToNextWave;
    /// <summary>
    /// True while BossAppear is waiting, so Update does not start a second copy of that coroutine
    /// during its 13-second delay.
    /// </summary>
    bool checkBoss;

    UIManager ui;

    public GameObject credits;
    public Transform[] creditsSpawn;

    public bool stop;
    Boss storyBoss;

    /// <summary>
    /// tuto only changes which scene story mode loads on game over. testScene makes Restart reload
    /// the current scene instead of the story start scene.
    /// </summary>
    public bool tuto;
    public bool testScene;

    /// <summary>
    /// Saved to PlayerPrefsManager as the current story level when a story level starts.
    /// </summary>
    public int storyLevel;

    // Use this for initialization
    void Start() {
        textFinished = false;
        animPlayed = false;
        am = FindObjectOfType<AudioManagement>();
        canSpawn = false;
        nextLevel = 0;
        anim = GetComponent<Animator>();

        ui = FindObjectOfType<UIManager>();


        // The slices are hard-coded. Levels 0 to 4 get ten waves each from 0-9, 10-19, 20-29,
        // 30-39 and 40-49. The remaining levels get 50-60 (11 waves), 61-73 (13), 74-88 (15),
        // 89-97 (9), 98-106 (9) and 107-134 (28). Each SpawnLevel...Wave method indexes its pool
        // with fixed positions, so changing a slice means changing the matching method as well.
        if (!storyMode)
        {
            level0Waves = new List<EnemyWave>();
            for (int i = 0; i < 10; i++)
            {
                level0Waves.Add(waves[i]);
            }
            level1Waves = new List<EnemyWave>();
            for (int i = 10; i < 20; i++)
            {
                level1Waves.Add(waves[i]);
            }
            level2Waves = new List<EnemyWave>();
            for (int i = 20; i < 30; i++)
            {
                level2Waves.Add(waves[i]);
            }
            level3Waves = new List<EnemyWave>();
            for (int i = 30; i < 40; i++)
            {
                level3Waves.Add(waves[i]);
            }
            level4Waves = new List<EnemyWave>();
            for (int i = 40; i < 50; i++)
            {
                level4Waves.Add(waves[i]);
            }
            level5Waves = new List<EnemyWave>();
            for (int i = 50; i < 61; i++)
            {
                level5Waves.Add(waves[i]);
            }
            level6Waves = new List<EnemyWave>();
            for (int i = 61; i < 74; i++)
            {
                level6Waves.Add(waves[i]);
            }
            level7Waves = new List<EnemyWave>();
            for (int i = 74; i < 89; i++)
            {
                level7Waves.Add(waves[i]);
            }
            level8Waves = new List<EnemyWave>();
            for (int i = 89; i < 98; i++)
            {
                level8Waves.Add(waves[i]);
            }
            level9Waves = new List<EnemyWave>();
            for (int i = 98; i < 107; i++)
            {
                level9Waves.Add(waves[i]);
            }
            level10Waves = new List<EnemyWave>();
            for (int i = 107; i < 135; i++)
            {
                level10Waves.Add(waves[i]);
            }
            // Unlocked items join itemPool only in endless mode, and only after the pools are
            // built.
            AddUnlokcedItems();

        }
        else
        {
            // Setting storySpawn to true below makes the first Update spawn index 0 at once,
            // without waiting on a timer.
            storyWaves = new List<EnemyWave>();
            for (int i = 0; i < waves.Length; i++)
            {
                storyWaves.Add(waves[i]);
            }
            storySpawn = true;
            storyIndex = 0;
            
            // update the current story level
            PlayerPrefsManager.SetCurrentStoryLevel(storyLevel);
        }



        innerTimer = 0;
        asteroidTimer = 0;

        player = FindObjectOfType<PlayerController>();

        spawnTimer = 0;
        bgTimer = 0;

        boss = false;
        // The gauge and its frame stay hidden until SetBoss(true) shows them. Update tracks the
        // boss only while bossJauge is active in the hierarchy.
        bossJauge.SetActive(false);
        jaugeFrame.SetActive(false);
        timeToNextWave = 0;
        itemsOnScreen = false;
        checkBoss = false;
        if (!storyMode)
        {
            // Unlocks are matched by position: entry i of unlockablesBossWave is added when
            // PlayerPrefsManager reports 1 or more for boss i. Story mode keeps bossWave exactly
            // as assigned.
            for (int i = 0; i < unlockablesBossWave.Count; i++)
            {
                if (PlayerPrefsManager.IsBossUnlocked(i) >= 1)
                {
                    bossWave.Add(unlockablesBossWave[i]);
                }
            }
        }
    }

    /// <summary>
    /// Appends each unlockable item whose id PlayerPrefsManager reports as unlocked. There is no
    /// duplicate check, so a second call adds the same items again.
    /// </summary>
    public void AddUnlokcedItems()
    {
        foreach (Item i in unlockableItems)
        {
            if (PlayerPrefsManager.IsItemUnlocked(i.id))
            {
                itemPool.Add(i);
            }
        }
    }

    /// <summary>
    /// Scales every enemy of a freshly spawned wave to the player's challenge modifier. The tier
    /// test uses realScore, which is 100 plus the truncated modifier, so a modifier of 50 gives
    /// 150. With thresholds 120, 140 and 160, the first two tiers pass, their flags are set, and
    /// the second effect is left as the only visible one. Tier flags are cleared, all together,
    /// only when realScore is below level1ScoreNeeded. Finally the wave's delay is reset to its
    /// base value, which the caller reads straight afterwards.
    /// </summary>
    public void DDA(EnemyWave w) {
        // The modifier is a fraction: a challenge modifier of 50 gives 0.5, and one of 0 gives 0,
        // which leaves life at its tier's value and score at its base value.
        float modifier = player.GetCurrentChallengeModifier() / 100f;
        int realScore = (100+(int)player.GetCurrentChallengeModifier());
        foreach (GameObject i in w.enemies) {
            // Every entry of w.enemies must carry a WaveInstantiator. The Enemy it refers to is
            // the object whose tier, life and score are changed here.
            Enemy enemy = i.GetComponent<WaveInstantiator>().e;
            // The three tier tests run in rising order, and each passing test overwrites the
            // effects of the one before. The highest tier reached therefore decides which of the
            // three levelUpEffects stays active, and that array needs at least three entries.
            if (realScore >= enemy.level1ScoreNeeded) {
                enemy.SetLevelOne(true);
                enemy.levelUpEffects[0].SetActive(true);
                enemy.levelUpEffects[1].SetActive(false);
                enemy.levelUpEffects[2].SetActive(false);
            }
            if (realScore >= enemy.level2ScoreNeeded) {
                enemy.SetLevelTwo(true);
                enemy.levelUpEffects[0].SetActive(false);
                enemy.levelUpEffects[1].SetActive(true);
                enemy.levelUpEffects[2].SetActive(false);
            }
            if (realScore >= enemy.level3ScoreNeeded) {
                enemy.SetLevelThree(true);
                enemy.levelUpEffects[0].SetActive(false);
                enemy.levelUpEffects[1].SetActive(false);
                enemy.levelUpEffects[2].SetActive(true);
            }
            if (realScore < enemy.level1ScoreNeeded) {
                enemy.SetLevelOne(false);
                enemy.SetLevelTwo(false);
                enemy.SetLevelThree(false);
                enemy.levelUpEffects[0].SetActive(false);
                enemy.levelUpEffects[1].SetActive(false);
                enemy.levelUpEffects[2].SetActive(false);
            }
            if (enemy) {
                // Life is first reset to the value of the highest tier flag set. A second DDA call
                // on the same enemy therefore does not stack a new bonus on top of an earlier one.
                if (enemy.GetLevelThree()) {
                    enemy.SetLife(enemy.level3Life);
                }
                else if (enemy.GetLevelTwo()) {
                    enemy.SetLife(enemy.level2Life);
                }
                else if (enemy.GetLevelOne()) {
                    enemy.SetLife(enemy.level1Life);
                }
                else {
                    enemy.SetLife(enemy.baseLife);
                }
                // The tier's life is raised: with a life of 100 and a modifier of 0.5 this gives
                // 100 + (int)(50 / 1.8) = 127. The cast truncates, so small bonuses round down to 0.
                enemy.SetLife(enemy.GetLife() + (int)((enemy.GetLife() * modifier) / 1.8));
                // Score is always scaled from baseScore, never from the current score. A baseScore
                // of 200 with a modifier of 0.5 gives 200 + 100 = 300, and running DDA again gives
                // 300 again.
                enemy.SetScore(enemy.baseScore + (int)(enemy.baseScore * modifier));
            }
        }
        // The caller sets nextWaveTimer from GetTimeBeforeWave right after this, so the wave's
        // base delay is what counts. The modifier does not shorten it.
        w.SetTimeBeforeWave(w.baseTimeBeforeNextWave);
    }

    /// <summary>
    /// Fires an Animator trigger by name. SpawnNextWave passes "Level0" for the first transition
    /// and "Level1" for every later one, so the controller needs triggers with both names.
    /// </summary>
    public void PlayLevelAnimation(string level)
    {
        anim.SetTrigger(level);
    }

    /// <summary>
    /// The same value DDA compares against its tier thresholds. Because the cast truncates, a
    /// modifier of 25.7 gives 100 + 25 = 125.
    /// </summary>
    public int GetDifficicultyScore()
    {
        return 100 + (int)player.GetCurrentChallengeModifier();
    }

    // Update is called once per frame
    void Update() {
        // Setting stop freezes everything Update does, including the pause key and the game over
        // check.
        if (!stop)
        {

            // In the endless branch the steps run in this order: boss tracking, the level-up
            // check, pause input, game over, asteroids, the wave timer and background objects.
            if (!storyMode)
            {
                timeToNextWave += Time.deltaTime;
            

            // UPDATE BOSS LIFE JAUGE
                if (bossJauge.activeInHierarchy)
                {
                    // While no boss is cached, the scene is searched every frame. If none is found
                    // and no BossAppear is waiting, one is started, and it spawns a boss 13
                    // seconds later if there is still none. Once a boss is found, the gauge's x
                    // scale follows the ratio of current life to max life.
                    if (currentBoss == null)
                    {
                        currentBoss = FindObjectOfType<Boss>();
                        if (!checkBoss && currentBoss == null)
                        {
                            StartCoroutine(BossAppear());
                        }
                    }
                    else
                    {
                        bossJauge.transform.localScale = new Vector3(currentBoss.GetLife() / currentBoss.maxLife, 0.25f, 1);
                    }
                }


            // CHECK TO SPAWN BOSS
                if ((player.GetPlayerLevel() >= nextLevel) && !player.GetLastChance() && !boss)
                {
                    // Once the player's level reaches nextLevel, normal waves are shut off, unless
                    // the player is in a last chance or a boss fight is on. The next time the
                    // timer runs out, SpawnNextWave takes its transition branch, which raises
                    // nextLevel by 1 so this test stops firing. For example, with nextLevel 2,
                    // reaching level 2 leads to an item offer and nextLevel becomes 3.
                    canSpawn = false;
                }


                // The pause key can still be read while timeScale is 0 because Update keeps
                // running when time is stopped. Only the frame-time counters stand still.
                if (Input.GetButtonDown("Pause"))
                {
                    if (pause)
                    {
                        Unpause();
                    }
                    else
                    {
                        Pause();
                    }
                }                

                // Endless game over always loads the GameOver scene, whereas story mode below
                // chooses between three scenes.
                if (gameOver)
                {
                    SceneManager.LoadScene("GameOver");
                }

                // Asteroids depend on canSpawn, so they stop during level transitions and item
                // offers as well as during boss fights.
                if (canSpawn)
                {
                    SpawnAsteroids();
                }

                // SpawnNextWave resets spawnTimer only in its normal-wave branch. While canSpawn
                // is false it is therefore called every frame once the timer has run out, and
                // animPlayed stops the transition from repeating.
                if (spawnTimer >= nextWaveTimer)
                {
                    SpawnNextWave();
                }
                else
                {
                    spawnTimer += Time.deltaTime;
                }
                if (bgTimer > backgroundObjectsRate)
                {
                    // The int overload of Random.Range excludes its upper bound, so only indices 0
                    // to 4 are drawn. backgroundObjects needs at least five entries, and any
                    // entries beyond the fifth are never used.
                    Instantiate(backgroundObjects[Random.Range(0, 5)], spawnPosition + Vector3.up * 15f, Quaternion.identity);
                    bgTimer = 0;
                }
                else
                {
                    bgTimer += Time.deltaTime;
                }
            }
            else
            {
                // In the story branch the spawn step runs first, and the new wave's flags are then
                // checked in the same frame to decide whether storySpawn is set for the next one.
                timeToNextWave += Time.deltaTime;
                if (spawnTimer >= nextWaveTimer || storySpawn)
                {
                    // The combo lock is lifted before every story wave. Text and item waves lock
                    // it again inside SpawnNextStoryWave.
                    player.SetComboLocked(false);
                    SpawnNextStoryWave(storyIndex);
                }
                else
                {
                    spawnTimer += Time.deltaTime;
                }

                // Boss tracking works as in the endless branch, but here it runs after the spawn
                // step, so a boss wave's gauge is already active when this check runs.
                if (bossJauge.activeInHierarchy)
                {
                    if (currentBoss == null)
                    {
                        currentBoss = FindObjectOfType<Boss>();
                        if (!checkBoss && currentBoss == null)
                        {
                            StartCoroutine(BossAppear());
                        }
                    }
                    else
                    {
                        bossJauge.transform.localScale = new Vector3(currentBoss.GetLife() / currentBoss.maxLife, 0.25f, 1);
                    }
                }

                // verifie l'arrivee de la prochaine vague
                if (newWave.textWave && Input.GetButtonDown("Submit"))
                {
                    // Submit ends a text wave early. Like every story wave, it also ends once
                    // spawnTimer reaches its delay, through the spawn check above.
                    storySpawn = true;
                    textFinished = true;
                }
                else if (!newWave.textWave && spawnTimer >= nextWaveTimer)
                {
                    // Destroy, item and boss waves with a short delay also end here on the timer,
                    // even if their own condition has not been met yet.
                    storySpawn = true;
                }
                // A destroy wave kills the player when it spawns, and it ends once the player
                // reports being repaired.
                if (newWave.destroyWave && player.IsRepaired())
                {
                    storySpawn = true;
                }
                // An item wave ends once itemsOnScreen is false again, which needs CleanItems plus
                // its 0.2-second delay. The combo is unlocked as the wave ends.
                if (newWave.itemWave && !itemsOnScreen)
                {
                    UnlockCombo();
                    storySpawn = true;
                }
                // SetBoss(true) runs inside the spawn step of the same frame, so this check cannot
                // end a boss wave on the frame it appears. It ends once SetBoss(false) clears the
                // flag.
                if (newWave.bossWave && !boss)
                {
                    storySpawn = true;
                }

                if (Input.GetButtonDown("Pause"))
                {
                    if (pause)
                    {
                        Unpause();
                    }
                    else
                    {
                        Pause();
                    }
                }


                // fin de la partie
                if (gameOver)
                {
                    // special case for the tutorial
                    if (tuto)
                    {
                        SceneManager.LoadScene("TutoLose");
                    }
                    else
                    {
                        // Outside the tutorial, any saved continues lead to the Continue scene and
                        // none lead to StoryLose. The count is only read here and is not spent.
                        if (PlayerPrefsManager.GetCurrentContinues() > 0)
                        {
                            SceneManager.LoadScene("Continue");
                        }
                        else
                        {
                            SceneManager.LoadScene("StoryLose");
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Waits 13 seconds of scaled time, so pausing stretches the delay. It then spawns a random
    /// boss at the origin, but only if Update has still not found one and the boss flag is still
    /// set. Life is baseLife × (modifier / 160) × (GetBossEncountered / 2.2 + 1). For example,
    /// baseLife 1000 with modifier 160 and GetBossEncountered 2 gives 1000 × 1 × about 1.91,
    /// roughly 1909. Score is baseScore × (modifier / 100) × (GetBossEncountered + 1). checkBoss is
    /// cleared at the end in either case, so Update may start another wait.
    /// </summary>
    public IEnumerator BossAppear()
    {
        checkBoss = true;
        yield return new WaitForSeconds(13.0f);

        Debug.Log("Boss coming");
        // With an empty bossWave, Random.Range(0, 0) returns 0 and the list lookup throws.
        int r = Random.Range(0, bossWave.Count);
        if (currentBoss == null && boss)
        {
            GameObject go = Instantiate(bossWave[r], Vector3.zero, Quaternion.identity);
            Boss b = go.GetComponent<Boss>();
            b.maxLife = b.baseLife * (player.GetCurrentChallengeModifier() / 160) * ((player.GetBossEncountered() / 2.2f) + 1);
            b.SetLife(b.baseLife * (player.GetCurrentChallengeModifier() / 160) * ((player.GetBossEncountered() / 2.2f) + 1));
            b.SetScore((int)((b.baseScore * (player.GetCurrentChallengeModifier() / 100)) * (player.GetBossEncountered() + 1)));
            canSpawn = false;
        }
        checkBoss = false;
    }

    public void SetGameOver(bool t)
    {
        gameOver = t;
    }

    public bool GetGameOver()
    {
        return gameOver;
    }

    public bool IsItemOnScreen()
    {
        return itemsOnScreen;
    }

    /// <summary>
    /// Update calls this every frame while canSpawn is true. Once asteroidTimer passes the rate, it
    /// drops one to three asteroids, since the int upper bound 4 is excluded. Each one lands at a
    /// random x between -4.5 and 4.5, at y 6, with a random whole-degree spin, and then the timer
    /// resets. The boss test only blocks the burst itself, so the timer keeps counting during a
    /// fight.
    /// </summary>
    public void SpawnAsteroids()
    {
        if (asteroidTimer > asteroidSpawnRate && !boss)
        {
            int r = Random.Range(1, 4);
            for (int i = 0; i < r; i++)
            {
                Vector3 spawnPos = new Vector3(Random.Range(-4.5f, 4.5f), 6f, 0);
                Instantiate(asteroids[Random.Range(0, asteroids.Length)], spawnPos, Quaternion.Euler(0, 0, Random.Range(0, 360)));
            }
            asteroidTimer = 0;
        }
        else
        {
            asteroidTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// The timer advances only on calls to this method, so it has to be called every frame. r runs
    /// from 1 to 100: 1-49 picks enemies[0] (49%), 50-84 picks enemies[1] (35%) and 85-100 picks
    /// enemies[2] (16%). Each enemy appears in the same band as asteroids, turned 180 degrees about
    /// z.
    /// </summary>
    public void SpawnRandomEnemies()
    {
        if (innerTimer >= spawnRate)
        {
            Vector3 spawnPos = new Vector3(Random.Range(-4.5f, 4.5f), 6f, 0);
            Enemy enemy;
            int r = Random.Range(1,101);
            if(r < 50)
            {
                enemy = enemies[0];
            }
            else if(r < 85)
            {
                enemy = enemies[1];
            }
            else
            {
                enemy = enemies[2];
            }
            Instantiate(enemy, spawnPos, Quaternion.Euler(0, 0, 180));
            innerTimer = 0;
        }
        else
        {
            innerTimer += Time.deltaTime;
        }

    }

    /// <summary>
    /// Three outcomes, tested in order. With canSpawn and no boss, it spawns a normal wave from the
    /// pool for the player's level. Without canSpawn, it plays one level transition, provided none
    /// has played yet, there is no last chance and no boss. With both canSpawn and a boss, it
    /// spawns the boss. Only the first outcome resets spawnTimer.
    /// </summary>
    public void SpawnNextWave() {
        if (canSpawn && !boss) {
            if (player.GetPlayerLevel() == 0) {
                SpawnLevelZeroWave();
            }
            else if (player.GetPlayerLevel() == 1) {
                SpawnLevelOneWave();
            }
            else if (player.GetPlayerLevel() == 2) {
                SpawnLevelTwoWave();
            }
            else if (player.GetPlayerLevel() == 3) {
                SpawnLevelThreeWave();
            }
            else if (player.GetPlayerLevel() == 4) {
                SpawnLevelFourWave();
            }
            else if (player.GetPlayerLevel() == 5) {
                SpawnLevelFiveWave();
            }
            else if (player.GetPlayerLevel() == 6) {
                SpawnLevelSixWave();
            }
            else if (player.GetPlayerLevel() == 7) {
                SpawnLevelSevenWave();
            }
            else if (player.GetPlayerLevel() == 8) {
                SpawnLevelEightWave();
            }
            else if (player.GetPlayerLevel() == 9) {
                SpawnLevelNineWave();
            }
            else if (player.GetPlayerLevel() >= 10) {
                SpawnLevelTenWave();
            }
            Debug.Log("Vague instanciée : " + newWave);
            spawnTimer = 0;
        }
        else if (!animPlayed && !player.GetLastChance() && !boss) {
            animPlayed = true;
            // Level 0 only plays its animation. Every later level also offers items and resets
            // timeToNextWave. In both cases nextLevel rises by 1, so waves stop again only when
            // the player reaches that next level.
            if (player.GetPlayerLevel() == 0) {
                PlayLevelAnimation("Level0");
                nextLevel += 1;

            }
            else {
                PlayLevelAnimation("Level1");
                GetNewItem();
                nextLevel += 1;
                timeToNextWave = 0;
            }
        }
        // Boss case
        else if (canSpawn && boss) {
            Debug.Log("Boss coming");
            int r = Random.Range(0, bossWave.Count);

            // This path spawns the boss at (0, 9, 0) and uses a different life formula from
            // BossAppear: baseLife × (modifier / 150) × (GetBossEncountered + 1). For example,
            // baseLife 1000 with modifier 150 and GetBossEncountered 1 gives 2000. Clearing
            // canSpawn stops further waves or bosses from here until SetBoss(false) or
            // CanSpawnAgain.
            GameObject go = Instantiate(bossWave[r], Vector3.zero + Vector3.up * 9, Quaternion.identity);
            Boss b = go.GetComponent<Boss>();
            b.maxLife = b.baseLife * (player.GetCurrentChallengeModifier() / 150) * (player.GetBossEncountered() + 1);
            b.SetLife(b.baseLife * (player.GetCurrentChallengeModifier() / 150 ) * (player.GetBossEncountered() + 1));
            b.SetScore((int)((b.baseScore * (player.GetCurrentChallengeModifier() / 100)) * (player.GetBossEncountered() + 1)));
            canSpawn = false;
        }
    }

    /// <summary>
    /// The argument indexes storyWaves while the bounds check tests storyIndex, so callers must
    /// pass storyIndex, as Update does. The lock flags toggle rather than set, so a later wave with
    /// the same flag flips the lock back. Wave kinds are tested in this order: text, destroy, item,
    /// end, boss. Any other wave hides the NPC frame and clears its text. Past the last wave it
    /// only logs, but storyIndex still rises.
    /// </summary>
    public void SpawnNextStoryWave(int i)
    {
        spawnTimer = 0;
        textFinished = false;
        if (storyIndex < storyWaves.Count)
        {
            Debug.Log(storyIndex);
            GameObject go = Instantiate(storyWaves[i].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
            // Story waves are not passed through DDA, so their delay is the wave's base value as
            // authored.
            nextWaveTimer = newWave.baseTimeBeforeNextWave;

            if (newWave.lockShoot)
            {
                player.ToggleStoryShootLocked();
            }
            if (newWave.lockOvercharge)
            {
                player.ToggleStoryOverchargeLocked();
            }
            if (newWave.chargeMax)
            {
                player.ChargeOvercharge();
            }

            if (newWave.textWave)
            {
                LockCombo();
                StartCoroutine(ui.AnimateText(newWave.sentence));
            }
            else if (newWave.destroyWave)
            {
                player.Kill();
            }
            else if (newWave.itemWave)
            {
                LockCombo();
                itemsOnScreen = true;
                // An item wave needs at least two storyItems. Only the first two are spawned, at
                // the first two item slots.
                Instantiate(newWave.storyItems[0], item1Location.position, Quaternion.identity);
                Instantiate(newWave.storyItems[1], item2Location.position, Quaternion.identity);
            }
            else if (newWave.endWave)
            {
                // The player is repaired through the static PlayerController.player reference
                // before the next story scene is loaded.
                PlayerController.player.RepairShip();
                SceneManager.LoadScene(nextLevelName);
            }
            else if (newWave.bossWave)
            {
                SetBoss(true);

            }
            else
            {
                ui.pnjFrame.SetActive(false);
                ui.pnjtext.text = string.Empty;
            }
            Debug.Log("Vague instanciée !");
        }
        else
        {
            Debug.Log("Out of range !");
        }
        // Clearing storySpawn makes the next wave wait for the current wave's condition or for its
        // timer.
        storyIndex += 1;
        storySpawn = false;
    }

    public bool GetTextFinished()
    {
        return textFinished;
    }


    /// <summary>
    /// Draws five indices: four into itemPool (slots 1 and 2 plus two passive slots) and one into
    /// passItemPool. Any itemPool index that points at the equipped weapon's item is redrawn. Then,
    /// while any two of the four itemPool indices match, or slots 1 and 2 are both weapons, slots
    /// 2, 4 and 5 are redrawn and the weapon exclusion repeats. The loops end only when a valid
    /// draw is possible, so itemPool must hold at least four entries besides the equipped weapon's,
    /// and not only weapons.
    /// </summary>
    public void GetNewItem() {
        Debug.Log(player.GetPlayerLevel());
        itemsOnScreen = true;
        int item1Ind = Random.Range(0, itemPool.Count);
        int item2Ind = Random.Range(0, itemPool.Count);
        int item3Ind = Random.Range(0, passItemPool.Count);
        int item4Ind = Random.Range(0, itemPool.Count);
        int item5Ind = Random.Range(0, itemPool.Count);
        // The equipped weapon is read from the player's flags in this order: rocket launcher, then
        // laser, otherwise the bullet gun. Its item is found by its component type.
        if (player.IsRocketLauncherEquipped()) {
            int equippedWeaponIndex = -1;
            // If several items match the weapon type, the last one found wins. If none match,
            // equippedWeaponIndex stays -1 and no index is ever rerolled.
            foreach (Item i in itemPool) {
                if (i.GetComponent<RocketLauncher>() != null) {
                    equippedWeaponIndex = itemPool.IndexOf(i);
                }
            }
            // Each pass redraws only the first matching slot, in the order 1, 2, 4, 5, and the
            // loop repeats until no slot matches. A redraw can land on the weapon again, which
            // only costs another pass.
            while (item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) {
                if (item1Ind == equippedWeaponIndex) {
                    item1Ind = Random.Range(0, itemPool.Count);
                }
                else if (item2Ind == equippedWeaponIndex) {
                    item2Ind = Random.Range(0, itemPool.Count);
                }
                else if (item4Ind == equippedWeaponIndex) {
                    item4Ind = Random.Range(0, itemPool.Count);
                }
                else if (item5Ind == equippedWeaponIndex) {
                    item5Ind = Random.Range(0, itemPool.Count);
                }

            }
        }
        else if (player.IsLaserEquipped()) {
            int equippedWeaponIndex = -1;
            foreach (Item i in itemPool) {
                if (i.GetComponent<LaserWeapon>() != null) {
                    equippedWeaponIndex = itemPool.IndexOf(i);
                }
            }
            while (item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) {
                if (item1Ind == equippedWeaponIndex) {
                    item1Ind = Random.Range(0, itemPool.Count);
                }
                else if (item2Ind == equippedWeaponIndex) {
                    item2Ind = Random.Range(0, itemPool.Count);
                }
                else if (item4Ind == equippedWeaponIndex) {
                    item4Ind = Random.Range(0, itemPool.Count);
                }
                else if (item5Ind == equippedWeaponIndex) {
                    item5Ind = Random.Range(0, itemPool.Count);
                }

            }
        }
        else if (!player.IsRocketLauncherEquipped() && !player.IsLaserEquipped()) {
            int equippedWeaponIndex = -1;
            foreach (Item i in itemPool) {
                if (i.GetComponent<BulletGun>() != null) {
                    equippedWeaponIndex = itemPool.IndexOf(i);
                }
            }
            while ((item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) && !player.IsRocketLauncherEquipped()) {
                if (item1Ind == equippedWeaponIndex) {
                    item1Ind = Random.Range(0, itemPool.Count);
                }
                else if (item2Ind == equippedWeaponIndex) {
                    item2Ind = Random.Range(0, itemPool.Count);
                }
                else if (item4Ind == equippedWeaponIndex) {
                    item4Ind = Random.Range(0, itemPool.Count);
                }
                else if (item5Ind == equippedWeaponIndex) {
                    item5Ind = Random.Range(0, itemPool.Count);
                }

            }
        }

        // Slots 4 and 5 take part in the distinctness test even when their passive slots are
        // locked and they will not be shown. Slot 1 keeps its value in this loop, so if slot 1 is
        // a weapon, slot 2 is redrawn until it is not.
        while (item2Ind == item1Ind || item2Ind == item4Ind || item2Ind == item5Ind || item1Ind == item4Ind || item1Ind == item5Ind || item4Ind == item5Ind ||  (itemPool[item1Ind].weapon && itemPool[item2Ind].weapon)) {
            item2Ind = Random.Range(0, itemPool.Count);
            item4Ind = Random.Range(0, itemPool.Count);
            item5Ind = Random.Range(0, itemPool.Count);
            if (player.IsRocketLauncherEquipped()) {
                int equippedWeaponIndex = -1;
                foreach (Item i in itemPool) {
                    if (i.GetComponent<RocketLauncher>() != null) {
                        equippedWeaponIndex = itemPool.IndexOf(i);
                        Debug.Log("Rocket is at : " + equippedWeaponIndex);
                    }
                }
                while (item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) {
                    if (item1Ind == equippedWeaponIndex) {
                        item1Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item2Ind == equippedWeaponIndex) {
                        item2Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item4Ind == equippedWeaponIndex) {
                        item4Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item5Ind == equippedWeaponIndex) {
                        item5Ind = Random.Range(0, itemPool.Count);
                    }

                }
            }
            else if (player.IsLaserEquipped()) {
                int equippedWeaponIndex = -1;
                foreach (Item i in itemPool) {
                    if (i.GetComponent<LaserWeapon>() != null) {
                        equippedWeaponIndex = itemPool.IndexOf(i);
                        Debug.Log("Laser is at : " + equippedWeaponIndex);
                    }
                }
                while (item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) {
                    if (item1Ind == equippedWeaponIndex) {
                        item1Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item2Ind == equippedWeaponIndex) {
                        item2Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item4Ind == equippedWeaponIndex) {
                        item4Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item5Ind == equippedWeaponIndex) {
                        item5Ind = Random.Range(0, itemPool.Count);
                    }

                }
            }
            else if (!player.IsRocketLauncherEquipped() && !player.IsLaserEquipped()) {
                int equippedWeaponIndex = -1;
                foreach (Item i in itemPool) {
                    if (i.GetComponent<BulletGun>() != null) {
                        equippedWeaponIndex = itemPool.IndexOf(i);
                        Debug.Log("Bullet is at : " + equippedWeaponIndex);
                    }
                }
                while ((item1Ind == equippedWeaponIndex || item2Ind == equippedWeaponIndex || item4Ind == equippedWeaponIndex || item5Ind == equippedWeaponIndex) && !player.IsRocketLauncherEquipped()) {
                    if (item1Ind == equippedWeaponIndex) {
                        item1Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item2Ind == equippedWeaponIndex) {
                        item2Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item4Ind == equippedWeaponIndex) {
                        item4Ind = Random.Range(0, itemPool.Count);
                    }
                    else if (item5Ind == equippedWeaponIndex) {
                        item5Ind = Random.Range(0, itemPool.Count);
                    }

                }
            }
        }

        // Slots 1 and 2 and the pass item are always placed. item4Ind and item5Ind are shown only
        // when PlayerPrefsManager reports passive unlocks 0 and 1.
        Instantiate(itemPool[item1Ind], item1Location.position, Quaternion.identity);
        Instantiate(itemPool[item2Ind], item2Location.position, Quaternion.identity);
        Instantiate(passItemPool[item3Ind], passItemLocation.position, Quaternion.identity);
        if (PlayerPrefsManager.IsPassiveItemUnlocked(0))
        {
            Instantiate(itemPool[item4Ind], item3Location.position, Quaternion.identity);
        }
        if(PlayerPrefsManager.IsPassiveItemUnlocked(1))
        {
            Instantiate(itemPool[item5Ind], item4Location.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Random.Range with float bounds can return 100, and that value falls into the final else. Ten
    /// bands 10 wide give each of the ten waves a 10% chance. DDA then runs on the new instance and
    /// resets its delay, and that delay becomes nextWaveTimer.
    /// </summary>
    public void SpawnLevelZeroWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 10) {
            go = Instantiate(level0Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 20) {
            go = Instantiate(level0Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30) {
            go = Instantiate(level0Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40) {
            go = Instantiate(level0Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 50) {
            go = Instantiate(level0Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 60) {
            go = Instantiate(level0Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70) {
            go = Instantiate(level0Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80) {
            go = Instantiate(level0Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90) {
            go = Instantiate(level0Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level0Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Uses the same ten equal bands as level zero, drawing from level1Waves.
    /// </summary>
    public void SpawnLevelOneWave() {

        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 10f) {
            go = Instantiate(level1Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 20f) {
            go = Instantiate(level1Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30f) {
            go = Instantiate(level1Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40f) {
            go = Instantiate(level1Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 50f) {
            go = Instantiate(level1Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 60f) {
            go = Instantiate(level1Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70f) {
            go = Instantiate(level1Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80f) {
            go = Instantiate(level1Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level1Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level1Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();

    }

    /// <summary>
    /// Uses the same ten equal bands, drawing from level2Waves.
    /// </summary>
    public void SpawnLevelTwoWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 10f) {
            go = Instantiate(level2Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 20f) {
            go = Instantiate(level2Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30f) {
            go = Instantiate(level2Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40f) {
            go = Instantiate(level2Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 50f) {
            go = Instantiate(level2Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 60f) {
            go = Instantiate(level2Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70f) {
            go = Instantiate(level2Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80f) {
            go = Instantiate(level2Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level2Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level2Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Uses the same ten equal bands, drawing from level3Waves.
    /// </summary>
    public void SpawnLevelThreeWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 10f) {
            go = Instantiate(level3Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 20f) {
            go = Instantiate(level3Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30f) {
            go = Instantiate(level3Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40f) {
            go = Instantiate(level3Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 50f) {
            go = Instantiate(level3Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 60f) {
            go = Instantiate(level3Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70f) {
            go = Instantiate(level3Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80f) {
            go = Instantiate(level3Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level3Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level3Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();


    }

    /// <summary>
    /// Uses the same ten equal bands, drawing from level4Waves.
    /// </summary>
    public void SpawnLevelFourWave() {

        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 10f) {
            go = Instantiate(level4Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 20f) {
            go = Instantiate(level4Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30f) {
            go = Instantiate(level4Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40f) {
            go = Instantiate(level4Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 50f) {
            go = Instantiate(level4Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 60f) {
            go = Instantiate(level4Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70f) {
            go = Instantiate(level4Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80f) {
            go = Instantiate(level4Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level4Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level4Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Waves 0 to 9 get bands 9 wide, 9% each up to 90. Wave 10 takes the rest, 90 to 100, for 10%.
    /// </summary>
    public void SpawnLevelFiveWave() {

        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 9f) {
            go = Instantiate(level5Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 18f) {
            go = Instantiate(level5Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 27f) {
            go = Instantiate(level5Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 36f) {
            go = Instantiate(level5Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 45f) {
            go = Instantiate(level5Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 54f) {
            go = Instantiate(level5Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 63f) {
            go = Instantiate(level5Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 72f) {
            go = Instantiate(level5Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 81f) {
            go = Instantiate(level5Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level5Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level5Waves[10].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Waves 0 to 10 get 8% each up to 88. Wave 11 gets 88 to 94 and wave 12 gets 94 to 100, 6%
    /// each.
    /// </summary>
    public void SpawnLevelSixWave() {

        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 8f) {
            go = Instantiate(level6Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 16f) {
            go = Instantiate(level6Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 24f) {
            go = Instantiate(level6Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 32f) {
            go = Instantiate(level6Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 40f) {
            go = Instantiate(level6Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 48f) {
            go = Instantiate(level6Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 56f) {
            go = Instantiate(level6Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 64f) {
            go = Instantiate(level6Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 72f) {
            go = Instantiate(level6Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 80f) {
            go = Instantiate(level6Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 88f) {
            go = Instantiate(level6Waves[10].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 94f) {
            go = Instantiate(level6Waves[11].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level6Waves[12].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();

    }

    /// <summary>
    /// Waves 0 to 11 get 7% each up to 84. Wave 12 gets 6% (84 to 90), and waves 13 and 14 get 5%
    /// each.
    /// </summary>
    public void SpawnLevelSevenWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 7f) {
            go = Instantiate(level7Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 14f) {
            go = Instantiate(level7Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 21f) {
            go = Instantiate(level7Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 28f) {
            go = Instantiate(level7Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 35f) {
            go = Instantiate(level7Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 42f) {
            go = Instantiate(level7Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 49f) {
            go = Instantiate(level7Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 56f) {
            go = Instantiate(level7Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 63f) {
            go = Instantiate(level7Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 70f) {
            go = Instantiate(level7Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 77f) {
            go = Instantiate(level7Waves[10].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 84f) {
            go = Instantiate(level7Waves[11].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 90f) {
            go = Instantiate(level7Waves[12].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 95f) {
            go = Instantiate(level7Waves[13].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level7Waves[14].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();

    }

    /// <summary>
    /// Waves 0 to 7 get 11% each up to 88, and wave 8 takes the last 12%.
    /// </summary>
    public void SpawnLevelEightWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 11f) {
            go = Instantiate(level8Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 22f) {
            go = Instantiate(level8Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 33f) {
            go = Instantiate(level8Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 44f) {
            go = Instantiate(level8Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 55f) {
            go = Instantiate(level8Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 66f) {
            go = Instantiate(level8Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 77f) {
            go = Instantiate(level8Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 88f) {
            go = Instantiate(level8Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level8Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();

    }

    /// <summary>
    /// Uses the same split as level eight, drawing from level9Waves.
    /// </summary>
    public void SpawnLevelNineWave() {

        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 11f) {
            go = Instantiate(level9Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 22f) {
            go = Instantiate(level9Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 33f) {
            go = Instantiate(level9Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 44f) {
            go = Instantiate(level9Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 55f) {
            go = Instantiate(level9Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 66f) {
            go = Instantiate(level9Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 77f) {
            go = Instantiate(level9Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 88f) {
            go = Instantiate(level9Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level9Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Waves 0 to 9 get 6% each up to 60, waves 10 to 14 get 7% each up to 95, and wave 15 gets the
    /// last 5%. Entries 16 to 27 of level10Waves are never chosen here.
    /// </summary>
    public void SpawnLevelTenWave() {
        float waveSelector = Random.Range(0f, 100f);
        GameObject go;
        if (waveSelector < 6f) {
            go = Instantiate(level10Waves[0].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 12f) {
            go = Instantiate(level10Waves[1].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 18f) {
            go = Instantiate(level10Waves[2].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 24f) {
            go = Instantiate(level10Waves[3].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 30f) {
            go = Instantiate(level10Waves[4].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();

        }
        else if (waveSelector < 36f) {
            go = Instantiate(level10Waves[5].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 42f) {
            go = Instantiate(level10Waves[6].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 48f) {
            go = Instantiate(level10Waves[7].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 54f) {
            go = Instantiate(level10Waves[8].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 60f) {
            go = Instantiate(level10Waves[9].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 67f) {
            go = Instantiate(level10Waves[10].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 74f) {
            go = Instantiate(level10Waves[11].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 81f) {
            go = Instantiate(level10Waves[12].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 88f) {
            go = Instantiate(level10Waves[13].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else if (waveSelector < 95f) {
            go = Instantiate(level10Waves[14].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        else {
            go = Instantiate(level10Waves[15].gameObject, spawnPosition, Quaternion.identity);
            newWave = go.GetComponent<EnemyWave>();
        }
        DDA(newWave);
        nextWaveTimer = newWave.GetTimeBeforeWave();
    }

    /// <summary>
    /// Writes the given text into the TextMesh on levelZeroAnimation, which must have that
    /// component.
    /// </summary>
    public void LevelZeroCountdown(string text) {
        TextMesh tx = levelZeroAnimation.GetComponent<TextMesh>();
        tx.text = text;
    }

    /// <summary>
    /// Reopens normal waves and asteroids and rearms the transition branch of SpawnNextWave, so the
    /// next transition can play once nextLevel is reached again.
    /// </summary>
    public void CanSpawnAgain() {
        canSpawn = true;
        animPlayed = false;
    }

    /// <summary>
    /// This only closes the gate and leaves animPlayed unchanged.
    /// </summary>
    public void StopSpawn() {
        canSpawn = false;
    }

    public void PlaySound(string sound) {
        am.Play(sound);
    }

    public void StopPlayer() {
        player.SetCanAct(false);
    }

    public void PlayerCanAct() {
        player.SetCanAct(true);
    }

    /// <summary>
    /// This overload sets the lock. The overload taking a float is a coroutine that keeps the combo
    /// alive instead.
    /// </summary>
    public void LockCombo()
    {
        player.SetComboLocked(true);
    }

    /// <summary>
    /// Unlocking also calls MaintainCombo once, straight after the lock is cleared.
    /// </summary>
    public void UnlockCombo()
    {
        player.SetComboLocked(false);
        player.MaintainCombo();
    }

    /// <summary>
    /// Turns the player's transform to face its start position without moving it.
    /// </summary>
    public void MoveToStart() {
        player.transform.LookAt(player.GetStartPosition());
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is set back to 1 before the scene
    /// changes.
    /// </summary>
    public void ChangeScene(string s) {
        Unpause();
        SceneManager.LoadScene(s);
    }

    public bool GetPause() {
        return pause;
    }

    /// <summary>
    /// Shakes the camera, then stops scaled time. Update still runs, which is how the pause key can
    /// resume the game.
    /// </summary>
    public void Pause() {
        CameraShaker.Shake(0.1f, 0, 1f);
        Time.timeScale = 0;
        pause = true;
    }

    public void Unpause() {
        Time.timeScale = 1;
        pause = false;
    }

    public void QuitGame() {
        // The unpause runs before Application.Quit, which has no effect in the editor.
        Unpause();
        Application.Quit();
    }

    public bool GetBoss() {
        return boss;
    }

    /// <summary>
    /// SetBoss(true) shows the gauge and sets the player's untouchable flag, which the no-damage
    /// check reads back when the fight ends. SetBoss(false) hides the gauge, reopens spawning and
    /// sets spawnTimer to 5, so the next wave comes 5 seconds sooner. If nextWaveTimer is 5 or
    /// less, that wave spawns on the next frame.
    /// </summary>
    public void SetBoss(bool t)
    {
        boss = t;
        if (!boss)
        {
            Debug.Log("Boss false");
            jaugeFrame.SetActive(false);
            bossJauge.SetActive(false);
            canSpawn = true;
            spawnTimer = 5;
            if (!storyMode)
            {
                // In endless mode the combo is kept alive for 8 seconds, and at most one
                // boss-count achievement fires per call. It is the first one, counting down from
                // 5, whose count is reached and which is still locked. For example, with 5
                // encounters and the five-boss achievement already earned, the three-boss one is
                // checked next. The kill and the record are then saved.
                StartCoroutine(LockCombo(8.0f));
                if (PlayerController.player.GetBossEncountered() >= 5 && !Client.Instance.Achievements.Find("ACHIEVEMENT_5_BOSS").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_5_BOSS", true);
                }
                else if (PlayerController.player.GetBossEncountered() >= 3 && !Client.Instance.Achievements.Find("ACHIEVEMENT_3_BOSS").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_3_BOSS", true);
                }
                else if (PlayerController.player.GetBossEncountered() >= 1 && !Client.Instance.Achievements.Find("ACHIEVEMENT_1_BOSS").State)
                {
                    Client.Instance.Achievements.Trigger("ACHIEVEMENT_1_BOSS", true);
                }
                
                PlayerPrefsManager.KillABoss();
                PlayerPrefsManager.IsBossKilledRecord(PlayerController.player.GetBossEncountered());
            }
            // This check runs in both modes, after the endless-only block.
            if (player.GetUntouchable() && !Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_NO_DAMAGE").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_NO_DAMAGE", true);
            }

        }
        else
        {
            Debug.Log("Boss called");
            jaugeFrame.SetActive(true);
            bossJauge.SetActive(true);
            player.SetUntouchable(true);
        }
    }

    /// <summary>
    /// Calls MaintainCombo once per frame until time seconds of scaled frame time have passed, so a
    /// pause halts the count.
    /// </summary>
    public IEnumerator LockCombo(float time)
    {
        float t = 0;
        while(t < time)
        {
            t += Time.deltaTime;
            player.MaintainCombo();
            yield return new WaitForEndOfFrame();
        }
    }


    /// <summary>
    /// Hides every active Item in the scene rather than destroying it, reopens spawning, unlocks
    /// the combo and records one collected item. itemsOnScreen stays true for 0.2 seconds longer
    /// through OverchargeProtector, so IsItemOnScreen still reports items during that window.
    /// </summary>
    public void CleanItems()
    {
        Item[] toDestroy = FindObjectsOfType<Item>();
        foreach (Item i in toDestroy)
        {
            i.gameObject.SetActive(false);
        }
        CanSpawnAgain();
        timeToNextWave = 0;
        UnlockCombo();
        StartCoroutine(OverchargeProtector());

        PlayerPrefsManager.CollectItem();
    }

    /// <summary>
    /// Removes the item from future offers, and every later entry moves down one index.
    /// </summary>
    public void ExhaustItem(Item i)
    {
        itemPool.Remove(i);
    }

    /// <summary>
    /// creditsSpawn needs five points. Random.Range(0, 3) &lt; 1 gives points 0 and 4 a
    /// one-in-three chance each, and Random.Range(0, 4) &lt; 2 gives points 1 and 3 a one-in-two
    /// chance each. Point 2 always gets one, so each call places between one and five.
    /// </summary>
    public void CreditsSpawn()
    {
        int r = Random.Range(0, 3);
        if(r < 1)
        {
            Instantiate(credits, creditsSpawn[0].position, Quaternion.identity);
        }
        r = Random.Range(0, 4);
        if (r < 2)
        {
            Instantiate(credits, creditsSpawn[1].position, Quaternion.identity);
        }
        Instantiate(credits, creditsSpawn[2].position, Quaternion.identity);
        r = Random.Range(0, 4);
        if (r < 2)
        {
            Instantiate(credits, creditsSpawn[3].position, Quaternion.identity);
        }
        r = Random.Range(0, 3);
        if (r < 1)
        {
            Instantiate(credits, creditsSpawn[4].position, Quaternion.identity);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 0.2-second window does not end while the game is
    /// paused.
    /// </summary>
    public IEnumerator OverchargeProtector()
    {
        yield return new WaitForSeconds(0.2f);
        itemsOnScreen = false;
    }

    /// <summary>
    /// Destroys the player object and every active item, then restores time scale before loading.
    /// Story mode outside the test scene restarts from the StoryZorg scene; any other case reloads
    /// the active scene by its build index.
    /// </summary>
    public void Restart()
    {
        PlayerController playerController = FindObjectOfType<PlayerController>();
        Destroy(playerController.gameObject);
        Item[] items = FindObjectsOfType<Item>();
        foreach (Item item in items)
        {
            Destroy(item.gameObject);
        }
        Unpause();
        if (storyMode && !testScene)
        {
            SceneManager.LoadScene("StoryZorg");
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

    }


}
