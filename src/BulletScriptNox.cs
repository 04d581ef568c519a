/*
 * Drives the firing, shielding and side-to-side movement of the Nox enemy variants; Nox1, Nox2 and
 * Nox3 find their Enemy through GetComponentInParent and read its level flags. Each Update starts
 * a firing coroutine whenever a ready flag is set, and the coroutine clears that flag before its
 * first wait and sets it again only after the burst and cooldown, so each flag drives one cycle at
 * a time. Nox1, Nox2 and Nox3 wait for StartShooting before their main burst. The second, aimed
 * cycle of Nox2 and Nox3 and the Nox3SubEmitter cycle start on their own. The level flags choose
 * lateral movement, extra aimed shots, the shot prefab and a one-time shield.
 */
using System.Collections;
using UnityEngine;

public class Nox:Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    /// <summary>
    /// Ready flag for the main burst, shared by Update and Fire in each subclass.
    /// </summary>
    protected bool canShoot;

    public float levelOneShieldTimer;
    /// <summary>
    /// Set the first time the shield is granted and never cleared, so the shield is given at most
    /// once per instance.
    /// </summary>
    protected bool gotShield;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// The subclasses set canShoot to false in Start, so this call is what starts their first main
    /// burst.
    /// </summary>
    public void StartShooting()
    {
        canShoot = true;
    }

}
public class Nox1: Nox
{
    public float lateralSpeed;
    public Projectile level3Shot;

    /// <summary>
    /// Either 1 or -1; multiplies the lateral step and flips sign at the edges.
    /// </summary>
    private float dir;
    private bool canMove;

    public GameObject prepFire;
    public bool canPrep;


    // Use this for initialization
    void Start()
    {
        dir = 1;
        canShoot = false;
        gotShield = false;

        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelTwo())
        { canMove = true; }
        else { canMove = false; }

        // The prepare effect starts hidden and is shown only while Fire is preparing and shooting.
        prepFire.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // StartCoroutine runs Fire up to its first yield at once, so canShoot is already false
        // when Update returns and no second coroutine starts next frame.
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
        // Fires once, when a level one enemy first drops below y 4.8; the shield lasts
        // levelOneShieldTimer seconds.
        if(enemy.transform.position.y < 4.8 && enemy.GetLevelOne() && !gotShield)
        {
            gotShield = true;
            StartCoroutine(GetEnemyShield());
        }
        // The step is per frame, not scaled by deltaTime; lateralSpeed 5 moves 0.05 units a frame.
        // The deltaTime check skips movement while time is stopped.
        if (canMove && Time.deltaTime > 0)
        {
            enemy.transform.position += (lateralSpeed * dir) * 0.01f*Vector3.right;
            // Flips direction once x reaches ±4.5; an overshoot is undone by the reversed steps
            // that follow.
            if(enemy.transform.position.x >= 4.5f || enemy.transform.position.x <= -4.5f)
            {
                dir = dir * (-1);
            }
        }
    }

    public IEnumerator Fire()
    {
        // Must stay before the first yield, or Update would start a new Fire each frame during the
        // wait.
        canShoot = false;
        if (canPrep)
        { prepFire.SetActive(true); }
        yield return new WaitForSeconds(preparingTime);

        // One cycle lasts preparingTime + shotsByBurst × timeBetweenShots + cooldown: 1 + 3 × 0.2
        // + 2 = 3.6 s.
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            // The final rotation is the emitter's rotation turned 90 degrees about its z axis,
            // whatever the Euler argument to Instantiate.
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90);
            yield return new WaitForSeconds(timeBetweenShots);

        }
        if (canPrep)
        { prepFire.SetActive(false); }
        yield return new WaitForSeconds(cooldown);
        // Level three adds one aimed shot and a further wait of half the cooldown; in the example
        // above the cycle grows from 3.6 s to 4.6 s.
        if(enemy.GetLevelThree())
        {
            Projectile homing = Instantiate(level3Shot, transform.position, Quaternion.identity);
            Vector3 playerDirection = Vector3.Normalize(PlayerController.player.transform.position - transform.position);
            // LookAt points the shot's forward axis at the player's position at this moment, and
            // the Rotate that follows turns it from there.
            homing.transform.LookAt(PlayerController.player.transform.position);
            homing.transform.Rotate(0, 90, 90);
            yield return new WaitForSeconds(cooldown/2);
        }

        canShoot = true;
    }

    public IEnumerator GetEnemyShield()
    {
        enemy.SetShielded(true);
        yield return new WaitForSeconds(levelOneShieldTimer);
        enemy.SetShielded(false);

    }
}
public class Nox2 : Nox
{
    public float lateralSpeed;
    public Projectile level3Shot;
    public float preparingTime2;
    public int shotsByBurst2;
    public float timeBetweenShots2;
    public float cooldown2;
    protected bool canShoot2;

