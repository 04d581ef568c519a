/*
 * Runs two burst patterns side by side from an enemy's child object: quick shots in Fire and slow
 * shots in Fire2. Both start together in Update whenever canShoot is set, and only Fire clears and
 * restores that flag, so Fire's timing sets the pace for both. Level two cancels the enemy's auto
 * destruction and drops Fire's cooldown to zero, level three swaps both prefabs, and destruction
 * drops a shot on level one and unlocks the Veno achievement on level three.
 */
using System.Collections;
using Facepunch.Steamworks;
using UnityEngine;

public class Veno3 : Projectile
{
    public Projectile shot, slowShot, level3QuickShot, level3SlowShot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown;
    public float preparingTime2;
    public int shotsByBurst2;
    public float timeBetweenShots2, cooldown2;
    private bool canShoot;

    private void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelTwo())
        {
            var autodes = enemy.GetComponent<AutoDestruction>();
            autodes.AbortAutoDestruction();
            cooldown = 0;
        }

        if (enemy.GetLevelThree())
        {
            shot = level3QuickShot;
            slowShot = level3SlowShot;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // A new Fire2 starts with every Fire, so if a slow burst lasts longer than Fire's cycle,
        // two slow bursts run at once.
        if (canShoot)
        {
            StartCoroutine(Fire());
            StartCoroutine(Fire2());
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

    public IEnumerator Fire2()
    {
        yield return new WaitForSeconds(preparingTime2);

        for (var i = 0; i < shotsByBurst2; i++)
        {
            var p = Instantiate(slowShot, transform.position, Quaternion.Euler(0f, 0f, 90f));

            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots2);
        }
        yield return new WaitForSeconds(cooldown2);
    }

    void OnDestroy()
    {
        if (enemy.GetLevelOne())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }

        // No life value is checked here, so any destruction at level three triggers the
        // achievement while it is still locked.
        if (enemy.GetLevelThree())
        {
            if (!Client.Instance.Achievements.Find("ACHIEVEMENT_VENO").State)
            {
                Client.Instance.Achievements.Trigger("ACHIEVEMENT_VENO", true);
            }
        }
    }
}
