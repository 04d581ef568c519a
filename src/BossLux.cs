/*
 * Drives a Unity boss enemy. Update lowers it frame by frame until its y reaches 2.5, snaps it to
 * (0, 2.5, 0), and from then on keeps restarting the Fire coroutine. Fire runs three attacks in
 * order and sets the canShoot flag again only at its end, so only one attack cycle runs at a time.
 * Each attack compares the sibling Boss component's current life with the maxLife cached in Start
 * to choose a denser or sparser variant. The arrays shotsByBurst, timeBetweenShots and cooldown
 * are indexed by attack number 0 to 2, and canons must hold at least six entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossLux : MonoBehaviour
{
    /// <summary>
    /// Only element 0 is ever spawned, so every bullet in all three attacks is this prefab.
    /// </summary>
    public Projectile[] shots;
    /// <summary>
    /// Only element 0 is spawned, by the third attack.
    /// </summary>
    public Enemy[] summons;
    public float preparingTime;
    /// <summary>
    /// Indexed by attack: 0 is the three-cannon spread, 1 the sweeping fan, 2 the spread with
    /// summons. Each entry is how many bursts that attack fires; timeBetweenShots and cooldown use
    /// the same indexes for the wait after each burst and after the whole attack.
    /// </summary>
    public int[] shotsByBurst;
    public float[] timeBetweenShots;
    public float[] cooldown;
    public float preparingMoveTime;
    public float[] moveCooldown;
    public float[] movementLimits;
    /// <summary>
    /// Only element 0 is read, halved, as the per-frame descent distance in Update.
    /// </summary>
    public float[] movementSpeeds;
    /// <summary>
    /// Muzzle points. Entries 0 to 2 fire the first attack, 3 fires the second attack and the
    /// bullets of the third, and 4 and 5 are where the third attack spawns enemies. Each spawned
    /// object takes its cannon's rotation.
    /// </summary>
    public GameObject[] canons;

    /// <summary>
    /// Set true to ask Update to start Fire. Fire clears it before its first yield and sets it
    /// again when the cycle ends.
    /// </summary>
    private bool canShoot;
    private bool canShootStart;
    /// <summary>
    /// Stays false during the entry descent; once true, Update no longer touches the position.
    /// </summary>
    private bool started;
    private Boss boss;
    /// <summary>
    /// Cached in Start so the life thresholds in Fire are fractions of the starting maximum, not of
    /// the current life.
    /// </summary>
    private float bossMaxLife;

    void Start()
    {
        boss = GetComponent<Boss>();
        bossMaxLife = boss.maxLife;
        canShoot = false;
        started = false;
        boss.PlaySound();
    }

    void Update()
    {
        if (canShoot)
        {
            // StartCoroutine runs Fire up to its first yield at once, which clears canShoot within
            // this same call, so the next frame does not start a second copy.
            StartCoroutine(Fire());
        }

        if (transform.position.y > 2.5 && !started)
        {
            // The step is per frame and not scaled by time. For example, a speed of 0.2 lowers the
            // boss 0.1 units each frame.
            transform.position += Vector3.down * (movementSpeeds[0] / 2.0f);
        }
        else if(!started)
        {
            // Snapping removes the overshoot of the last step, so the boss rests exactly at x 0
            // and y 2.5 before the first attack begins.
            transform.position = new Vector3(0,2.5f,0);
            canShoot = true;
            started = true;
        }
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        // Every cycle, including the first, opens with this pause before any bullet appears.
        yield return new WaitForSeconds(preparingTime);

        int index = 0;

        // Life is read again for each attack, so the variant can change between attacks within one
        // cycle. With maxLife 1000, life of 300 or less fires 20 bullets per cannon per burst, 301
        // to 600 fires 15, and above 600 fires 10.
        if (boss.GetLife() <= bossMaxLife * 30 / 100)
        {
            while (index < shotsByBurst[0])
            {
                for (int i = 0; i < 20; i++)
                {
                    // Random.Range with ints excludes the upper bound, so each offset is 0 to 59
                    // and the bullet turns 60 to 119 degrees from its cannon's rotation. Each
                    // cannon draws its own value.
                    int rand = Random.Range(0, 60);
                    int rand2 = Random.Range(0, 60);
                    int rand3 = Random.Range(0, 60);
                    Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    // The 90-degree rotation given to Instantiate is replaced here by the cannon's
                    // rotation, and Rotate then adds the offset on top of it.
                    projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                    projectile1.transform.Rotate(0, 0, 60+rand);
                    Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                    projectile2.transform.Rotate(0, 0, 60+rand2);
                    Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                    projectile3.transform.Rotate(0, 0, 60+rand3);
                }
                index++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            // The cooldown comes only after all bursts of this attack, before the fan attack
            // starts.
            yield return new WaitForSeconds(cooldown[0]);
        }
        else if (boss.GetLife() <= bossMaxLife * 60 / 100)
        {
            while (index < shotsByBurst[0])
            {
                for (int i = 0; i < 15; i++)
                {
                    int rand = Random.Range(0, 60);
                    int rand2 = Random.Range(0, 60);
                    int rand3 = Random.Range(0, 60);
                    Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                    projectile1.transform.Rotate(0, 0, 60 + rand);
                    Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                    projectile2.transform.Rotate(0, 0, 60 + rand2);
                    Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                    projectile3.transform.Rotate(0, 0, 60 + rand3);
                }
                index++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        else
        {
            while (index < shotsByBurst[0])
            {
                for (int i = 0; i < 10; i++)
                {
                    int rand = Random.Range(0, 60);
                    int rand2 = Random.Range(0, 60);
                    int rand3 = Random.Range(0, 60);
                    Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                    projectile1.transform.Rotate(0, 0, 60 + rand);
                    Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                    projectile2.transform.Rotate(0, 0, 60 + rand2);
                    Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                    projectile3.transform.Rotate(0, 0, 60 + rand3);
                }
                index++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        index = 0;


        // Sweeping fan from cannon 3. Each burst fires 24 bullets 5 degrees apart, one every two
        // frame-ends, first forward and then back. At half life or below each sweep leaves one
        // bullet out as a gap; above half life it leaves two.
        if(boss.GetLife() <= bossMaxLife * 50 / 100)
        { 
            // tracker rises by one after each sweep and is not reset between bursts, so the gap
            // shifts from sweep to sweep. It appears only while the skipped index stays within 0
            // to 23.
            int tracker = 0;
            while (index < shotsByBurst[1])
            {
                for (int i = 0; i < 24; i++)
                {
                    yield return new WaitForEndOfFrame();
                    if(i != tracker)
                    {
                        Projectile projectile1 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                        projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[3].transform.rotation);
                        // Offsets run 45, 50, ..., 160 degrees. With tracker 0, the first bullet,
                        // at 45, is skipped.
                        projectile1.transform.Rotate(0, 0, 45+(i * 5));
                    }
                    yield return new WaitForEndOfFrame();
                }
                tracker += 1;
                for (int i = 0; i < 24; i++)
                {
                    yield return new WaitForEndOfFrame();
                    // The reverse sweep mirrors the gap index. With tracker 1, i = 22 is skipped,
                    // which is the bullet at 137.5 - 110 = 27.5 degrees.
                    if(i != (23-tracker) )
                    { 
                        Projectile projectile2 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                        projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[3].transform.rotation);
                        // Offsets run from 137.5 down to 22.5 degrees, half a step off the forward
                        // sweep.
                        projectile2.transform.Rotate(0, 0, 137.5f-(i * 5));
                    }
                    yield return new WaitForEndOfFrame();
                }
                tracker += 1;
                index++;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else
        {
            int tracker = 0;
            while (index < shotsByBurst[1])
            {
                for (int i = 0; i < 24; i++)
                {
                    yield return new WaitForEndOfFrame();
                    // The gap is two bullets wide here. With tracker 0, i = 0 and 1 are skipped,
                    // the offsets 45 and 50.
                    if (i != tracker && i != (tracker+1))
                    {
                        Projectile projectile1 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                        projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[3].transform.rotation);
                        projectile1.transform.Rotate(0, 0, 45 + (i * 5));
                    }
                    yield return new WaitForEndOfFrame();
                }
                tracker += 1;
                for (int i = 0; i < 24; i++)
                {
                    yield return new WaitForEndOfFrame();
                    // With tracker 1, i = 22 and 21 are skipped, the offsets 27.5 and 32.5.
                    if (i != (23 - tracker) && i != (23 - (tracker+1)))
                    {
                        Projectile projectile2 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                        projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[3].transform.rotation);
                        projectile2.transform.Rotate(0, 0, 137.5f - (i * 5));
                    }
                    yield return new WaitForEndOfFrame();
                }
                tracker += 1;
                index++;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }



        index = 0;

        // Random spread from cannon 3 plus enemies. At half life or below, each burst fires 20
        // bullets and spawns an enemy at both cannon 4 and cannon 5.
        if (boss.GetLife() <= bossMaxLife * 50 / 100)
        {
            while (index < shotsByBurst[2])
            {
                for (int i = 0; i < 20; i++)
                {
                    int rand = Random.Range(0, 60);
                    Projectile projectile1 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[3].transform.rotation);
                    projectile1.transform.Rotate(0, 0, 60+rand);
                }
                Enemy enemy1 = Instantiate(summons[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                enemy1.transform.SetPositionAndRotation(enemy1.transform.position, canons[4].transform.rotation);
                // The enemy faces its cannon's rotation turned a further 90 degrees.
                enemy1.transform.Rotate(0, 0, 90);

                Enemy enemy2 = Instantiate(summons[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                enemy2.transform.SetPositionAndRotation(enemy2.transform.position, canons[5].transform.rotation);
                enemy2.transform.Rotate(0, 0, 90);
                index++;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }
        else
        {
            while (index < shotsByBurst[2])
            {
                for (int i = 0; i < 10; i++)
                {
                    int rand = Random.Range(0, 60);
                    Projectile projectile1 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                    projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[3].transform.rotation);
                    projectile1.transform.Rotate(0, 0, 60 + rand);
                }
                // Above half life, one enemy comes per burst, alternating: bursts 0, 2, 4 use
                // cannon 4 and bursts 1, 3 use cannon 5.
                if (index % 2 == 0)
                {
                    Enemy enemy1 = Instantiate(summons[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                    enemy1.transform.SetPositionAndRotation(enemy1.transform.position, canons[4].transform.rotation);
                    enemy1.transform.Rotate(0, 0, 90);
                    
                }
                else
                {
                    Enemy enemy2 = Instantiate(summons[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                    enemy2.transform.SetPositionAndRotation(enemy2.transform.position, canons[5].transform.rotation);
                    enemy2.transform.Rotate(0, 0, 90);
                }
                index++;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }

        // Setting the flag lets the next Update start a new cycle, beginning again with the
        // preparingTime wait.
        canShoot = true;
    }

    /// <summary>
    /// Unity calls this whenever the object is destroyed, so the unlocks are granted here only when
    /// damage has brought life to 0, not when a scene unload or quit destroys the boss alive.
    /// </summary>
    private void OnDestroy()
    {
        if (boss.GetLife() > 0)
            return;
        PlayerPrefsManager.UnlockBoss(4);
        PlayerPrefsManager.UnlockSkin(4);
        // Trigger is called only when the achievement's State is not already set.
        if(!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_LUX").State)
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_LUX", true);
    }
}
