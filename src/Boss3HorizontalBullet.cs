/*
 * Moves a shot along its up axis on every unpaused frame while it fires repeated bursts of another
 * projectile from its position. Fire clears canShoot on entry and sets it again only after the
 * cooldown, so Update never starts a second burst while one is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss3HorizontalBullet : Projectile
{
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
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        // Example: preparingTime 0.5, 3 shots 0.2 s apart and cooldown 1 give 0.5 + 0.6 + 1 = 2.1
        // s per cycle, counting the wait after the last shot.
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile clone1 =
    Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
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
