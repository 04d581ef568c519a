/*
 * Drives a boss on the same object as a Boss component: it descends to its start point, then runs
 * an attack cycle and a movement tour as two coroutines started from Update. Each attack cycle
 * fires a projectile burst, then summons enemies, then raises the boss shield while walls of
 * enemies spawn. Each step picks its prefabs and extras from the boss's current life, compared
 * with the maximum read in Start. canShoot is the hand-off flag: Fire clears it on entry and sets
 * it at the end, while moving keeps a second tour from starting. When the boss is destroyed at
 * zero life, rewards and an achievement are unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using Facepunch.Steamworks;
using UnityEngine;

public class BossZorg : MonoBehaviour
{
    /// <summary>
    /// Projectile prefabs for the opening burst, chosen by life: index 0 above 60% life, 1 at or
    /// below 60%, 2 at or below 30%.
    /// </summary>
    public Projectile[] shots;
    /// <summary>
    /// Enemy prefabs: 0 and 1 are the summoned pairs (1 at or below 30% life), 2 and 3 the
    /// shield-phase walls above 50% life, 4 and 5 the walls at or below 50%, so at least six
    /// entries are needed.
    /// </summary>
    public Enemy[] summons;
    public float preparingTime;
    /// <summary>
    /// shotsByBurst, timeBetweenShots and cooldown are indexed by attack step: 0 for the projectile
    /// burst, 1 for the summons, 2 for the walls, so each needs three entries.
    /// </summary>
    public int[] shotsByBurst;
    public float[] timeBetweenShots;
    public float[] cooldown;
    public float preparingMoveTime;
    /// <summary>
    /// moveCooldown, movementLimits and movementSpeeds feed the fixed tour in Move, which reads
    /// indices up to 4, 8 and 3 respectively.
    /// </summary>
    public float[] moveCooldown;
    public float[] movementLimits;
    public float[] movementSpeeds;
    /// <summary>
    /// Spawn points: 0 fires the burst, 1 and 2 release summons, and 3 to 7 and 8 to 12 are the two
    /// five-lane walls, so at least thirteen entries are needed.
    /// </summary>
    public GameObject[] canons;
    private bool canShoot;
    private bool canShootStart;
    private bool started;
    private bool moving;
    private Boss boss;
    /// <summary>
    /// Cached once in Start; every life threshold in Fire is a share of this value, so later
    /// changes to boss.maxLife do not move the thresholds.
    /// </summary>
    private float bossMaxLife;

    private void Start()
    {
        boss = GetComponent<Boss>();
        bossMaxLife = boss.maxLife;
        canShoot = false;
        started = false;
        boss.PlaySound();
    }

    private void Update()
    {
        // Fire clears canShoot before its first yield, so only one Fire and one Move start here.
        // Fire sets canShoot again only at the end of its cycle, and a tour can outlast it: a new
        // Move starts only once the previous one has ended.
        if (canShoot)
        {
            StartCoroutine(Fire());
            if (!moving)
            {
                StartCoroutine(Move());
            }
        }

        // Entrance: until started, the boss drops movementSpeeds[0] / 2 each frame while above y
        // 2.5. Example: from y 3.5 at speed 0.4 it moves 0.2 per frame, about five frames.
        if (transform.position.y > 2.5 && !started)
        {
            transform.position += Vector3.down * (movementSpeeds[0] / 2f);
        }
        else if (!started)
        {
            // Snaps to exactly (0, 2.5, 0), removing any overshoot and x offset, and only then
            // opens canShoot for the first Fire; started keeps this branch from running again.
            transform.position = new Vector3(0f, 2.5f, 0f);
            canShoot = true;
            started = true;
        }
    }

    public IEnumerator Fire() 
    {
        canShoot = false;
        // preparingTime is waited at the start of every cycle, not only the first one.
        yield return new WaitForSeconds(preparingTime);

        int i = 0;

        // The thresholds are tested from the lowest up, because the 30% case also meets the 60%
        // test. Example: maxLife 200 gives 60 and 120, so life 50 fires shots[2], life 100 fires
        // shots[1] and life 150 fires shots[0].
        if(boss.GetLife() <= bossMaxLife * 30 / 100)
        {
            while (i < shotsByBurst[0])
            {
                Projectile p1 = Instantiate(shots[2], //Third attack
                                                      canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                // The rotation given to Instantiate is replaced by the cannon's rotation and then
                // turned 180 degrees about z, so the burst follows canons[0]'s orientation.
                p1.transform.SetPositionAndRotation(p1.transform.position, canons[0].transform.rotation);
                p1.transform.Rotate(0, 0, 180);
                i++;
                // The wait also follows the last shot, so a burst takes shotsByBurst[0] times
                // timeBetweenShots[0] before cooldown[0] begins.
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        else if (boss.GetLife() <= bossMaxLife * 60 / 100)
        {
            while (i < shotsByBurst[0])
            {
                Projectile p1 = Instantiate(shots[1], //Second attack
                                                      canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                p1.transform.SetPositionAndRotation(p1.transform.position, canons[0].transform.rotation);
                p1.transform.Rotate(0, 0, 180);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        else
        {
            while (i < shotsByBurst[0])
            {
                Projectile p1 = Instantiate(shots[0], //First attack
                canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                p1.transform.SetPositionAndRotation(p1.transform.position, canons[0].transform.rotation);
                p1.transform.Rotate(0, 0, 180);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }

        // Life is read again here, so a boss that fell under a threshold during the burst switches
        // summons within the same cycle. At or below 30% every spawn is summons[1] with both level
        // flags set.
        if(boss.GetLife() <= bossMaxLife * 30 / 100)
        {
            i = 0;


            while (i < shotsByBurst[1])
            {
                Enemy e1 = Instantiate(summons[1], //enemy summonned
                                                      canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
                e1.transform.Rotate(0, 0, 155);
                e1.SetLevelOne(true);
                e1.SetLevelTwo(true);
                Enemy e2 = Instantiate(summons[1], //enemy summonned
                                                      canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                e2.transform.SetPositionAndRotation(e2.transform.position, canons[2].transform.rotation);
                e2.transform.Rotate(0, 0, 155);
                e2.SetLevelOne(true);
                e2.SetLevelTwo(true);
                // Each round spawns one pair, waits one second and spawns a second pair; the
                // closing wait subtracts that second, so a round lasts timeBetweenShots[1].
                // Example: 3 gives waits of 1 and then 2.
                yield return new WaitForSeconds(1);
                Enemy e3 = Instantiate(summons[1], //enemy summonned
                                                      canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                e3.transform.SetPositionAndRotation(e3.transform.position, canons[1].transform.rotation);
                e3.transform.Rotate(0, 0, 155);
                e3.SetLevelOne(true);
                e3.SetLevelTwo(true);
                Enemy e4 = Instantiate(summons[1], //enemy summonned
                                                      canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                e4.transform.SetPositionAndRotation(e4.transform.position, canons[2].transform.rotation);
                e4.transform.Rotate(0, 0, 155);
                e4.SetLevelOne(true);
                e4.SetLevelTwo(true);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[1] - 1);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else
        {
            i = 0;

            while (i < shotsByBurst[1])
            {
                Enemy e1 = Instantiate(summons[0], //enemy summonned
                                                      canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
                e1.transform.Rotate(0, 0, 155);
                Enemy e2 = Instantiate(summons[0], //enemy summonned
                                                      canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                e2.transform.SetPositionAndRotation(e2.transform.position, canons[2].transform.rotation);
                e2.transform.Rotate(0, 0, 155);
                // Between 30% and 60% life a second pair follows one second later; above 60% each
                // round spawns a single pair.
                if (boss.GetLife() <= bossMaxLife * 60 / 100)
                {
                    yield return new WaitForSeconds(1);
                    Enemy e3 = Instantiate(summons[0], //enemy summonned
                                                          canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    e3.transform.SetPositionAndRotation(e3.transform.position, canons[1].transform.rotation);
                    e3.transform.Rotate(0, 0, 155);
                    Enemy e4 = Instantiate(summons[0], //enemy summonned
                                                          canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    e4.transform.SetPositionAndRotation(e4.transform.position, canons[2].transform.rotation);
                    e4.transform.Rotate(0, 0, 155);
                }
                i++;
                // This repeats the check above, so only a round that waited one second for its
                // second pair takes that second off its closing wait. Each round therefore stays
                // at timeBetweenShots[1].
                if (boss.GetLife() <= bossMaxLife * 60 / 100)
                {
                    yield return new WaitForSeconds(timeBetweenShots[1] - 1);
                }
                else
                {
                    yield return new WaitForSeconds(timeBetweenShots[1]);
                }
            }
            yield return new WaitForSeconds(cooldown[1]);
        }

        // The shield stays up through the whole wall step and its cooldown.
        boss.SetShielded(true);

        // This step has its own 50% threshold. At or below half life the walls use summons[4] and
        // summons[5] with both level flags set; otherwise they use summons[2] and summons[3].
        if (boss.GetLife() <= bossMaxLife * 50 / 100)
        {

            i = 0;

            while (i < shotsByBurst[2])
            {
                // Each row leaves one lane empty on each side: no_j moves forward and no_k
                // backward as i grows, each wrapped into 0 to 4 by one adjustment, which holds for
                // i from 0 to 9. Example: i=6 gives no_j 1 and no_k -2+5=3.
                int no_j = i;//Unaffected enemies' line
                int no_k = 4 - i;//Unaffected enemies' line

                if (no_j > 4)
                    no_j -= 5;

                if (no_k < 0)
                    no_k += 5;

                // Lanes 0 to 4 map to canons[3] through canons[7]; each of the four lanes that are
                // not the gap gets an enemy turned 90 degrees from its cannon.
                for (int j = 0; j < 5; j++)
                {
                    if (j != no_j)
                    {
                        Enemy e1 = Instantiate(summons[4], //Level 2
                                                              canons[3 + j].transform.position, Quaternion.Euler(0, 0, 90));
                        e1.transform.SetPositionAndRotation(e1.transform.position, canons[3 + j].transform.rotation);
                        e1.transform.Rotate(0, 0, 90);
                        e1.SetLevelOne(true);
                        e1.SetLevelTwo(true);
                    }
                }

                // The other side uses canons[8] through canons[12] and turns its enemies by -90
                // degrees, the opposite of the first side.
                for (int k = 0; k < 5; k++)
                {
                    if (k != no_k)
                    {
                        Enemy e2 = Instantiate(summons[5], //Level 2
                                                              canons[8 + k].transform.position, Quaternion.Euler(0, 0, 90));
                        e2.transform.SetPositionAndRotation(e2.transform.position, canons[8 + k].transform.rotation);
                        e2.transform.Rotate(0, 0, -90);
                        e2.SetLevelOne(true);
                        e2.SetLevelTwo(true);
                    }
                }

                i++;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }
        else
        {

            i = 0;

            while (i < shotsByBurst[2])
            {
                // Same gap pattern as the low-life branch, but with summons[2] and summons[3] and
                // no level flags.
                int no_j = i;//Unaffected enemies' line
                int no_k = 4 - i;//Unaffected enemies' line

                if (no_j > 4)
                    no_j -= 5;

                if (no_k < 0)
                    no_k += 5;

                for (int j = 0; j < 5; j++)
                {
                    if (j != no_j)
                    {
                        Enemy e1 = Instantiate(summons[2],
                                                              canons[3 + j].transform.position, Quaternion.Euler(0, 0, 90));
                        e1.transform.SetPositionAndRotation(e1.transform.position, canons[3 + j].transform.rotation);
                        e1.transform.Rotate(0, 0, 90);
                    }
                }

                for (int k = 0; k < 5; k++)
                {
                    if (k != no_k)
                    {
                        Enemy e2 = Instantiate(summons[3],
                                                              canons[8 + k].transform.position, Quaternion.Euler(0, 0, 90));
                        e2.transform.SetPositionAndRotation(e2.transform.position, canons[8 + k].transform.rotation);
                        e2.transform.Rotate(0, 0, -90);
                    }
                }

                i++;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }

        boss.SetShielded(false);

        // Reopens Update's gate, so the next cycle starts on the next frame, and Move restarts too
        // if its tour has ended.
        canShoot = true;
        
    }

    public IEnumerator Move()
    {
        // moving is set before the first yield, so Update cannot start a second tour in the same
        // frame or during the preparing wait.
        moving = true;
        yield return new WaitForSeconds(preparingMoveTime);

        // Each leg moves a fixed distance per frame until the limit is crossed, so it can end up
        // to one step past the limit; a leg whose limit is already passed is skipped. Example: y
        // 2.5, limit 1 and speed 0.4 give 2.1, 1.7, 1.3, 0.9 and stop.
        while (transform.position.y > movementLimits[0])
        {
            // Time.deltaTime is 0 while the time scale is 0, so the boss holds still then while
            // the loop keeps yielding every frame.
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.down * movementSpeeds[0];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[0]);

        while (transform.position.y < movementLimits[1])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.up * movementSpeeds[1];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[1]);

        // Each down-and-up dip is followed by a sideways leg at movementSpeeds[2]: left to
        // movementLimits[2], then right to [3], right to [4] and finally left to [5].
        while (transform.position.x > movementLimits[2])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.left * movementSpeeds[2];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[2]);

        while (transform.position.y > movementLimits[0])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.down * movementSpeeds[0];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[0]);

        while (transform.position.y < movementLimits[1])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.up * movementSpeeds[1];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[1]);

        while (transform.position.x < movementLimits[3])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.right * movementSpeeds[2];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[2]);

        while (transform.position.y > movementLimits[0])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.down * movementSpeeds[0];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[0]);

        while (transform.position.y < movementLimits[1])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.up * movementSpeeds[1];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[1]);

        while (transform.position.x < movementLimits[4])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.right * movementSpeeds[2];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[2]);

        while (transform.position.y > movementLimits[0])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.down * movementSpeeds[0];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[0]);

        while (transform.position.y < movementLimits[1])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.up * movementSpeeds[1];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[1]);

        while (transform.position.x > movementLimits[5])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.left * movementSpeeds[2];
            }

            yield return new WaitForEndOfFrame();
        }

        // The closing sweeps use movementSpeeds[3] and moveCooldown[4]: left to movementLimits[6],
        // right to [7] and [8], then back left to [7].
        yield return new WaitForSeconds(moveCooldown[3]);


        while (transform.position.x > movementLimits[6])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.left * movementSpeeds[3];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[4]);

        while (transform.position.x < movementLimits[7])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.right * movementSpeeds[3];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[4]);

        while (transform.position.x < movementLimits[8])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.right * movementSpeeds[3];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[4]);

        while (transform.position.x > movementLimits[7])
        {
            if (Time.deltaTime > 0)
            {
                transform.position += Vector3.left * movementSpeeds[3];
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(moveCooldown[4]);
        // Clearing moving lets Update start the next tour only on a frame where canShoot is also
        // true, so a new tour always begins together with an attack cycle.
        moving = false;
    }

    /// <summary>
    /// Rewards are unlocked only on defeat, when damage has brought life to 0: a scene unload or
    /// quit destroys the boss with life left. The achievement is triggered only if the Steam client
    /// reports it as not yet unlocked.
    /// </summary>
    private void OnDestroy()
    {
        if (boss.GetLife() > 0)
            return;
        PlayerPrefsManager.UnlockBoss(0);
        PlayerPrefsManager.UnlockSkin(0);
        if (!Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_ZORG").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_ZORG", true);

        }
    }
}
