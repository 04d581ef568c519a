/*
 * Fires the same timed bursts as Apex1 on every cycle, and on level three adds a side burst from
 * level2LeftShot or level2RightShot. The private left flag starts true and flips at the end of
 * each Fire cycle. A leftCannon instance therefore adds its side burst on cycles one, three, five
 * and so on, and a right-cannon instance on cycles two, four and so on. FireLeft and FireRight
 * never touch canShoot or canMove, so only Fire gates the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Apex2 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    public Projectile level2LeftShot;
    public Projectile level2RightShot;
    public bool leftCannon;
    public float level1SpeedDown;

    private bool canShoot;
    private bool canMove;
    private bool left;
    public GameObject prepFire;
    public bool canPrep;

    void Start()
    {
        canShoot = true;
        canMove = true;
        left = true;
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
                if (left && leftCannon)
                {
                    StartCoroutine(FireLeft());
                }
                else if (!left && !leftCannon)
                {
                    StartCoroutine(FireRight());
                }
            }
            // Starts on every cycle, whatever the level. A side coroutine started above runs
            // alongside it with the same preparingTime and timeBetweenShots, so side shots appear
            // at the same moments as the main ones.
            StartCoroutine(Fire());
        }
        if (enemy.GetLevelTwo() && canMove)
        {
            enemy.transform.LookAt(PlayerController.player.transform);
            enemy.transform.Rotate(0, -90f, 90f);
        }
    }

    public IEnumerator Fire()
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
        // Flipped in the same resumption that sets canShoot, so the next Update already sees the
        // new side when it starts the next cycle.
        left = !left;
    }

    public IEnumerator FireLeft()
    {
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(level2LeftShot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        // Only delays the end of this coroutine; nothing waits on it.
        yield return new WaitForSeconds(cooldown);
    }

    public IEnumerator FireRight()
    {
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(level2RightShot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        yield return new WaitForSeconds(cooldown);
    }

}
