/*
 * Fires bursts of the shot prefab from an enemy's child object and drops extra shots when
 * destroyed, depending on the enemy's level. Update starts Fire whenever canShoot is set; Fire
 * clears the flag at once and sets it again only after the cooldown, so bursts never overlap.
 */
using System.Collections;
using UnityEngine;

public class Veno1 : Projectile
{
    public Projectile shot, level3Shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots, cooldown;
    private bool canShoot;
    private float shootInSeconds;
    public bool level1Explosion;
    private void Start()
    {
        canShoot = true;
        shootInSeconds = 0;
        enemy = GetComponentInParent<Enemy>();
        // On level three the swap also changes what OnDestroy spawns.
        if (enemy.GetLevelThree())
            shot = level3Shot;
    }

    // Update is called once per frame
    private void Update()
    {
        shootInSeconds += Time.deltaTime;

        if (canShoot)
            StartCoroutine(Fire());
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

    /// <summary>
    /// The two checks are independent: an enemy that reports both level one with level1Explosion
    /// set and level two spawns two shots here.
    /// </summary>
    private void OnDestroy()
    {
        if (level1Explosion && enemy.GetLevelOne())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }

        if (enemy.GetLevelTwo())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }
    }
}
