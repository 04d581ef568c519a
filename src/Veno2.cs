/*
 * Fires repeating bursts of the shot prefab, never overlapping, because Fire holds canShoot false
 * until its cooldown ends. The enemy's level changes the pattern: level two cancels its auto
 * destruction and sets the cooldown to one second, level three swaps in the level-three prefab,
 * and level one drops one more shot when this object is destroyed.
 */
using System.Collections;
using UnityEngine;

public class Veno2 : Projectile
{
    public Projectile shot, level3Shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown;
    private bool canShoot;

    private void Start()
    {
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelTwo())
        {
            var autodes = enemy.GetComponent<AutoDestruction>();
            autodes.AbortAutoDestruction();
            cooldown = 1;
        }
        if (enemy.GetLevelThree())
            shot = level3Shot;
    }

    // Update is called once per frame
    private void Update()
    {
        if (canShoot)
            StartCoroutine(Fire());
    }

    public IEnumerator Fire()
    {
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        for (var i = 0; i < shotsByBurst; i++)
        {
            // Each shot is placed at this object with its rotation; the Euler 90 rotation given at
            // spawn is replaced right away.
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));

            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots);
        }

        yield return new WaitForSeconds(cooldown);

        canShoot = true;
    }

    void OnDestroy()
    {
        if (enemy.GetLevelOne())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }
    }

}
