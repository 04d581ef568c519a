/*
 * Runs an enemy's burst fire from a child object: Update starts Fire whenever canShoot is set, and
 * Fire holds the flag false until its cooldown ends, so bursts never overlap. On level one, once
 * the enemy is below y = 5, its trajectory is turned toward the player once after level1Timer.
 * With level2CanExplode, level three adds up and down sub-bullets at start and level two spawns an
 * explosion on death. Destroying a level-three enemy with no life left also unlocks the Occam
 * achievement through the Steam client.
 */
using System.Collections;
using Facepunch.Steamworks;
using UnityEngine;

public class Occam3 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown, level1Timer;
    private bool dirChange;
    public GameObject level2Explosion;
    public bool level2CanExplode;

    // Level 3
    public GameObject level3BulletUp, level3BulletDown, level3BulletLeft, level3BulletRight;
    private bool canShoot;

    public GameObject prepFire;
    public bool canPrep;

    private void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        dirChange = false;

        // Both sub-bullets need level three and level2CanExplode; each is parented to the enemy
        // and receives it through SetEnemy.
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
    /// canShoot is cleared before the first yield, so Update cannot start a second burst while this
    /// one waits; with shotsByBurst at zero only preparingTime plus cooldown pass.
    /// </summary>
    public IEnumerator Fire()
    {
        canShoot = false;

        if (canPrep)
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
        // The direction runs from this object, not the enemy root, to the player, and is
        // normalized to unit length.
        enemy.trajectory = (PlayerController.player.transform.position - transform.position).normalized;
    }

    private void OnDestroy()
    {
        // The explosion is spawned at the enemy's position with no parent, so it remains after the
        // enemy is gone.
        if (enemy.GetLevelTwo() && level2CanExplode && enemy.GetLife() <= 0)
        {
            Instantiate(level2Explosion, enemy.transform.position, Quaternion.identity);
        }

        // Only a kill brings life to 0, not a scene unload. Triggering is skipped when the
        // achievement is already unlocked, so no repeat unlock is sent.
        if (enemy.GetLevelThree() && enemy.GetLife() <= 0 && !Client.Instance.Achievements.Find("ACHIEVEMENT_OCCAM").State)
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_OCCAM", true);
    }
}
