/*
 * Base behaviour for projectiles. Update calls the virtual Move every frame, which subclasses
 * override to drive the Rigidbody, and OnTriggerEnter decides what a hit does from this
 * projectile's own tag. Player and mini-clone shots damage enemies or destroy asteroids. They then
 * disappear, survive while the player has piercing shots, or burst into a scaled explosion when
 * rocket is set. Enemy shots remove the player's shield or kill the ship through the static
 * PlayerController.player. BulletExplosion only spawns the hit effect, and each caller decides
 * whether the projectile is destroyed.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{//modèle pour les projectiles

    /// <summary>
    /// Read by subclasses in Move; Proj1Move uses it as the upward velocity.
    /// </summary>
    public float speed;
    /// <summary>
    /// Effect prefab spawned with no rotation at the projectile's position on every impact.
    /// </summary>
    public GameObject hit;
    /// <summary>
    /// When true, a hit on an enemy or asteroid always ends in RocketExplosion instead of a plain
    /// Destroy, even with piercing shots.
    /// </summary>
    public bool rocket;
    public GameObject explosion;
    /// <summary>
    /// Uniform scale for the explosion instance: a range of 2 gives a localScale of (2, 2, 2).
    /// </summary>
    public float explosionRange;
    /// <summary>
    /// Read only for enemy and IEnemyProj hits on a shielded player. It adds a 1.5 second shield
    /// delay and disables weapons for weaponDisabledTime.
    /// </summary>
    public bool electric;
    public float weaponDisabledTime;

    protected Rigidbody rb;
    protected PlayerController player;
    protected AudioManagement am;
    protected bool used;
    protected Enemy enemy;
    
    /// <summary>
    /// Set to 0.05 after an enemy or boss hit and reduced by deltaTime every frame, so it can fall
    /// below zero.
    /// </summary>
    private float recoverTime;

    void Start()
    {
        // Cached for Move; subclasses rely on Start having run before their first Move.
        rb = GetComponent<Rigidbody>();
        // Used only by RocketExplosion to play its sound.
        am = FindObjectOfType<AudioManagement>();
        used = false;
        recoverTime = 0;
    }

    void Update()
    {
        Move();
        recoverTime -= Time.deltaTime;
    }
    /// <summary>
    /// Does nothing in the base class, so a plain Projectile does not move unless something else
    /// drives it.
    /// </summary>
    protected virtual void Move() {

    }

    /// <summary>
    /// Branches on this projectile's tag first and on the other collider's tag second.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(tag == "PlayerProj") {
            if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Boss" && recoverTime <= 0) {
                //Collision projectile joueur ennemi
                recoverTime = 0.05f;
                PlayerController.player.PlayHitSound();
                //décompte des points de vie ennemi
                Enemy enemy = other.gameObject.GetComponent<Enemy>();
                // Full player damage per hit, read when the hit happens.
                enemy.Damage(PlayerController.player.GetTotalDamage());
                BulletExplosion();
                // With piercing shots active, a non-rocket projectile stays alive and keeps flying
                // through further targets.
                if(!PlayerController.player.GetPiercingShot() || rocket) {
                    if(rocket) {
                        RocketExplosion(explosionRange);
                    }else {
                        Destroy(gameObject);
                    }
                }
            }else if(other.gameObject.tag == "Asteroid") {
                PlayerController.player.PlayHitSound();
                Asteroid asteroid = other.gameObject.GetComponent<Asteroid>();
                if(!asteroid.IsDestroyed()) {
                    PlayerController.player.PlayEnemyExplosionSound();
                    asteroid.DestroyAsteroid();
                    PlayerController.player.AddPoints(10);
                    PlayerController.player.DropScore(transform.position, 10);
                    PlayerController.player.MaintainCombo();
                    BulletExplosion();
                    CameraShaker.Shake(0.25f, 0.05f, 1);
                    Destroy(other.gameObject);
                    if(!PlayerController.player.GetPiercingShot() || rocket) {
                        if(rocket) {
                            RocketExplosion(explosionRange);
                        }else {
                            Destroy(gameObject);
                        }
                    }
                }
            }else if(other.gameObject.tag != "Player") {
                //Trigger mur
                BulletExplosion();
                Destroy(gameObject);
            }
        }else if(tag == "MiniPlayerProj") {
            //balle provenant de la mini clone attack
            if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Boss" && recoverTime <= 0) {
                recoverTime = 0.05f;
                PlayerController.player.PlayHitSound();
                Enemy enemy = other.gameObject.GetComponent<Enemy>();
                // Mini-clone shots deal half the player's damage: a total damage of 12 gives 6.
                enemy.Damage(PlayerController.player.GetTotalDamage() / 2f);
                BulletExplosion();
                if(!PlayerController.player.GetPiercingShot() || rocket) {
                    if(rocket) {
                        RocketExplosion(explosionRange);
                    }else {
                        Destroy(gameObject);
                    }
                }
            }else if(other.gameObject.tag == "Asteroid") {
                PlayerController.player.PlayHitSound();
                Asteroid asteroid = other.gameObject.GetComponent<Asteroid>();
                if(!asteroid.IsDestroyed()) {
                    PlayerController.player.PlayEnemyExplosionSound();
                    asteroid.DestroyAsteroid();
                    PlayerController.player.AddPoints(10);
                    PlayerController.player.DropScore(transform.position, 10);
                    PlayerController.player.MaintainCombo();
                    BulletExplosion();
                    CameraShaker.Shake(0.25f, 0.05f, 1);
                    Destroy(other.gameObject);
                    if(!PlayerController.player.GetPiercingShot() || rocket) {
                        if(rocket) {
                            RocketExplosion(explosionRange);
                        }else {
                            Destroy(gameObject);
                        }
                    }
                }
            }else if(other.gameObject.tag != "Player") {
                BulletExplosion();
                Destroy(gameObject);
            }
        }else if(tag == "EnemyProj" || tag == "IEnemyProj") {
            // Any hit on a player who is not invincible clears the untouchable state, whether it
            // breaks the shield or kills the ship.
            if(other.gameObject.tag == "Player" && !PlayerController.player.GetInvincible()) {
                //Collision projectile ennemi joueur
                PlayerController.player.SetUntouchable(false);
                // The child-collider branch and the root-collider branch perform the same steps.
                if(other.transform.parent != null) {//Enfant player
                    if(PlayerController.player.IsShieldOn()) {//Shield on
                        PlayerController.player.PlayShieldDownAnnonce();
                        BulletExplosion();
                        PlayerController.player.SetShield(false);
                        PlayerController.player.DecreaseCombo(10);
                        if(electric) {
                            PlayerController.player.ShieldDelay(1.5f);
                            PlayerController.player.DisableWeapons(weaponDisabledTime);
                        }
                        // IEnemyProj projectiles survive hitting the player and can hit again
                        // later.
                        if(tag != "IEnemyProj") {
                            Destroy(gameObject);
                        }
                    }else {//Shield off
                        BulletExplosion();
                        //Destruction ship player
                        PlayerController.player.Kill();
                        if(tag != "IEnemyProj") {
                            Destroy(gameObject);
                        }
                    }
                }else {//Player à l'origine
                    if(PlayerController.player.IsShieldOn()) {
                        PlayerController.player.PlayShieldDownAnnonce();
                        BulletExplosion();
                        PlayerController.player.SetShield(false);
                        PlayerController.player.DecreaseCombo(10);
                        if(electric) {
                            PlayerController.player.ShieldDelay(1.5f);
                            PlayerController.player.DisableWeapons(weaponDisabledTime);
                        }
                        if(tag != "IEnemyProj") {
                            Destroy(gameObject);
                        }
                    }else {//Shield off
                        BulletExplosion();
                        //Destruction ship player
                        PlayerController.player.Kill();
                        if(tag != "IEnemyProj") {
                            Destroy(gameObject);
                        }
                    }
                }
            }else if(other.gameObject.tag != "Enemy" && tag != "IEnemyProj") {
                BulletExplosion();
                Destroy(gameObject);
            }
        }else if(tag == "OccamBullet") {
            if(other.gameObject.tag == "Player" && !player.GetInvincible()) {
                //Collision projectile ennemi joueur
                PlayerController.player.SetUntouchable(false);
                if(other.transform.parent != null) {//Enfant player
                    if(PlayerController.player.IsShieldOn()) {//Shield on
                        PlayerController.player.PlayShieldDownAnnonce();
                        BulletExplosion();
                        PlayerController.player.SetShield(false);
                        PlayerController.player.DecreaseCombo(10);
                    }else {//Shield off
                        BulletExplosion();
                        //Destruction ship player
                        PlayerController.player.Kill();
                    }
                }else {//Player à l'origine
                    if(PlayerController.player.IsShieldOn()) {
                        PlayerController.player.PlayShieldDownAnnonce();
                        BulletExplosion();
                        PlayerController.player.SetShield(false);
                        PlayerController.player.DecreaseCombo(10);
                    }else {//Shield off
                        BulletExplosion();
                        //Destruction ship player
                        PlayerController.player.Kill();
                    }
                }
            }else if(other.gameObject.tag != "Enemy") {
                BulletExplosion();
            }
        }
    }

    /// <summary>
    /// Leaves the projectile in place; callers decide whether to destroy it.
    /// </summary>
    private void BulletExplosion() {
        Instantiate(hit, transform.position, Quaternion.Euler(0, 0, 0));
    }

    /// <summary>
    /// Shakes the camera harder than an asteroid hit does (0.3 and 0.08 against 0.25 and 0.05) and
    /// destroys the projectile itself, so callers need no Destroy after it.
    /// </summary>
    private void RocketExplosion(float range) {
        GameObject exp = Instantiate(explosion, transform.position, Quaternion.identity);
        exp.transform.localScale = new Vector3(range, range, range);
        CameraShaker.Shake(0.3f, 0.08f, 1);
        am.Play("RocketExplo");
        Destroy(gameObject);
    }
}
