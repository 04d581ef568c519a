using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's ship: moves, fires on its own, overcharges, keeps the combo, score, level, lives
/// and bonuses, and breaks into pickups when destroyed. In story mode it is kept across scenes.
/// </summary>
public class PlayerController : MonoBehaviour {

    public static PlayerController player;

    /// <summary>
    /// A bonus type kept at a level: the "player file" the HUD shows beside the bonus held.
    /// </summary>
    [System.Serializable]
    public class BonusLock
    {
        public Bonus.BonusType bonusType;
        public int level;
    }

    public List<BonusLock> bonusesLocked;
    public int lives;

    // Base stats. Items move them up and down by the same amounts, so nothing is clamped here.
    public float speed = 3.5f;
    public float fireRate = 4f;             // volleys a second
    public float damage = 2f;
    public float shieldRate = 15f;          // shield charge gained a second
    public float shieldCapacity = 100f;     // charge that brings a lost shield back
    public float chainTime = 3f;            // seconds a chain lasts without a hit
    public float timeBeforeOvercharge = 20f;
    public float invincibleTime = 2f;

    // Tuning
    public float bonusStep = 0.1f;          // each bonus level adds this share to its stat
    public float comboBonus = 0.01f;        // per combo point, for the combo perks
    public float difficultyBonus = 0.02f;   // per challenge percent, for the difficulty perks
    public float lifeBonus = 0.5f;          // per life, for the life perks
    public float rocketFireRate = 0.5f;     // the rocket launcher fires this much as often
    public float slowDecay = 0.5f;          // chain timer speed with the combo slow-down perk
    public int bonusCombo = 5;              // combo from a bonus with the bonus-to-combo perks
    public int levelScoreStep = 100;        // level score for each player level
    public int bossEveryLevels = 5;         // endless mode: a boss at every such level
    public float challengePointsPerPercent = 100f;
    public float slowMotionScale = 0.5f;
    public float gunOffset = 0.5f;          // shots start this far out, clear of the ship's collider
    public float shotSpacing = 0.25f;
    public float multiShotSpread = 0.5f;
    public float laserWidth = 0.5f;
    public float laserRange = 9f;
    public float partSpeed = 1.5f;
    public float scoreAnimTime = 0.5f;

    // Prefabs
    public Proj1Move shot;
    public Proj1Move rocket;
    public MultiShotMover multiShot;
    public LateralBullets lateralShot;
    public MissingPart wingsPart;
    public MissingPart reactorPart;
    public MissingPart shieldPart;
    public MissingPart itemPart;
    public TextMesh scorePopup;

    // Children and looks
    public GameObject overchargeZone;       // inactive, with Explosion and a trigger SphereCollider
    public GameObject shockwave;            // the blast's look, grown by OverchargeUp
    public GameObject laser;
    public GameObject shieldEffect;
    public Sprite[] skins;
    public ParticleSystem starSystemOne;    // handed over by UIManager in story mode
    public ParticleSystem starSystemTwo;

    // UIManager shows the fire rate 1.4 times higher with double fire rate.
    public const float doubleFireRateFactor = 1.4f;
    // No bonus held: matches none of the seven types, so the HUD marks no column as current.
    const Bonus.BonusType noBonus = (Bonus.BonusType)(-1);

    enum Weapon { gun, rocket, laser }

    LevelManager lm;
    UIManager ui;
    Vector3 startPosition;
    bool canAct = true;

    float itemSpeed;
    Weapon weapon;
    Item weaponItem;
    bool backCannon, lateralCannon, piercingShot, doubleFireRate, shootLocked;
    float fireTimer, weaponsDisabledTimer;

    int comboCount, minimalCombo;
    float comboTimer;
    bool comboLocked, doubleChain;
    bool bonusToCombo, comboLoseReduction, comboMinBonusZero, comboMinLife, comboMinOvercharge, comboSlowDown;
    bool comboDamage, difficultyDamage, damageLife, comboFireRate, comboShield, difficultyShield, shieldLife;