    private float dir;
    private bool canMove;

    public GameObject prepFire;
    public bool canPrep;
    // Use this for initialization
    void Start()
    {
        dir = 1;
        canShoot = false;
        // The aimed cycle starts ready, so at level three Fire2 begins without StartShooting.
        canShoot2 = true;

        gotShield = false;

        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelTwo())
        { canMove = true; }
        else { canMove = false; }

        prepFire.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
        // Fire2 runs alongside Fire with its own timing fields and flag.
        if(enemy.GetLevelThree() && canShoot2)
        { 
        StartCoroutine(Fire2());
        }
        if (enemy.transform.position.y < 4.8 && enemy.GetLevelOne() && !gotShield)
        {
            gotShield = true;
            StartCoroutine(GetEnemyShield());
        }
        if (canMove && Time.deltaTime > 0)
        {
            enemy.transform.position += (lateralSpeed * dir) * 0.01f * Vector3.right;
            if (enemy.transform.position.x >= 4.5f || enemy.transform.position.x <= -4.5f)
            {
                dir = dir * (-1);
            }
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        if (canPrep)
        { prepFire.SetActive(true); }
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90);
            yield return new WaitForSeconds(timeBetweenShots);

        }
        if (canPrep)
        { prepFire.SetActive(false); }

        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
    public IEnumerator Fire2()
    {
        canShoot2 = false;
        yield return new WaitForSeconds(preparingTime2);
        
        for (int i = 0; i < shotsByBurst2; i++)
        {
            Projectile homing = Instantiate(level3Shot, transform.position, Quaternion.identity);
            Vector3 playerDirection = Vector3.Normalize(PlayerController.player.transform.position - transform.position);
            homing.transform.LookAt(PlayerController.player.transform.position);
            homing.transform.Rotate(0, 90, 90);
            yield return new WaitForSeconds(timeBetweenShots2);

        }

        yield return new WaitForSeconds(cooldown2);
        canShoot2 = true;
    }

    public IEnumerator GetEnemyShield()
    {
        enemy.SetShielded(true);
        yield return new WaitForSeconds(levelOneShieldTimer);
        enemy.SetShielded(false);
    }

}
public class Nox3 : Nox
{
    public Projectile level2Shot;
    public Projectile level3Shot;
    public float preparingTime2;
    public int shotsByBurst2;
    public float timeBetweenShots2;
    public float cooldown2;
    protected bool canShoot2;


    public GameObject prepFire;
    public bool canPrep;
    // Use this for initialization
    void Start()
    {
        canShoot = false;
        canShoot2 = true;

        gotShield = false;

        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelTwo())
        {
            // At level two the burst uses the level2Shot prefab for the rest of this object's
            // life.
            shot = level2Shot;
        }

        prepFire.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
        if (enemy.GetLevelThree() && canShoot2)
        {
            StartCoroutine(Fire2());
        }
        if (enemy.transform.position.y < 4.8 && enemy.GetLevelOne() && !gotShield)
        {
            gotShield = true;
            StartCoroutine(GetEnemyShield());
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        if (canPrep)
        { prepFire.SetActive(true); }
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90);
            yield return new WaitForSeconds(timeBetweenShots);

        }
        if (canPrep)
        { prepFire.SetActive(false); }

        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
    public IEnumerator Fire2()
    {
        canShoot2 = false;
        yield return new WaitForSeconds(preparingTime2);

        for (int i = 0; i < shotsByBurst2; i++)
        {
            Projectile homing = Instantiate(level3Shot, transform.position, Quaternion.identity);
            Vector3 playerDirection = Vector3.Normalize(PlayerController.player.transform.position - transform.position);
            homing.transform.LookAt(PlayerController.player.transform.position);
            homing.transform.Rotate(0, 90, 90);
            yield return new WaitForSeconds(timeBetweenShots2);

        }

        yield return new WaitForSeconds(cooldown2);
        canShoot2 = true;
    }

    public IEnumerator GetEnemyShield()
    {
        enemy.SetShielded(true);
        yield return new WaitForSeconds(levelOneShieldTimer);
        enemy.SetShielded(false);
    }

    private void OnDestroy()
    {
        // Grants the Nox achievement when a level three Nox3 is killed (life brought to 0, which a
        // scene unload does not do), only if it is not already unlocked.
        if (enemy.GetLevelThree() && enemy.GetLife() <= 0 && Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_NOX").State == false)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_NOX", true);
        }
    }
}
/// <summary>
/// Fires the same kind of burst as the Nox variants, but starts at once and does not read any
/// Enemy.
/// </summary>
public class Nox3SubEmitter: Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    private bool canShoot;
    // Use this for initialization
    void Start()
    {
        canShoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            // No extra Rotate here, so shots keep exactly the emitter's rotation.
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            yield return new WaitForSeconds(timeBetweenShots);

        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
}
