/*
 * Moves a shot along its up axis for immobilizationTime seconds, then halts it and keeps turning
 * it toward the player, while it fires bursts of a child projectile the whole time. Update starts
 * Fire whenever canShoot is set, and Fire clears canShoot until its burst and cooldown are over,
 * so only one burst runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss3ElectroBotBullet : Projectile
{
    public float immobilizationTime;
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;

    bool canShoot;

    // Start is called before the first frame update
    void Start()
    {
        canShoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position = transform.position + transform.up * speed;
            if (canShoot)
            {
                StartCoroutine(Fire());
            }
            if (PlayerController.player != null && immobilizationTime <= 0)
            {
                transform.LookAt(PlayerController.player.transform);
                transform.Rotate(0f, -90f, 90f);
            }
        }

        // Once the counter reaches zero the shot stays stopped; while paused deltaTime is 0, so
        // the counter holds.
        if (immobilizationTime <= 0)
        {
            speed = 0;
        }
        else
        {
            immobilizationTime -= Time.deltaTime;
        }




    }

    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile clone1 =
    Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            // Each shot takes this object's current rotation, replacing the Euler(0, 0, 90) it was
            // spawned with.
            clone1.transform.
                SetPositionAndRotation(clone1.transform.position, transform.rotation);
            clone1.transform.Rotate(0, 0, 0);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;

    }
}
