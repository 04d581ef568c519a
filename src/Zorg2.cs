/*
 * Adds level behaviour to the enemy on the same object: level two blinks its shield, level three
 * fires paired bursts, and level one drops a shot on destruction. Update starts FireLevel3 only on
 * level three and only while canShoot is set, and FireLevel3 holds that flag false until its
 * cooldown ends.
 */
using System.Collections;
using UnityEngine;

public class Zorg2 : Projectile
{
    public Projectile shot;
    public float blinkShieldTime;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown;
    bool canShoot;

    // Start is called before the first frame update
    private void Start()
    {
        enemy = GetComponent<Enemy>();
        canShoot = true;

        if (enemy.GetLevelTwo())
            StartCoroutine(BlinkShield(blinkShieldTime));
    }

    private void Update()
    {
        if (canShoot && enemy.GetLevelThree())
            StartCoroutine(FireLevel3());
    }

    void OnDestroy()
    {
        if (enemy.GetLevelOne())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }
    }

    /// <summary>
    /// The shield is on for 1.5t and off for t, twenty times, so the enemy ends unshielded after
    /// 50t seconds.
    /// </summary>
    private IEnumerator BlinkShield(float t)
    {
        for (var i = 0; i < 20; i++)
        {
            enemy.SetShielded(true);

            yield return new WaitForSeconds(t * 1.5f);

            enemy.SetShielded(false);

            yield return new WaitForSeconds(t);
        }
    }

    public IEnumerator FireLevel3()
    {
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        for (var i = 0; i < shotsByBurst; i++)
        {
            var pl = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            // The pair sits one unit to each side along this object's right axis, for example at
            // (-1, 0) and (1, 0) for an unrotated enemy at the origin.
            pl.transform.SetPositionAndRotation(transform.position - transform.right, transform.rotation);

            var pr = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            pr.transform.SetPositionAndRotation(transform.position + transform.right, transform.rotation);


            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }
}
