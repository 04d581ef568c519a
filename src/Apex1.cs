/*
 * Drives an enemy weapon that fires timed bursts. Update starts a firing coroutine whenever
 * canShoot is set, and the coroutine clears it at once so only one burst cycle runs at a time. The
 * owning Enemy's level flags choose the pattern: level three adds an angled second shot on each
 * step, and level two turns the enemy toward the player except while a burst clears canMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Apex1 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    public float level1SpeedDown;
    public bool left;

    /// <summary>
    /// Cleared before the coroutine's first yield, so the Update that starts a cycle cannot start a
    /// second one in the same frame.
    /// </summary>
    private bool canShoot;
    private bool canMove;
    public GameObject prepFire;
    public bool canPrep;

    void Start()
    {
        canShoot = true;
        canMove = true;
        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelOne())
        {
            enemy.speed -= level1SpeedDown;
        }
        prepFire.SetActive(false);
    }

    void Update()
    {
        if (canShoot)
        {
            if (enemy.GetLevelThree())
            {
                StartCoroutine(FireLevel3());
            }
            else
            {
                StartCoroutine(Fire());
            }
        }
        if (enemy.GetLevelTwo() && canMove)
        {
            enemy.transform.LookAt(PlayerController.player.transform);
            // Turns the LookAt result so the sprite faces the player; it keeps running during
            // preparingTime and stops only once the burst begins.
            enemy.transform.Rotate(0, -90f, 90f);
        }
    }

    /// <summary>
    /// One cycle lasts preparingTime + shotsByBurst × timeBetweenShots + cooldown, e.g. 1 + 3 × 0.2
    /// + 2 = 3.6 s, because the wait after the last shot also counts.
    /// </summary>
    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        if(canPrep)
        {
            prepFire.SetActive(true);
        }
        canMove = false;
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            // Replaces the spawn rotation with this weapon's rotation and then turns it 90° about
            // local z, so each shot follows the weapon's current heading.
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        canMove = true;
        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }

    public IEnumerator FireLevel3()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        if (canPrep)
        {
            prepFire.SetActive(true);
        }
        canMove = false;
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            Projectile p1 = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p1.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            // The second shot is turned 65° or 115° instead of 90°, which places it 25° to one
            // side of the main shot; left chooses the side.
            if(left)
            {
                p1.transform.Rotate(0, 0, 65f);
            }
            else
            {
                p1.transform.Rotate(0, 0, 115f);
            }
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        canMove = true;
        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }

}
