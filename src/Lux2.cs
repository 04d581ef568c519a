/*
 * Makes the parent Enemy fire fans of one projectile prefab, picking the pattern from the enemy's
 * level flags each time the previous cycle ends. Each cycle shows prepFire if canPrep is set,
 * waits, and sweeps shots one at a time upward from 45 degrees. It then pauses, sweeps back down
 * from 135, and after a cooldown sets canShoot again. Levels one and above add a second shot 5
 * degrees past some shots of each sweep. At level three the enemy also stops two seconds after
 * falling below y 4.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lux2 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    /// <summary>
    /// Pause between the outward sweep and the return sweep.
    /// </summary>
    public float timeBetweenBurst;
    public float cooldown;
    private bool canShoot;
    private bool canMove;
    public GameObject prepFire;
    public bool canPrep;

    private void Start()
    {
        canMove = true;
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        prepFire.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {

        // Flags are tested from level three down and the first one set wins; levels two and three
        // share FireLevel2.
        if (canShoot)
        {
            if (enemy.GetLevelThree())
            {
                StartCoroutine(FireLevel2());
            }
            else if (enemy.GetLevelTwo())
            {
                StartCoroutine(FireLevel2());
            }
            else if (enemy.GetLevelOne())
            {
                StartCoroutine(FireLevel1());
            }
            else
            {
                StartCoroutine(Fire());
            }
        }

        if (enemy.GetLevelThree())
        {
            if (enemy.transform.position.y < 4.5f && canMove)
            {
                StartCoroutine(StopMove());
            }
        }
    }
    public IEnumerator Fire()
    {
        // canShoot is cleared before the first yield, so Update starts no second cycle in the same
        // frame.
        canShoot = false;
        if (canPrep)
        {
            prepFire.SetActive(true);
        }
        yield return new WaitForSeconds(preparingTime);

        for(int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            // Angles grow by 10 per shot from 45, relative to this object's rotation; with
            // shotsByBurst 10 the sweep covers 45 to 135.
            shot1.transform.Rotate(0, 0, 45 + (10 * i));
            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(timeBetweenBurst);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            // The return sweep mirrors the first, falling from 135 by 10 per shot.
            shot1.transform.Rotate(0, 0, 135 - (10 * i));
            yield return new WaitForSeconds(timeBetweenShots);
        }

        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        // The cooldown runs after prepFire is hidden, so the indicator is off between cycles.
        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    public IEnumerator FireLevel1()
    {
        canShoot = false;
        if (canPrep)
        {
            prepFire.SetActive(true);
        }
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            shot1.transform.Rotate(0, 0, 45 + (10 * i));
            // Extra shots sit 5 degrees beyond the main shot for every i except 4 to 6, which
            // leaves the middle of the first sweep single. Example: i=0 adds 50 beside 45.
            if (i <= 3 || i >= 7)
            {
                Projectile shot2 = Instantiate(shot,
                transform.position,
                Quaternion.Euler(0, 0, 90));
                // shot2 takes shot1's position, which is the same spawn point, and this object's
                // rotation.
                shot2.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
                shot2.transform.Rotate(0, 0, 45 + (5 + (10 * i)));
            }
            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(timeBetweenBurst);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            shot1.transform.Rotate(0, 0, 135 - (10 * i));
            // On the way back the single shots are i 3 to 5, and the extras sit at 135 - (5 +
            // 10i), for example 130 for i=0.
            if (i <= 2 || i >= 6)
            {
                Projectile shot2 = Instantiate(shot,
                                                   transform.position,
                                                   Quaternion.Euler(0, 0, 90));
                shot2.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
                shot2.transform.Rotate(0, 0, 135 - (5 + (10 * i)));
            }
            yield return new WaitForSeconds(timeBetweenShots);
        }

        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    public IEnumerator FireLevel2()
    {
        canShoot = false;
        if (canPrep)
        {
            prepFire.SetActive(true);
        }
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            shot1.transform.Rotate(0, 0, 45 + (10 * i));
            // From level two on, only i=6 lacks an extra shot in the first sweep.
            if (i <= 5 || i >= 7)
            {
                Projectile shot2 = Instantiate(shot,
                transform.position,
                Quaternion.Euler(0, 0, 90));
                shot2.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
                shot2.transform.Rotate(0, 0, 45 + (5 + (10 * i)));
            }
            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(timeBetweenBurst);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile shot1 = Instantiate(shot,
                                               transform.position,
                                               Quaternion.Euler(0, 0, 90));
            shot1.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
            shot1.transform.Rotate(0, 0, 135 - (10 * i));
            // In the return sweep only i=3 lacks an extra shot.
            if (i <= 2 || i >= 4)
            {
                Projectile shot2 = Instantiate(shot,
                                                   transform.position,
                                                   Quaternion.Euler(0, 0, 90));
                shot2.transform.SetPositionAndRotation(shot1.transform.position, this.transform.rotation);
                shot2.transform.Rotate(0, 0, 135 - (5 + (10 * i)));
            }
            yield return new WaitForSeconds(timeBetweenShots);
        }

        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    public IEnumerator StopMove()
    {
        // canMove is cleared at once, so the stop is scheduled only once.
        canMove = false;
        yield return new WaitForSeconds(2);
        enemy.speed = 0;
    }
}
