/*
 * Drives an enemy's shooting and level extras from a child object of that enemy. Update starts a
 * Fire burst whenever canShoot is set, and Fire clears the flag first and restores it after the
 * cooldown, so one burst runs at a time. On level one, once the enemy drops below y = 5, its
 * trajectory is turned toward the player once after level1Timer. With level2CanExplode, level
 * three adds up and down sub-bullets at start and level two spawns an explosion when the enemy
 * dies.
 */
using System.Collections;
using Facepunch.Steamworks;
using UnityEngine;

public class Occam2 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown, level1Timer;
    private bool dirChange;
    public GameObject level2Explosion;
    public bool level2CanExplode;

    // Level 3
    public GameObject level3BulletUp, level3BulletDown;


    public GameObject prepFire;
    public bool canPrep;
    bool canShoot;

    private void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        dirChange = false;
        // Sub-bullets are parented to the enemy so they move with it, and each is given the enemy
        // through SetEnemy.
        if (enemy.GetLevelThree() && level2CanExplode)
        {
            var goSubBulletUp = Instantiate(level3BulletUp, enemy.transform.position, Quaternion.identity, enemy.transform);
            var subup = goSubBulletUp.GetComponent<OccamSubBulletUp>();
            subup.SetEnemy(enemy);
        }

        if (enemy.GetLevelThree() && level2CanExplode)
        {
            var goSubBulletDown = Instantiate(level3BulletDown, enemy.transform.position, Quaternion.identity, enemy.transform);
            var subdown = goSubBulletDown.GetComponent<OccamSubBulletDown>();
            subdown.SetEnemy(enemy);
        }

        prepFire.SetActive(false);
    }
    private void Update()
    {
        if (canShoot)
            StartCoroutine(Fire());

        if (enemy.transform.position.y < 5 && enemy.GetLevelOne() && !dirChange)
        {
            dirChange = true;
            StartCoroutine(FollowPlayer());
        }
    }

    /// <summary>
    /// Timing example: preparingTime 1, three shots 0.2 s apart and cooldown 2 give shots at 1.0,
    /// 1.2 and 1.4 s, and a new burst starts at 3.6 s.
    /// </summary>
    public IEnumerator Fire()
    {
        canShoot = false;

        if(canPrep)
            prepFire.SetActive(true);

        yield return new WaitForSeconds(preparingTime);

        for (var i = 0; i < shotsByBurst; i++)
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));

            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(cooldown);

        if (canPrep)
            prepFire.SetActive(false);

        canShoot = true;
    }

    private IEnumerator FollowPlayer()
    {
        yield return new WaitForSeconds(level1Timer);
        // The direction runs from this object to the player and is normalized, so trajectory gets
        // unit length.
        enemy.trajectory = (PlayerController.player.transform.position - transform.position).normalized;
    }

    private void OnDestroy()
    {
        if (enemy.GetLevelTwo() && level2CanExplode && enemy.GetLife() <= 0)
        {
            Instantiate(level2Explosion, enemy.transform.position, Quaternion.identity);
        }
    }
}
