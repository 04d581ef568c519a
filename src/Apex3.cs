/*
 * Runs the same burst cycle as Apex2, but on level three it adds a side burst on every cycle, from
 * level2LeftShot when leftCannon is set and from level2RightShot otherwise. Fire alone clears and
 * restores canShoot, so the side coroutine runs in step with it on the same timing. OnDestroy
 * reads the enemy's level flags through the Facepunch.Steamworks client. AutoDestruction calls
 * SetLevelThree(false) before destroying, so a timed self-destruction does not reach the
 * achievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facepunch.Steamworks;

public class Apex3 : Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;
    public Projectile level2LeftShot;
    public Projectile level2RightShot;
    public bool leftCannon;
    public float level1SpeedDown;

    private bool canShoot;
    private bool canMove;
    public GameObject prepFire;
    public bool canPrep;

    void Start()
    {
        canShoot = true;
        canMove = true;
        // Sets the inherited enemy field from this object or its parents; Update and OnDestroy
        // both depend on it.
        enemy = GetComponentInParent<Enemy>();
        if (enemy.GetLevelOne())
        {
            enemy.speed -= level1SpeedDown;
        }
        prepFire.SetActive(false);
    }

    void Update()
    {
        if (canShoot)
        {
            if (enemy.GetLevelThree())
            {
                if (leftCannon)
                {
                    StartCoroutine(FireLeft());
                }
                else
                {
                    StartCoroutine(FireRight());
                }
            }
            // The side burst above is an addition; the main burst starts on every cycle regardless
            // of level.
            StartCoroutine(Fire());

        }
        if (enemy.GetLevelTwo() && canMove)
        {
            enemy.transform.LookAt(PlayerController.player.transform);
            // Re-aims every frame outside bursts; after LookAt, the -90° y turn and 90° z turn
            // line up the sprite.
            enemy.transform.Rotate(0, -90f, 90f);
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        if (canPrep)
        {
            prepFire.SetActive(true);
        }
        canMove = false;
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        canMove = true;
        if (canPrep)
        {
            prepFire.SetActive(false);
        }
        yield return new WaitForSeconds(cooldown);
        // canShoot comes back only here, so the cooldown sets how often both the main and the side
        // bursts repeat.
        canShoot = true;
    }

    public IEnumerator FireLeft()
    {
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(level2LeftShot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        // Keeps the coroutine alive through the cooldown but gates nothing.
        yield return new WaitForSeconds(cooldown);
    }

    public IEnumerator FireRight()
    {
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p = Instantiate(level2RightShot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, 90f);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        yield return new WaitForSeconds(cooldown);
    }

    /// <summary>
    /// Killing the enemy (its life brought to 0) while on level three unlocks the Steam achievement,
    /// checked first so an unlocked one is not triggered again. A scene unload leaves life above 0.
    /// </summary>
    private void OnDestroy()
    {
        if(enemy.GetLevelThree() && enemy.GetLife() <= 0 &&! Client.Instance.Achievements.Find("ACHIEVEMENT_APEX").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_APEX", true);
        }
    }
}
