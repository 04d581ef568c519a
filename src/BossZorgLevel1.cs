/*
 * Fires timed bursts until the object destroys itself after timeBeforeDespawn seconds, which also
 * ends any burst in progress. Each cycle waits preparingTime, spawns shotsByBurst shots
 * timeBetweenShots apart, then waits for cooldown before Update may start the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossZorgLevel1 : Projectile
{
    public float timeBeforeDespawn;
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;

    private bool canShoot;


    void Start()
    {
        StartCoroutine(Despawn());
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
        canShoot = true;

    }

    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
    }

    public IEnumerator Despawn()
    {
        yield return new WaitForSeconds(timeBeforeDespawn);
        Destroy(gameObject);
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p1 = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p1.transform.SetPositionAndRotation(p1.transform.position, transform.rotation);
            // The spawn rotation is replaced by this object's rotation and then turned 180° about
            // local z.
            p1.transform.Rotate(0, 0, 180);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }

}
