/*
 * Base behaviour for enemies. It holds life, score and drop rate, takes damage from the player's
 * weapons, pays the player once on death, explodes, and hurts the player on contact. Start sets
 * the three level flags from the LevelManager difficulty score, or in story mode keeps the flags
 * already set and uses them to show one level-up effect. Subclasses supply movement by overriding
 * Move. The three damage methods follow one pattern: raise the hit to at least 1, subtract it,
 * then either pay and Kill or flash the sprite.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
    public float baseLife;
    public int baseScore;
    public float baseDropRate;
    public float speed;

    /// <summary>
    /// levelScore and DDAScore are given to the player on death through AddLevelScore and
    /// AddChallengeUp.
    /// </summary>
    public int levelScore;
    public int DDAScore;

    /// <summary>
    /// Start compares these thresholds with the difficulty score outside story mode. A score equal
    /// to a threshold already reaches that level.
    /// </summary>
    public int level1ScoreNeeded;
    public int level2ScoreNeeded;
    public int level3ScoreNeeded;

    public int level1Life;
    public int level2Life;
    public int level3Life;

    /// <summary>
    /// life, score and dropRate are protected but serialized, so their starting values come from
    /// the Inspector unless the Set methods replace them.
    /// </summary>
    [SerializeField]
    protected float life;
    [SerializeField]
    protected int score;
    /// <summary>
    /// dropRate is a percentage. DropBonus draws a number from 0 to 100 and drops a bonus when the
    /// draw is at or below this value.
    /// </summary>
    [SerializeField]
    protected float dropRate;

    public GameObject[] bonuses;
    public GameObject explosion;

    protected float fireTimer;

    public PlayerController player;
    protected LevelManager lm;

    /// <summary>
    /// scoreGiven and bonusGiven make the death reward and the bonus drop happen at most once per
    /// enemy, however many hits land. Start resets both.
    /// </summary>
    protected bool scoreGiven;
    protected bool bonusGiven;
    
    public Vector3 trajectory;
    public Material damageText;
    public Material textNormal;

    /// <summary>
    /// The time (Time.time) from which ExplosiveDamage can hurt this enemy again.
    /// </summary>
    private float explosiveInvulnerableUntil;

    // Level management
    public bool level1;
    public bool level2;
    public bool level3;

    /// <summary>
    /// In story mode Start indexes this array from 0 to 2, one entry per level, so it needs at
    /// least three entries there.
    /// </summary>
    public GameObject[] levelUpEffects;

    // Shield management
    protected bool shielded;
    /// <summary>
    /// While shielded, only Damage reacts, by keeping the combo alive and playing the shield sound.
    /// ExplosiveDamage and LaserDamage do nothing. SetShielded shows or hides this effect to match.
    /// </summary>
    public GameObject enemyShieldEffect;
    /// <summary>
    /// SetShielded(true) looks up am at the same moment it turns shielded on, and Damage reads am
    /// only while shielded.
    /// </summary>
    protected AudioManagement am;
    
    // Use this for initialization
    void Start () {
        fireTimer = 0f;

        // Start needs a LevelManager in the scene to read the difficulty score.
        lm = GameObject.FindObjectOfType<LevelManager>();
        int difficultyScore = lm.GetDifficicultyScore();

        // Outside story mode each flag is set on its own. With thresholds of 100, 200 and 300 and
        // a difficulty score of 250, level1 and level2 become true and level3 false. The level-up
        // effects are not touched on this path.
        if (!lm.storyMode)
        {
            if (difficultyScore >= level1ScoreNeeded)
            {
                level1 = true;
            }
            else
            {
                level1 = false;
            }
            if (difficultyScore >= level2ScoreNeeded)
            {
                level2 = true;
            }
            else
            {
                level2 = false;
            }
            if (difficultyScore >= level3ScoreNeeded)
            {
                level3 = true;
            }
            else
            {
                level3 = false;
            }
        }
        else
        {
            // In story mode the flags are not recomputed. Only the highest true flag lights its
            // effect, so level3 with level1 also true shows effect 2 alone, and no true flag hides
            // all three.
            if (level3)
            {
                levelUpEffects[0].SetActive(false);
                levelUpEffects[1].SetActive(false);
                levelUpEffects[2].SetActive(true);
            }
            else
            {
                if (level2)
                {
                    levelUpEffects[0].SetActive(false);
                    levelUpEffects[1].SetActive(true);
                    levelUpEffects[2].SetActive(false);
                }
                else
                {
                    if (level1)
                    {
                        levelUpEffects[0].SetActive(true);
                        levelUpEffects[1].SetActive(false);
                        levelUpEffects[2].SetActive(false);
                    }
                    else
                    {
                        levelUpEffects[0].SetActive(false);
                        levelUpEffects[1].SetActive(false);
                        levelUpEffects[2].SetActive(false);
                    }
                }
            }
        }
        
        scoreGiven = false;
        bonusGiven = false;

        // Zero lets the first explosion hit at any time after the game starts.
        explosiveInvulnerableUntil = 0;

        shielded = false;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Subclasses that declare their own Update, as Enemy2 and Enemy3 do, replace this one and
        // call Move themselves.
        Move();
    }

    protected virtual void Move()
    {
        
    }

    protected virtual void Shoot()
    {

    }

    /// <summary>
    /// SetLife replaces life outright. A value at or below zero does not kill until a later damage
    /// call checks it.
    /// </summary>
    public void SetLife (float l)
    {
        life = l;
    }

    public void SetScore (int s)
    {
        score = s;
    }

    public void SetDropRate(float dr)
    {
        dropRate = dr;
    }
    

    public float GetLife ()
    {
        return life;
    }

    public int GetScore ()
    {
        return score;
    }

    public float GetDropRate()
    {
        return dropRate;
    }

    /// <summary>
    /// Every path calls into PlayerController.player, so that static reference must be set when the
    /// enemy is hit.
    /// </summary>
    public void Damage(float d)
    {
        if (!shielded)
        {
            PlayerController.player.MaintainCombo();
            // Values below 1, including zero and negatives, are raised to 1, so a hit of 0.4
            // removes 1 life.
            if (d < 1)
            {
                d = 1;
            }
            life -= d;

            // For example, life 5 hit by 2 drops to 3 and only flashes, while life 1 hit by 2
            // reaches -1, pays the player and kills.
            if (life <= 0 && !scoreGiven)
            {
                // scoreGiven is set by the first lethal hit, even while the combo is locked, so a
                // second lethal hit in the same frame neither pays nor kills again.
                PlayerController.player.AddLevelScore(levelScore);
                PlayerController.player.AddChallengeUp(DDAScore);
                PlayerController.player.AddPoints(score);
                PlayerController.player.DropScore(transform.position, score);
                
                // While the combo is locked, the kill still pays points but adds no combo.
                if (!PlayerController.player.GetComboLocked())
                {
                    PlayerController.player.AddCombos(1);
                }
                scoreGiven = true;
                // Kill destroys the object at the end of the frame, so further hits this frame
                // still reach this method; scoreGiven keeps them out of this branch.
                Kill();
            }
            else
            {
                // A non-lethal hit flashes the sprite white for 0.05 seconds through TakeDamage.
                StartCoroutine(TakeDamage(0.05f));
            }
        }
        else
        {
            // A shielded enemy loses no life, but the hit still keeps the player's combo alive.
            PlayerController.player.MaintainCombo();
            am.Play("Shield_Hit");
        }
    }

    /// <summary>
    /// Both values toggle enemyShieldEffect, so it must be assigned either way.
    /// </summary>
    public void SetShielded(bool t)
    {
        shielded = t;
        if (shielded)
        {
            am = FindObjectOfType<AudioManagement>();
            enemyShieldEffect.SetActive(true);
        }
        else
        {
            enemyShieldEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Explosions overlap for many frames. After a hit, the enemy is immune for 0.1 s of game time,
    /// so one blast cannot deal damage every frame.
    /// </summary>
    public void ExplosiveDamage(float d)
    {
        // Shielded enemies ignore explosions entirely, with no combo upkeep and no sound.
        if (!shielded)
        {
            if (Time.time >= explosiveInvulnerableUntil)
            {
                PlayerController.player.MaintainCombo();
                if (d < 1)
                {
                    d = 1;
                }
                life -= d;
                // A hit at 12.00 s of Time.time blocks explosive hits until 12.10 s. Because
                // Time.time is scaled, the window does not run out while the game is paused.
                explosiveInvulnerableUntil = Time.time + 0.1f;

                if (life <= 0 && !scoreGiven)
                {
                    PlayerController.player.AddLevelScore(levelScore);
                    PlayerController.player.AddChallengeUp(DDAScore);
                    PlayerController.player.AddPoints(score);
                    PlayerController.player.DropScore(transform.position, score);
                    
                    if (!PlayerController.player.GetComboLocked())
                    {
                        PlayerController.player.AddCombos(1);
                    }
                    scoreGiven = true;
                    
                    Kill();
                }
                else
                {
                    StartCoroutine(TakeDamage(0.05f));
                }
            }
        }
    }

    public void LaserDamage(float d)
    {
        // Unlike Damage, a shielded enemy gives no feedback here.
        if (!shielded)
        {
            PlayerController.player.MaintainCombo();
            if (d < 1)
            {
                d = 1;
            }
            // Laser hits are cut to a third after the minimum of 1. Each call removes at least
            // about 0.33 life, and a hit of 6 removes 2.
            life -= (d / 3);

            if (life <= 0 && !scoreGiven)
            {
                PlayerController.player.AddLevelScore(levelScore);
                PlayerController.player.AddChallengeUp(DDAScore);
                PlayerController.player.AddPoints(score);
                PlayerController.player.DropScore(transform.position, score);
                
                if (!PlayerController.player.GetComboLocked())
                {
                    PlayerController.player.AddCombos(1);
                }
                scoreGiven = true;
                Kill();
            }
            else
            {
                StartCoroutine(TakeDamage(0.05f));
            }
        }
    }

    /// <summary>
    /// Needs a SpriteRenderer on the same object. The sprite flashes white and is then set to
    /// black, not back to any earlier color. If calls overlap, each one sets black when its own
    /// wait ends.
    /// </summary>
    public IEnumerator TakeDamage (float time)
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        sr.color = Color.white;
        yield return new WaitForSeconds(time);

        sr.color = Color.black;
    }

    /// <summary>
    /// Kill does not check scoreGiven, so calling it directly destroys the enemy without paying the
    /// player. A boss skips the KillEnemy counter, passes the boss minimum combo to
    /// AddMinimalCombo, spawns three explosions at its centre and one unit to each side, and clears
    /// the boss flag on the LevelManager, which also starts the credits spawn outside story mode.
    /// Other enemies count a kill and spawn one explosion.
    /// </summary>
    public void Kill()
    {
        if(tag == "Boss")
        {
            Debug.Log("Boss killed");
            PlayerController.player.PlayEnemyExplosionSound();
            PlayerController.player.AddMinimalCombo(PlayerPrefsManager.GetComboMinBoss());
            DropBonus();
            Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
            Instantiate(explosion, transform.position + Vector3.right, Quaternion.Euler(0, 0, Random.Range(0, 360)));
            Instantiate(explosion, transform.position + Vector3.left, Quaternion.Euler(0, 0, Random.Range(0, 360)));
            CameraShaker.Shake(0.75f, 0.1f, 1f);
            LevelManager l = FindObjectOfType<LevelManager>();
            l.SetBoss(false);
            if (!l.storyMode)
            {
                l.CreditsSpawn();
            }
            Destroy(gameObject);
        }
        else
        {
            PlayerPrefsManager.KillEnemy();
            PlayerController.player.PlayEnemyExplosionSound();
            DropBonus();
            Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
            CameraShaker.Shake(0.25f, 0.1f, 1f);
            Destroy(gameObject);
        }
    }

    // Bonus drop

    public void DropBonus()
    {
        // Random.Range with floats includes both ends. A dropRate of 25 gives about a one-in-four
        // chance, 100 always drops, and a negative value never does.
        float bonusDrop = Random.Range(0f, 100f);
        
        // A failed roll leaves bonusGiven false, so a later call may still drop. Only a successful
        // drop blocks further ones.
        if (bonusDrop <= dropRate && !bonusGiven)
        {
            // Random.Range with ints excludes the upper bound, so each index from 0 to Length - 1
            // is equally likely. bonuses needs at least one entry whenever the roll can succeed.
            Instantiate(bonuses[(Random.Range(0, bonuses.Length))], transform.position, Quaternion.identity);
            bonusGiven = true;
        }
    }

    // Collision management

    void OnCollisionEnter(Collision other)
    {
        // Reacts only to objects tagged Player. A vulnerable player with a shield loses the shield
        // and 10 combo; one without a shield is killed. In every case, including an invincible
        // player, an enemy not tagged OccamBullet or Boss explodes and is destroyed.
        if (other.gameObject.tag == "Player" && !PlayerController.player.GetInvincible())
        {
            // Both branches take the same actions whether or not the collider has a parent.
            if(other.transform.parent != null)
            {
                if (PlayerController.player.IsShieldOn())
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.PlayShieldDownAnnonce();
                    PlayerController.player.SetShield(false);
                    PlayerController.player.DecreaseCombo(10);
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
                else
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.Kill();
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
            }
            else
            {
                if (PlayerController.player.IsShieldOn())
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.PlayShieldDownAnnonce();
                    PlayerController.player.SetShield(false);
                    PlayerController.player.DecreaseCombo(10);
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
                else
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.Kill();
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
            }
        }
        else if (other.gameObject.tag == "Player")
        {
            // An invincible player takes no harm, but the enemy still explodes and disappears
            // unless it is an OccamBullet or a Boss.
            PlayerController.player.PlayEnemyExplosionSound();
            CameraShaker.Shake(0.25f, 0.1f, 1f);
            if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
            {
                Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Repeats the same checks for every physics step that the contact lasts. An OccamBullet or
    /// Boss that stays touching is judged again each step against the player's state at that time.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "Player" && !PlayerController.player.GetInvincible())
        {
            if (other.transform.parent != null)
            {
                if (PlayerController.player.IsShieldOn())
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.PlayShieldDownAnnonce();
                    PlayerController.player.SetShield(false);
                    PlayerController.player.DecreaseCombo(10);
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
                else
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.Kill();
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
            }
            else
            {
                if (PlayerController.player.IsShieldOn())
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.PlayShieldDownAnnonce();
                    PlayerController.player.SetShield(false);
                    PlayerController.player.DecreaseCombo(10);
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
                else
                {
                    PlayerController.player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    PlayerController.player.Kill();
                    if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
                    {
                        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        Destroy(gameObject);
                    }
                }
            }
        }
        else if (other.gameObject.tag == "Player")
        {
            PlayerController.player.PlayEnemyExplosionSound();
            CameraShaker.Shake(0.25f, 0.1f, 1f);
            if (gameObject.tag != "OccamBullet" && gameObject.tag != "Boss")
            {
                Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                Destroy(gameObject);
            }
        }
    }


    /// <summary>
    /// The SetLevel methods only change flags. Outside story mode Start overwrites them. In story
    /// mode they affect the level-up effects only if they are set before Start runs.
    /// </summary>
    public void SetLevelOne(bool t)
    {
        level1 = t;
    }

    public void SetLevelTwo(bool t)
    {
        level2 = t;
    }

    public void SetLevelThree(bool t)
    {
        level3 = t;
    }

    public bool GetLevelOne()
    {
        return level1;
    }

    public bool GetLevelTwo()
    {
        return level2;
    }

    public bool GetLevelThree()
    {
        return level3;
    }
}