    float overchargeTimer;
    int overchargeCombo;
    bool overchargeAnnonced, overchargeLocked, overchargeAllClean, overchargeDontKill, overchargeWithoutBonus;

    bool shieldOn, shieldTwoHP, iemShield, shieldOnDeath;
    int shieldHits;
    float shieldCharge, shieldDelayTimer;

    float invincibleTimer;
    bool lastChance, untouchable, cleanOnDeath, slowMotion;
    List<Item> parts = new List<Item>();
    List<Item> brokenItems = new List<Item>();
    bool brokenWings, brokenShield;
    int brokenReactors;
    int recons, reconsLife;

    int score, currentScore, levelScore, playerLevel, challengePoints, bossEncountered;
    bool doubleScore;
    Bonus.BonusType currentBonus;
    int currentBonusLevel;

    // Awake, because UIManager.Start reads the lives and stats.
    void Awake () {
        // A ship kept from an earlier story scene stays the player; this copy goes.
        if (player != null && player != this)
        {
            Destroy(gameObject);
            return;
        }
        player = this;
        lm = FindObjectOfType<LevelManager>();
        ui = FindObjectOfType<UIManager>();
        if (lm.storyMode)
        {
            DontDestroyOnLoad(gameObject);
        }
        // A run starts: 4 lives as in MenuHandler.UseContinue, plus the shop's lives perk.
        lives = 4 + (lm.storyMode ? PlayerPrefsManager.GetStoryLives() : PlayerPrefsManager.GetEndlessLives());
        PlayerPrefsManager.NewGame();
        PlayerPrefsManager.SetCreditsMultiplier(1);
        startPosition = transform.position;
        // The seven test start levels of LevelSelectionScreen, in the BonusType order.
        bonusesLocked = new List<BonusLock>();
        for (int i = 0; i < 7; i++)
        {
            if (PlayerPrefsManager.GetStartLevel(i) > 0)
            {
                Keep((Bonus.BonusType)i, PlayerPrefsManager.GetStartLevel(i));
            }
        }
        if (PlayerPrefsManager.GetSkinEquipped() < skins.Length)
        {
            GetComponent<SpriteRenderer>().sprite = skins[PlayerPrefsManager.GetSkinEquipped()];
        }
        SetShield(true);
    }

    // UIManager.Start writes 0 for every bonus level: the start levels kept in Awake show once the
    // first frame's Starts have run.
    IEnumerator Start () {
        yield return new WaitForEndOfFrame();
        if (player == this)
        {
            ui.DisplayBonus();
        }
    }

    void Update () {
        if (player != this)
        {
            return;
        }
        // After a story scene change the old level is gone until UIManager hands the new one over.
        if (lm == null)
        {
            lm = FindObjectOfType<LevelManager>();
            ui = FindObjectOfType<UIManager>();
        }
        // Menus (the continue screen keeps the ship), pause and game over hold it.
        if (lm == null || lm.GetPause() || lm.GetGameOver())
        {
            return;
        }
        float dt = Time.deltaTime;
        invincibleTimer -= dt;
        shieldDelayTimer -= dt;
        weaponsDisabledTimer -= dt;

        if (comboTimer > 0 && !comboLocked)
        {
            comboTimer -= dt * (comboSlowDown ? slowDecay : 1);
            if (comboTimer <= 0)
            {
                EndChain();
            }
        }

        // A lost shield charges back unless its part is broken, double score is on, or a shock
        // delays it.
        if (!shieldOn && !brokenShield && !doubleScore && shieldDelayTimer <= 0)
        {
            shieldCharge += GetShieldRegenerationRate() * dt;
            if (shieldCharge >= shieldCapacity)
            {
                SetShield(true);
            }
        }

        overchargeTimer = Mathf.Min(overchargeTimer + dt, timeBeforeOvercharge);
        if (IsOverchargeReady())
        {
            ui.OverchargeReady();
            // The Fire2 press that equips an item keeps IsItemOnScreen true, so it does not also
            // overcharge.
            if (canAct && Input.GetButtonDown("Fire2") && !lm.IsItemOnScreen())
            {
                Overcharge();
            }
        }
        else if (overchargeAnnonced)
        {
            ui.OverchargeNotReady();
        }

        if (canAct)
        {
            // Kept inside the play area that MissingPart keeps its pickups in.
            Vector3 p = transform.position + new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0) * (GetSpeed() + GetItemSpeed()) * dt;
            transform.position = new Vector3(Mathf.Clamp(p.x, -4.5f, 4.5f), Mathf.Clamp(p.y, -4.5f, 4.25f), p.z);
        }
        else
        {
            // Without control (level animations) the ship flies back to its start.
            Vector3 toStart = startPosition - transform.position;
            float step = (GetSpeed() + GetItemSpeed()) * dt;
            transform.position = toStart.magnitude > step ? transform.position + Vector3.Normalize(toStart) * step : startPosition;
        }

