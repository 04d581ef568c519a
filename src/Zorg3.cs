/*
 * Fires bursts from an enemy's child object, with the pattern set by the enemy's level. Update
 * picks FireLevel3 on level three and Fire otherwise, and each clears canShoot until its cooldown
 * ends, so only one burst runs at a time. Level one adds one shot to every burst, level two
 * lengthens the shot's despawn time, and destroying a dead level-three enemy unlocks the Zorg
 * achievement.
 */
using System.Collections;
using Facepunch.Steamworks;
using UnityEngine;

public class Zorg3 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown, levelTwoTime;
    private bool canShoot;

    // Start is called before the first frame update
    private void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();

        if (enemy.GetLevelOne())
            shotsByBurst++;

        if (enemy.GetLevelTwo())
        {
            // The value is written to the referenced shot object, not to spawned copies, so every
            // copy made from it afterwards starts with 5 + levelTwoTime; nothing changes if it has
            // no Zorg3Bullet.
            var subJetscript = shot.GetComponent<Zorg3Bullet>();

            if (subJetscript)
                subJetscript.timeBeforeDespawn = (5.0f + levelTwoTime);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (canShoot)
        {
            if (enemy.GetLevelThree())
                StartCoroutine(FireLevel3());
            else
                StartCoroutine(Fire());
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        for (var i = 0; i < shotsByBurst; i++)
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));

            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    public IEnumerator FireLevel3()
    {
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        // Each step spawns a centre shot and two flankers one unit back along -up and one unit to
        // each side; for an unrotated enemy at the origin they land at (0, 0), (-1, -1) and (1,
        // -1).
        for (var i = 0; i < shotsByBurst; i++)
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));

            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);

            Projectile pl = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            pl.transform.SetPositionAndRotation(p.transform.position - transform.right - transform.up, transform.rotation);


            Projectile pr = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            pr.transform.SetPositionAndRotation(p.transform.position + transform.right - transform.up, transform.rotation);


            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    void OnDestroy()
    {
        if (enemy.GetLevelThree() && enemy.GetLife() <= 0)
        {
            // Only a kill brings life to 0, not a scene unload. The Zorg achievement is triggered
            // only if it is not already unlocked.
            if(!Client.Instance.Achievements.Find("ACHIEVEMENT_ZORG").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_ZORG", true);
            }
        }
    }
}
