/*
 * Runs the Occam enemy's bursts along its straight trajectory and its level effects. Update
 * restarts Fire whenever canShoot is set, and Fire clears the flag before waiting so only one
 * burst runs at a time.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Occam enemy. At level one it turns toward the player, at level two it can explode when
/// killed, and at level three it spawns a child that fires upward.
/// </summary>
public class Occam1 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;

    public float level1Timer;
    public GameObject level2Explosion;
    public bool level2CanExplode;

    public GameObject level3BulletUp;

    private bool dirChange;
    private bool canShoot;


    public GameObject prepFire;
    public bool canPrep;

    // Use this for initialization
    void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();

        dirChange = false;
        // The upward child is spawned only when the enemy is level three and level2CanExplode is
        // set; it is parented to the enemy so it moves with it.
        if (enemy.GetLevelThree() && level2CanExplode)
        {
            GameObject subBullet = Instantiate(level3BulletUp, enemy.transform.position, Quaternion.identity, enemy.transform);
            var subBulletScript = subBullet.GetComponent<OccamSubBulletUp>();
            subBulletScript.SetEnemy(enemy);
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
        // Triggers once, the first time a level one enemy drops below y 5.
        if (enemy.transform.position.y < 5 && enemy.GetLevelOne() && !dirChange)
        {
            dirChange = true;
            StartCoroutine(FollowPlayer());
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
            yield return new WaitForSeconds(timeBetweenShots);

        }

        yield return new WaitForSeconds(cooldown);
        // The prepare effect is cleared only after the cooldown and shown again as the next Fire
        // starts, so it stays lit for nearly the whole cycle.
        if (canPrep)
        { prepFire.SetActive(false); }
        canShoot = true;
    }


    private IEnumerator FollowPlayer()
    {
        yield return new WaitForSeconds(level1Timer);
        // A unit vector toward where the player is at this moment; the player is not tracked after
        // this.
        enemy.trajectory = Vector3.Normalize(PlayerController.player.transform.position - transform.position);
    }

    private void OnDestroy()
    {
        // A life of 0 or less tells a kill apart from other destruction, so the explosion spawns
        // only when a level two enemy is killed.
        if (enemy.GetLevelTwo() && level2CanExplode && enemy.GetLife() <= 0)
        {
            Instantiate(level2Explosion, enemy.transform.position, Quaternion.identity);
        }
    }

}
