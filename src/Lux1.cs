/*
 * Turns its parent Enemy into a shooter: Update starts one Fire cycle at a time, gated by
 * canShoot, and acts on the enemy's level flags. At level two the enemy is turned toward the
 * player every frame, and at level three it stops two seconds after dropping below y 4.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lux1 : Projectile
{

    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    public bool ifLevelOne; // Only level one is affected
    private bool canShoot;
    private bool canMove;
    public GameObject prepfire;
    public bool canPrep;

    private void Start()
    {
        canShoot = true;
        canMove = true;
        enemy = GetComponentInParent<Enemy>();
        prepfire.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {

        if (canShoot)
        {
            // && binds tighter than ||, so with ifLevelOne off the enemy always fires, and with it
            // on the enemy fires only while its level-one flag is set.
            if (!ifLevelOne || ifLevelOne && enemy.GetLevelOne())
            {
                StartCoroutine(Fire());
            }
        }

        if (enemy.GetLevelTwo())
        {
            enemy.transform.LookAt(PlayerController.player.transform);
            // The fixed extra rotation is applied after LookAt on every frame.
            enemy.transform.Rotate(0, -90, 90);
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
        canShoot = false;
        if (canPrep)
        {
            prepfire.SetActive(true);
        }
        yield return new WaitForSeconds(preparingTime);

        int i = 0;

        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(shot,
                                                    transform.position,
                                                    Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90);
            i++;

            yield return new WaitForSeconds(timeBetweenShots);
        }
        if (canPrep)
        {
            prepfire.SetActive(false);
        }

        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    public IEnumerator StopMove()
    {
        // canMove is cleared at once, so Update starts this only once even though speed changes
        // two seconds later.
        canMove = false;
        yield return new WaitForSeconds(2);
        enemy.speed = 0;
    }
}
