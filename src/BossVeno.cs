/*
 * Runs a boss's entry and its repeating attack cycle. Update slides the object down until y
 * reaches 2.5, snaps it to (0, 2.5, 0), then starts the Fire coroutine. Fire clears canShoot
 * before its first wait and sets it again at its end, so a new cycle starts only after the
 * previous one finishes. Each cycle runs three bursts in order; each burst picks its prefabs from
 * the boss's current life as a share of the max life read in Start, and spawns Projectile and
 * Enemy copies at the canons' positions and rotations. Turn spins the object a given number of
 * full turns, and OnDestroy grants unlocks and an achievement once life is at or below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs a Boss component on the same GameObject: Start caches it, and both Fire and OnDestroy
/// query its life.
/// </summary>
public class BossVeno : MonoBehaviour
{
    /// <summary>
    /// Projectile prefabs; Fire reads index 0 and index 1, so at least two entries are needed.
    /// </summary>
    public Projectile[] shots = null;
    /// <summary>
    /// Enemy prefabs that Fire reads at indexes 0 through 13, so at least 14 entries are needed;
    /// the index used depends on the burst, the life band and the step within the burst.
    /// </summary>
    public Enemy[] summons = null;

    /// <summary>
    /// Seconds waited at the start of each Fire cycle, before the first burst.
    /// </summary>
    public float preparingTime;

    /// <summary>
    /// Step counts for bursts 0, 1 and 2; a value of 0 or less skips that burst's loop, but its
    /// cooldown wait still runs.
    /// </summary>
    public int[] shotsByBurst = null;
    /// <summary>
    /// Seconds waited after each step of bursts 0, 1 and 2; the wait also follows the last step,
    /// before the cooldown.
    /// </summary>
    public float[] timeBetweenShots = null;
    /// <summary>
    /// Seconds waited once after bursts 0, 1 and 2.
    /// </summary>
    public float[] cooldown = null;

    public float preparingMoveTime;

    public float[] moveCooldown = null;
    public float[] movementLimits = null;
    /// <summary>
    /// Only index 0 is read: each frame of the entry descent moves down by half of it, with no
    /// deltaTime factor, so the step is per frame rather than per second.
    /// </summary>
    public float[] movementSpeeds = null;

    /// <summary>
    /// Spawn points whose positions and rotations Fire copies: 0 to 4 fire projectiles, 5 and 6
    /// spawn paired enemies, 7 and 8 spawn extra enemies in burst 1, and 9 to 13 spawn the enemies
    /// of burst 2, so 14 entries are needed.
    /// </summary>
    public GameObject[] canons = null;

    /// <summary>
    /// While true, Update starts a Fire cycle; Fire clears it at once and sets it again only when
    /// the cycle ends.
    /// </summary>
    private bool canShoot;
    private bool canShootStart;
    /// <summary>
    /// Becomes true once the descent ends, so the snap and the first arming of canShoot happen only
    /// once.
    /// </summary>
    private bool started;

    private Boss boss;
    /// <summary>
    /// Every life threshold in Fire is a percentage of this value.
    /// </summary>
    private float bossMaxLife;

    void Start()
    {
        boss = GetComponent<Boss>();
        // Read once here, so a later change to boss.maxLife does not move the thresholds.
        bossMaxLife = boss.maxLife;
        // Starts false so no attack cycle begins during the descent.
        canShoot = false;
        started = false;
        boss.PlaySound();
    }

    void Update()
    {
        // StartCoroutine runs Fire synchronously up to its first yield, so canShoot is already
        // false when this call returns and the next frame does not start a second cycle.
        if (canShoot)
        {
            StartCoroutine(Fire());
        }

        // Descent phase: runs only while started is false and the object is above y 2.5.
        if (transform.position.y > 2.5f && !started)//desce
        {
            transform.position += Vector3.down * (movementSpeeds[0] / 2);
        }
        else if (!started)
        {
            // The snap sets x and z to 0 as well and removes the overshoot of the last step.
            // Example: with movementSpeeds[0] = 0.8, y goes from 2.6 to 2.2, and the next frame
            // snaps it to 2.5.
            transform.position = new Vector3(0, 2.5f, 0);
            canShoot = true;
            started = true;
        }
    }

    /// <summary>
    /// One attack cycle: preparing wait, then bursts 0, 1 and 2, then re-arming. Life is read again
    /// before each burst, so damage taken during one burst only affects the bursts that follow.
    /// </summary>
    public IEnumerator Fire()
    {
        // Must stay before the first yield; Update relies on it being cleared within the
        // StartCoroutine call.
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        int i = 0;

        // Burst 0, lowest band: life at or below 30% of max. Example with max life 200: life of 60
        // or less lands here, 61 to 120 goes to the next branch, and above 120 goes to the last.
        if (boss.GetLife() <= (bossMaxLife * 30) / 100)
        {
            // Every third step (i = 0, 3, 6, ...) spawns two summons[1]; the other steps fire
            // shots[1] from canons 0 to 4. With shotsByBurst[0] = 5, summons come at steps 0 and 3
            // and volleys at 1, 2 and 4.
            while (i < shotsByBurst[0])
            {
                if (i % 3 == 0)
                {
                    // The Euler(0, 0, 90) rotation passed to Instantiate is replaced by the
                    // canon's rotation on the next line. Rotate then turns the enemy 180 degrees
                    // about its own z axis, so it faces opposite to the canon.
                    Enemy m = Instantiate(summons[1], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    m.transform.SetPositionAndRotation(m.transform.position, canons[5].transform.rotation);
                    m.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[1], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else
                {
                    // Each projectile takes its canon's position and rotation; the 90 degree
                    // rotation given to Instantiate is overwritten straight away.
                    Projectile p = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                // Runs after every step including the last, so the burst lasts shotsByBurst[0]
                // times timeBetweenShots[0], plus cooldown[0].
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            // Runs once after the loop, even when shotsByBurst[0] is 0.
            yield return new WaitForSeconds(cooldown[0]);
        }
        else if (boss.GetLife() <= (bossMaxLife * 60) / 100)
        {
            while (i < shotsByBurst[0])
            {
                // i % 3 picks the step: 0 spawns a summons[0] pair, 1 fires a shots[0] volley, and
                // 2 fires a shots[1] volley.
                if (i % 3 == 0)
                {
                    Enemy m = Instantiate(summons[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    m.transform.SetPositionAndRotation(m.transform.position, canons[5].transform.rotation);
                    m.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else if (i % 3 == 1)
                {
                    Projectile p = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }
                else
                {
                    Projectile p = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        else
        {
            // Above 60% of max life: a summons[0] pair on every third step and a shots[0] volley
            // on all the others.
            while (i < shotsByBurst[0])
            {
                if (i % 3 == 0)
                {
                    Enemy m = Instantiate(summons[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    m.transform.SetPositionAndRotation(m.transform.position, canons[5].transform.rotation);
                    m.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else
                {
                    Projectile p = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }

        // Burst 1 checks life again, so a boss that crossed a threshold during burst 0 switches
        // band here.
        if (boss.GetLife() <= (bossMaxLife * 30) / 100)
        {
            // Reset because i still holds burst 0's final step count.
            i = 0;

            // Lowest band: a summons[7] pair when i % 3 is 0; when it is 1, a shots[1] volley plus
            // summons[5] at canon 7 and summons[6] at canon 8; otherwise a plain shots[1] volley.
            while (i < shotsByBurst[1])
            {
                if (i % 3 == 0)
                {
                    Enemy n = Instantiate(summons[7], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    n.transform.SetPositionAndRotation(n.transform.position, canons[5].transform.rotation);
                    n.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[7], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else if (i % 3 == 1)
                {
                    Projectile p = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);

                    Enemy o1 = Instantiate(summons[5], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                    o1.transform.SetPositionAndRotation(o1.transform.position, canons[7].transform.rotation);
                    o1.transform.Rotate(0, 0, 180);

                    Enemy o2 = Instantiate(summons[6], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
                    o2.transform.SetPositionAndRotation(o2.transform.position, canons[8].transform.rotation);
                    o2.transform.Rotate(0, 0, 180);
                }
                else
                {
                    Projectile p = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else if (boss.GetLife() <= (bossMaxLife * 60) / 100)
        {
            i = 0;

            while (i < shotsByBurst[1])
            {
                if (i % 3 == 0)
                {
                    Enemy n = Instantiate(summons[7], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    n.transform.SetPositionAndRotation(n.transform.position, canons[5].transform.rotation);
                    n.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[7], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else if (i % 3 == 1)
                {
                    Projectile p = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);

                    Enemy o1 = Instantiate(summons[3], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                    o1.transform.SetPositionAndRotation(o1.transform.position, canons[7].transform.rotation);
                    o1.transform.Rotate(0, 0, 180);

                    Enemy o2 = Instantiate(summons[4], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
                    o2.transform.SetPositionAndRotation(o2.transform.position, canons[8].transform.rotation);
                    o2.transform.Rotate(0, 0, 180);
                }
                else
                {
                    Projectile p = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else
        {
            // Above 60%: a summons[2] pair, then a shots[0] volley with summons[3] and summons[4],
            // then a plain shots[0] volley.
            i = 0;

            while (i < shotsByBurst[1])
            {
                if (i % 3 == 0)
                {
                    Enemy m = Instantiate(summons[2], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    m.transform.SetPositionAndRotation(m.transform.position, canons[5].transform.rotation);
                    m.transform.Rotate(0, 0, 180);

                    Enemy e = Instantiate(summons[2], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                    e.transform.SetPositionAndRotation(e.transform.position, canons[6].transform.rotation);
                    e.transform.Rotate(0, 0, 180);
                }
                else if (i % 3 == 1)
                {
                    Projectile p = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);

                    Enemy o1 = Instantiate(summons[3], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                    o1.transform.SetPositionAndRotation(o1.transform.position, canons[7].transform.rotation);
                    o1.transform.Rotate(0, 0, 180);

                    Enemy o2 = Instantiate(summons[4], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
                    o2.transform.SetPositionAndRotation(o2.transform.position, canons[8].transform.rotation);
                    o2.transform.Rotate(0, 0, 180);
                }
                else
                {
                    Projectile p = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    p.transform.SetPositionAndRotation(p.transform.position, canons[0].transform.rotation);

                    Projectile o = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    o.transform.SetPositionAndRotation(o.transform.position, canons[1].transform.rotation);

                    Projectile pp = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    pp.transform.SetPositionAndRotation(pp.transform.position, canons[2].transform.rotation);

                    Projectile ppp = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    ppp.transform.SetPositionAndRotation(ppp.transform.position, canons[3].transform.rotation);

                    Projectile pppp = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    pppp.transform.SetPositionAndRotation(pppp.transform.position, canons[4].transform.rotation);
                }

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }

        // Burst 2 uses a single 50% threshold. With max life 200, life of 100 or less uses summons
        // 9, 11 and 13, and life above 100 uses summons 8, 10 and 12.
        if (boss.GetLife() <= (bossMaxLife * 50) / 100)
        {
            i = 0;

            // Each step spawns five enemies, at canons 9 and 10, canons 11 and 12, and canon 13,
            // with no i % 3 pattern.
            while (i < shotsByBurst[2])
            {
                Enemy btE1 = Instantiate(summons[9], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
                btE1.transform.SetPositionAndRotation(btE1.transform.position, canons[9].transform.rotation);
                btE1.transform.Rotate(0, 0, 180);

                Enemy btE2 = Instantiate(summons[9], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
                btE2.transform.SetPositionAndRotation(btE2.transform.position, canons[10].transform.rotation);
                btE2.transform.Rotate(0, 0, 180);

                Enemy btE3 = Instantiate(summons[11], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
                btE3.transform.SetPositionAndRotation(btE3.transform.position, canons[11].transform.rotation);
                btE3.transform.Rotate(0, 0, 180);

                Enemy btE4 = Instantiate(summons[11], canons[12].transform.position, Quaternion.Euler(0, 0, 90));
                btE4.transform.SetPositionAndRotation(btE4.transform.position, canons[12].transform.rotation);
                btE4.transform.Rotate(0, 0, 180);

                Enemy btE5 = Instantiate(summons[13], canons[13].transform.position, Quaternion.Euler(0, 0, 90));
                btE5.transform.SetPositionAndRotation(btE5.transform.position, canons[13].transform.rotation);
                btE5.transform.Rotate(0, 0, 180);

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }
        else
        {
            i = 0;

            while (i < shotsByBurst[2])
            {
                Enemy btE1 = Instantiate(summons[8], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
                btE1.transform.SetPositionAndRotation(btE1.transform.position, canons[9].transform.rotation);
                btE1.transform.Rotate(0, 0, 180);

                Enemy btE2 = Instantiate(summons[8], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
                btE2.transform.SetPositionAndRotation(btE2.transform.position, canons[10].transform.rotation);
                btE2.transform.Rotate(0, 0, 180);

                Enemy btE3 = Instantiate(summons[10], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
                btE3.transform.SetPositionAndRotation(btE3.transform.position, canons[11].transform.rotation);
                btE3.transform.Rotate(0, 0, 180);

                Enemy btE4 = Instantiate(summons[10], canons[12].transform.position, Quaternion.Euler(0, 0, 90));
                btE4.transform.SetPositionAndRotation(btE4.transform.position, canons[12].transform.rotation);
                btE4.transform.Rotate(0, 0, 180);

                Enemy btE5 = Instantiate(summons[12], canons[13].transform.position, Quaternion.Euler(0, 0, 90));
                btE5.transform.SetPositionAndRotation(btE5.transform.position, canons[13].transform.rotation);
                btE5.transform.Rotate(0, 0, 180);

                ++i;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            // Both branches of burst 2 end with the same cooldown[2] wait.
            yield return new WaitForSeconds(cooldown[2]);
        }

        // Re-arms Update only after burst 2's cooldown has elapsed, which lets the next frame
        // start a new cycle.
        canShoot = true;
    }

    /// <summary>
    /// Spins the object about z by speed degrees on each unpaused frame until turns full turns are
    /// counted. r adds up the degrees and resets to 0 at 360 or more. Example: speed 45 counts a
    /// turn every 8 frames, so turns 2 takes 16 frames; speed 50 counts a turn after 8 frames and
    /// 400 degrees, and the extra 40 is dropped from r.
    /// </summary>
    public IEnumerator Turn(float speed, int turns)
    {
        int t = 0;
        float r = 0;

        // A turns value of 0 or less ends at once. With zero or negative speed, r never reaches
        // 360 and the loop keeps running.
        while (t < turns)
        {
            // Time.deltaTime is 0 while timeScale is 0, so a pause freezes the spin without
            // changing the count.
            if (Time.deltaTime > 0)
            {
                transform.Rotate(0, 0, speed);
                r += speed;
                if (r >= 360)
                {
                    r = 0;
                    ++t;
                }
            }

            // Yields once per frame, which makes speed a rate in degrees per frame rather than per
            // second.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// This runs on any destruction of the object, including a scene unload, so the unlocks wait
    /// for a defeat: life brought to 0 by damage.
    /// </summary>
    private void OnDestroy()
    {
        if (boss.GetLife() > 0)
            return;
        // Both unlocks run before the achievement lookup, so they take place whatever that lookup
        // does.
        PlayerPrefsManager.UnlockBoss(2);
        PlayerPrefsManager.UnlockSkin(2);

        // Trigger is called only when Find reports State as false, so a defeat after the
        // achievement is already held makes no Trigger call.
        if (!(Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_VENO").State))
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_VENO", true);
    }
}