        bool firing = canAct && !shootLocked && weaponsDisabledTimer <= 0;
        laser.SetActive(firing && weapon == Weapon.laser);
        if (firing)
        {
            if (weapon == Weapon.laser)
            {
                BurnLaser();
            }
            // The shown fire rate has a floor of 0.2; double fire rate fires 1.4 times as often.
            fireTimer += dt;
            if (fireTimer >= 1 / (Mathf.Max(GetTotalFireRate(), 0.2f) * (doubleFireRate ? doubleFireRateFactor : 1)))
            {
                fireTimer = 0;
                Shoot();
            }
        }
    }

    // ---- Scene hookups and control

    public void SetUI (UIManager u) { ui = u; }
    public void SetLM (LevelManager l) { lm = l; }
    public Vector3 GetStartPosition () { return startPosition; }

    /// <summary>
    /// LevelManager.MoveToStart turns the ship toward its start; it is set straight again when
    /// control comes back.
    /// </summary>
    public void SetCanAct (bool b)
    {
        canAct = b;
        if (b)
        {
            transform.rotation = Quaternion.identity;
        }
    }

    // ---- Stats: bases and items, times the bonus levels, plus the perks

    public float GetSpeed () { return speed * Boost(Bonus.BonusType.speed); }
    public float GetItemSpeed () { return itemSpeed; }
    public void IncreaseSpeed (float f) { itemSpeed += f; DisplayStats(); }
    public void DecreaseSpeed (float f) { itemSpeed -= f; DisplayStats(); }

    public float GetTotalFireRate ()
    {
        return (fireRate + PerkBonus(comboFireRate, false, false)) * Boost(Bonus.BonusType.fireRate) * (weapon == Weapon.rocket ? rocketFireRate : 1);
    }
    public void IncreaseFireRate (float f) { fireRate += f; DisplayStats(); }
    public void DecreaseFireRate (float f) { fireRate -= f; DisplayStats(); }
    public void SetDoubleFireRate (bool b) { doubleFireRate = b; }
    public bool GetDoubleFireRate () { return doubleFireRate; }

    public float GetTotalDamage ()
    {
        return (damage + PerkBonus(comboDamage, difficultyDamage, damageLife)) * Boost(Bonus.BonusType.damage);
    }
    public void IncreaseDamage (float f) { damage += f; DisplayStats(); }
    public void DecreaseDamage (float f) { damage -= f; DisplayStats(); }

    public float GetShieldRegenerationRate ()
    {
        return (shieldRate + PerkBonus(comboShield, difficultyShield, shieldLife)) * Boost(Bonus.BonusType.shield);
    }
    public void IncreseShieldRate (float f) { shieldRate += f; DisplayStats(); }
    public void DecreseShieldRate (float f) { shieldRate -= f; DisplayStats(); }

    // The chain time stays above 0, since the HUD divides by it.
    public float GetChainTime () { return Mathf.Max(0.1f, chainTime * Boost(Bonus.BonusType.combo) * (doubleChain ? 2 : 1)); }
    public void IncreaseChain (float f) { chainTime += f; }
    public void DecreaseChain (float f) { chainTime -= f; }
    public void SetDoubleChain (bool b) { doubleChain = b; }

    // Perks, each switched on once by its item. The combo, difficulty and life perks add
    // comboBonus, difficultyBonus or lifeBonus per point to their stat.
    public void GetComboDmg () { comboDamage = true; }
    public void GetDifficultyDmg () { difficultyDamage = true; }
    public void GetDamageLife () { damageLife = true; }
    public void GetComboFireRate () { comboFireRate = true; }
    public void GetComboShield () { comboShield = true; }
    public void GetDifficultyShield () { difficultyShield = true; }
    public void GetShieldLife () { shieldLife = true; }
    public void GetBonusCombo () { bonusToCombo = true; }
    public void GetComboLoseReduction () { comboLoseReduction = true; }
    public void GetComboMinBonusZero () { comboMinBonusZero = true; }
    public void GetComboMinLife () { comboMinLife = true; }
    public void GetComboMinOvercharge () { comboMinOvercharge = true; }
    public void GetComboSlowDown () { comboSlowDown = true; }
    public void GetShieldTwoHP () { shieldTwoHP = true; }
    public void GetDoubleScore () { doubleScore = true; }
    public bool IsDoubleScore () { return doubleScore; }
    public void EquipShieldOnDeath () { shieldOnDeath = true; }
    public void SetCleanOnDeath (bool b) { cleanOnDeath = b; }
    public void EquipSlowMotion () { slowMotion = true; }

    float PerkBonus (bool combo, bool difficulty, bool life)
    {
        return (combo ? comboCount * comboBonus : 0) + (difficulty ? GetCurrentChallengeModifier() * difficultyBonus : 0) + (life ? Mathf.Max(lives, 0) * lifeBonus : 0);
    }

    float Boost (Bonus.BonusType type)
    {
        return 1 + BonusLevel(type) * bonusStep;
    }

    void DisplayStats ()
    {
        ui.DisplayFireRateText(GetTotalFireRate());
        ui.DisplayDamageText();
        ui.DisplaySpeedText(GetSpeed() + GetItemSpeed());
        ui.DisplayShieldText(GetShieldRegenerationRate());
    }

    // ---- Weapons

    public void EquipRocketLauncher () { weapon = Weapon.rocket; KeepWeapon(FindObjectOfType<RocketLauncher>()); }
    public void EquipLaser () { weapon = Weapon.laser; KeepWeapon(FindObjectOfType<LaserWeapon>()); }
    public void UnequipWeapons () { weapon = Weapon.gun; KeepWeapon(FindObjectOfType<BulletGun>()); }
    public bool IsRocketLauncherEquipped () { return weapon == Weapon.rocket; }
    public bool IsLaserEquipped () { return weapon == Weapon.laser; }
    public void SetBackCannon (bool b) { backCannon = b; }
    public void SetLateralCannon (bool b) { lateralCannon = b; }
    public void SetPiercingShot (bool b) { piercingShot = b; }
    public bool GetPiercingShot () { return piercingShot; }
    public void ToggleStoryShootLocked () { shootLocked = !shootLocked; }

    // An electric hit stops the guns, unless the IEM shield is on.
    public void DisableWeapons (float t)
    {
        if (!iemShield)
        {
            weaponsDisabledTimer = t;
        }
    }

    /// <summary>
    /// Weapon items do not call AddPart: the one on screen while it is being equipped becomes the
    /// weapon part. Repairs of a broken ship find none, or an offered one, and keep the old part.
    /// </summary>
    void KeepWeapon (Item item)
    {
        if (item != null && !lastChance)
        {
            weaponItem = item;
        }
    }

    /// <summary>
    /// One volley: the gun or the rockets (one more shot side by side per baseShot level; the laser
    /// fires none), a spread pair per multiShot level, and the cannons. The back cannon fires the
    /// gun's shot downward.
    /// </summary>
    void Shoot ()
    {
        if (weapon != Weapon.laser)
        {
            int shots = 1 + BonusLevel(Bonus.BonusType.baseShot);
            for (int i = 0; i < shots; i++)
            {
                Fire(weapon == Weapon.rocket ? rocket : shot, Vector3.up * gunOffset + Vector3.right * ((i - (shots - 1) / 2f) * shotSpacing), Quaternion.identity);
            }
        }
        for (int i = 0; i < 2 * BonusLevel(Bonus.BonusType.multiShot); i++)
        {
            MultiShotMover m = Fire(multiShot, Vector3.up * gunOffset, Quaternion.identity);
            m.left = i % 2 == 0;
            m.offset = (i / 2) * multiShotSpread;
        }
        if (backCannon)
        {
            Proj1Move back = Fire(shot, Vector3.down * gunOffset, Quaternion.identity);
            back.speed = -back.speed;
        }
        if (lateralCannon)
        {
            // LateralBullets fly along -right: left as they are, right when turned half a turn.
            Fire(lateralShot, Vector3.left * gunOffset, Quaternion.identity);
            Fire(lateralShot, Vector3.right * gunOffset, Quaternion.Euler(0, 0, 180));
        }
    }

    // Projectile hits enemies only with shots tagged PlayerProj.
    T Fire<T> (T prefab, Vector3 offset, Quaternion rotation) where T : Projectile
    {
        T fired = Instantiate(prefab, transform.position + offset, rotation);
        fired.gameObject.tag = "PlayerProj";
        return fired;
    }

    /// <summary>
    /// The beam goes straight up from the ship, laserWidth wide and laserRange long. Every enemy or
    /// boss in it takes laser damage each frame.
    /// </summary>
    void BurnLaser ()
    {
        foreach (Enemy e in FindObjectsOfType<Enemy>())
        {
            Vector3 d = e.transform.position - transform.position;
            if ((e.gameObject.tag == "Enemy" || e.gameObject.tag == "Boss") && d.y > 0 && d.y < laserRange && Mathf.Abs(d.x) < laserWidth / 2)
            {
                e.LaserDamage(GetTotalDamage());
            }
        }
    }

    // ---- Combo and chain

    public void MaintainCombo () { comboTimer = GetChainTime(); }
    public float GetComboTimer () { return comboTimer; }
    public int GetComboCount () { return comboCount; }
    public void SetComboLocked (bool b) { comboLocked = b; }
    public bool GetComboLocked () { return comboLocked; }

    public void AddCombos (int n)
    {
        comboCount += n;
        PlayerPrefsManager.IsComboMax(comboCount);
        DisplayCombo();
    }

    public void DecreaseCombo (int n)
    {
        comboCount = Mathf.Max(0, comboCount - n);
        DisplayCombo();
    }

    // The floor a finished chain leaves the combo at; the combo rises to it at once.
    public void AddMinimalCombo (int n)
    {
        minimalCombo += n;
        comboCount = Mathf.Max(comboCount, minimalCombo);
        DisplayCombo();
    }

    /// <summary>
    /// The chain timer ran out: the points gathered, times the combo (twice with double score), go
    /// into the score, and the combo falls to its minimum, or loses only half with the lose
    /// reduction perk.
    /// </summary>
    void EndChain ()
    {
        if (currentScore > 0)
        {
            score += currentScore * Mathf.Max(comboCount, 1) * (doubleScore ? 2 : 1);
            currentScore = 0;
            StartCoroutine(ui.PlayScoreAnim(scoreAnimTime));
            ui.DisplayScore();
        }
        comboCount = comboLoseReduction ? Mathf.Max(minimalCombo, comboCount / 2) : minimalCombo;
        DisplayCombo();
    }

    // Losing the bonus held, a life or overcharging empties the combo; the matching perk keeps
    // its minimum.
    void DropCombo (bool keepMinimum)
    {
        comboCount = keepMinimum ? minimalCombo : 0;
        DisplayCombo();
    }

    void DisplayCombo ()
    {
        ui.DisplayCombo();
        ui.DisplayCurrentScore();
        DisplayStats();
    }

    // ---- Overcharge

    public float GetOverchargeTimer () { return overchargeTimer; }
    public bool IsOverchargeAnnonced () { return overchargeAnnonced; }
    public void SetOverchargeAnnonced (bool b) { overchargeAnnonced = b; }
    public void ChangeOverchargeTimer (float d) { timeBeforeOvercharge += d; }
    public void ChargeOvercharge () { overchargeTimer = timeBeforeOvercharge; }
    public void ToggleStoryOverchargeLocked () { overchargeLocked = !overchargeLocked; }
    public void IncreaseOverchargeCombo (int n) { overchargeCombo += n; }
    public void SetOverchargeAllClean (bool b) { overchargeAllClean = b; }
    public void SetOverchargeDontKill (bool b) { overchargeDontKill = b; }
    public void SetOverchargeWithoutBonus (bool b) { overchargeWithoutBonus = b; }

    public bool IsOverchargeReady ()
    {
        return overchargeTimer >= timeBeforeOvercharge && !overchargeLocked;
    }

    /// <summary>
    /// The blast clears around the ship (everywhere for enemy shots with the all-clean perk). It
    /// costs the bonus held and the ship, as a hit, unless the without-bonus and don't-kill perks
    /// spare them. The combo restarts from the overcharge combo.
    /// </summary>
    void Overcharge ()
    {
        overchargeTimer = 0;
        ui.OverchargeNotReady();
        overchargeZone.SetActive(true);
        Play("Overcharge");
        CameraShaker.Shake(0.5f, 0.2f, 1f);
        if (overchargeAllClean)
        {
            foreach (Projectile p in FindObjectsOfType<Projectile>())
            {
                if (p.gameObject.tag == "EnemyProj" || p.gameObject.tag == "IEnemyProj")
                {
                    Destroy(p.gameObject);
                }
            }
        }
        if (!overchargeWithoutBonus)
        {
            currentBonusLevel = 0;
            ui.DisplayBonus();
            DisplayStats();
        }
        if (!overchargeDontKill)
        {
            Kill();
        }
        DropCombo(comboMinOvercharge);
        AddCombos(overchargeCombo);
    }

    // ---- Shield

    public bool IsShieldOn () { return shieldOn; }
    public void SetIEMShield (bool b) { iemShield = b; }

    // Every hit calls SetShield(false): the two-HP shield only drops on the second one.
    public void SetShield (bool b)
    {
        if (b)
        {
            shieldHits = shieldTwoHP ? 2 : 1;
            shieldCharge = 0;
        }
        else if (--shieldHits > 0)
        {
            return;
        }
        shieldOn = b;
        shieldEffect.SetActive(b);
    }

    public void ShieldDelay (float t)
    {
        if (!iemShield)
        {
            shieldDelayTimer = t;
        }
    }

    // ---- Lives, destruction and repair

    public bool GetInvincible () { return invincibleTimer > 0; }
    public bool GetLastChance () { return lastChance; }
    public bool IsRepaired () { return !lastChance; }
    public void SetUntouchable (bool b) { untouchable = b; }
    public bool GetUntouchable () { return untouchable; }
    public void AddPart (GameObject part) { parts.Add(part.GetComponent<Item>()); }

    /// <summary>
    /// An intact ship breaks; a broken one (the last chance) costs a life. Either way the ship is
    /// invincible for invincibleTime at once, so contact that lasts does not kill it again.
    /// </summary>
    public void Kill ()
    {
        invincibleTimer = invincibleTime;
        untouchable = false;
        CameraShaker.Shake(0.5f, 0.2f, 1f);
        if (!lastChance)
        {
            Break();
        }
        else
        {
            LoseLife();
        }
        if (shieldOnDeath)
        {
            SetShield(true);
        }
        if (cleanOnDeath)
        {
            overchargeZone.SetActive(true);
        }
    }

    /// <summary>
    /// The last chance: the bonus held is lost, every part (and the weapon) loses its effect once
    /// and, with the wings, both reactors and the shield, drops a pickup that repairs it.
    /// </summary>
    void Break ()
    {
        lastChance = true;
        brokenWings = true;
        brokenReactors = 2;
        brokenShield = true;
        // Drops every hit point, the second of a two-HP shield too.
        shieldHits = 0;
        SetShield(false);
        currentBonusLevel = 0;
        DropCombo(comboMinBonusZero);
        if (weaponItem != null)
        {
            brokenItems.Add(weaponItem);
        }
        brokenItems.AddRange(parts);
        foreach (Item i in brokenItems)
        {
            i.DestroyShip();
            DropPart(itemPart, i);
        }
        DropPart(wingsPart, null);
        DropPart(reactorPart, null);
        DropPart(reactorPart, null);
        DropPart(shieldPart, null);
        if (slowMotion)
        {
            Time.timeScale = slowMotionScale;
        }
        ui.DisplayBrokenUI();
        ui.DisplayBonus();
        DisplayStats();
    }

    void DropPart (MissingPart prefab, Item item)
    {
        MissingPart part = Instantiate(prefab, transform.position, Quaternion.identity);
        part.item = item;
        part.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * partSpeed;
    }

    /// <summary>
    /// The broken ship is lost and a whole one takes over. Below zero lives the run is over: the
    /// HUD shows the last life as "X 0", and negative lives as "X 0" too.
    /// </summary>
    void LoseLife ()
    {
        lives--;
        reconsLife = 0;
        DropCombo(comboMinLife);
        RepairShip();
        ui.DisplayLives();
        if (lives < 0)
        {
            EndChain();
            ScoreKeeper keeper = FindObjectOfType<ScoreKeeper>();
            keeper.SaveScore(score);
            // GameOver reads the score in the next scene.
            DontDestroyOnLoad(keeper.gameObject);
            ui.GameOver();
        }
    }

    public void RepairWings ()
    {
        if (brokenWings)
        {
            brokenWings = false;
            ui.RepairRadarWings();
            Rebuilt();
        }
    }

    // One pickup a reactor: the right one is mended first.
    public void RepairReactor ()
    {
        if (brokenReactors > 0)
        {
            if (brokenReactors == 2)
            {
                ui.RepairRadarRightReactor();
            }
            else
            {
                ui.RepairRadarLeftReactor();
            }
            brokenReactors--;
            Rebuilt();
        }
    }

    public void RepairShield ()
    {
        if (brokenShield)
        {
            brokenShield = false;
            ui.RepairRadarShield();
            Rebuilt();
        }
    }

    public void RepairItem (Item item)
    {
        if (brokenItems.Remove(item))
        {
            item.Repair();
            Rebuilt();
        }
    }

    // The last pickup collected rebuilds the ship: a reconstruction for the statistics.
    void Rebuilt ()
    {
        if (!brokenWings && brokenReactors == 0 && !brokenShield && brokenItems.Count == 0)
        {
            recons++;
            reconsLife++;
            PlayerPrefsManager.Recons();
            PlayerPrefsManager.IsMaxReconsRecord(recons);
            PlayerPrefsManager.IsMaxReconsLifeRecord(reconsLife);
            RepairShip();
        }
    }

    /// <summary>
    /// Makes the ship whole: each broken part is repaired once and the last chance ends. Safe on an
    /// intact ship, where nothing is broken.
    /// </summary>
    public void RepairShip ()
    {
        foreach (Item i in brokenItems)
        {
            i.Repair();
        }
        brokenItems.Clear();
        brokenWings = false;
        brokenReactors = 0;
        brokenShield = false;
        lastChance = false;
        if (slowMotion)
        {
            Time.timeScale = 1;
        }
        ui.DisplayNotBrokenUI();
        ui.DisplayBonus();
        DisplayStats();
    }

    // ---- Score, level, challenge and bosses

    public int GetScore () { return score; }
    public int GetCurrentScore () { return currentScore; }
    public int GetPlayerLevel () { return playerLevel; }
    public int GetBossEncountered () { return bossEncountered; }
    public float GetCurrentChallengeModifier () { return challengePoints / challengePointsPerPercent; }

    // Points go into the chain's pot, which the end of the chain multiplies into the score.
    public void AddPoints (int p)
    {
        currentScore += p;
        ui.DisplayCurrentScore();
    }

    public void AddRawScore (int p)
    {
        score += p;
        ui.DisplayScore();
    }

    public void DropScore (Vector3 position, int points)
    {
        StartCoroutine(ShowScore(position, points));
    }

    IEnumerator ShowScore (Vector3 position, int points)
    {
        TextMesh popup = Instantiate(scorePopup, position, Quaternion.identity);
        popup.text = points.ToString();
        yield return new WaitForSeconds(scoreAnimTime);
        Destroy(popup.gameObject);
    }

    /// <summary>
    /// Every levelScoreStep of level score is a player level. In endless mode every
    /// bossEveryLevels-th level calls a boss, which comes before that level's item choice.
    /// </summary>
    public void AddLevelScore (int s)
    {
        levelScore += s;
        while (playerLevel < levelScore / levelScoreStep)
        {
            playerLevel++;
            if (!lm.storyMode && playerLevel % bossEveryLevels == 0 && !lm.GetBoss())
            {
                bossEncountered++;
                lm.SetBoss(true);
            }
        }
    }

    // challengePointsPerPercent points make one percent of challenge modifier.
    public void AddChallengeUp (int c)
    {
        challengePoints += c;
        PlayerPrefsManager.IsDifficultyMax(100 + (int)GetCurrentChallengeModifier());
        DisplayStats();
    }

    // ---- Bonuses

    public int GetCurrentBonusLevel () { return currentBonusLevel; }
    public Bonus.BonusType GetCurrentBonusType () { return currentBonusLevel > 0 ? currentBonus : noBonus; }

    /// <summary>
    /// Called by Bonus. The type held rises a level, up to 5 ("MAX"). Another type replaces it at
    /// level 1 and the one held is locked into bonusesLocked, which a broken ship does not lose.
    /// The shop's same-bonus perk and the bonus-to-combo item add bonusCombo combo.
    /// </summary>
    public void CollectBonus (Bonus.BonusType type)
    {
        PlayerPrefsManager.CollectBonus();
        if (currentBonusLevel > 0 && currentBonus == type)
        {
            currentBonusLevel = Mathf.Min(currentBonusLevel + 1, 5);
            if (PlayerPrefsManager.GetSameBonusCombo() > 0)
            {
                AddCombos(bonusCombo);
            }
        }
        else
        {
            if (currentBonusLevel > 0)
            {
                Keep(currentBonus, currentBonusLevel);
                ui.LockBonusAnim(currentBonus);
            }
            currentBonus = type;
            currentBonusLevel = 1;
        }
        if (bonusToCombo)
        {
            AddCombos(bonusCombo);
        }
        ui.DisplayBonus();
        DisplayStats();
    }

    // A type counts at the higher of its kept level and, if held, its current level.
    int BonusLevel (Bonus.BonusType type)
    {
        int level = currentBonus == type ? currentBonusLevel : 0;
        foreach (BonusLock bl in bonusesLocked)
        {
            if (bl.bonusType == type)
            {
                level = Mathf.Max(level, bl.level);
            }
        }
        return level;
    }

    // A type is kept once, at the best level it was locked at; the start levels come in here too.
    void Keep (Bonus.BonusType type, int level)
    {
        BonusLock bl = bonusesLocked.Find(b => b.bonusType == type);
        if (bl == null)
        {
            bl = new BonusLock();
            bl.bonusType = type;
            bonusesLocked.Add(bl);
        }
        bl.level = Mathf.Max(bl.level, level);
    }

    // ---- Sounds

    public void PlayEnemyExplosionSound () { Play("Enemy_Explo"); }
    public void PlayHitSound () { Play("Hit"); }
    public void PlayShieldDownAnnonce () { Play("Shield_Down"); }
    public void PlayOverchargeAnnonce () { Play("Overcharge_Ready"); }

    void Play (string sound)
    {
        FindObjectOfType<AudioManagement>().Play(sound);
    }
}
