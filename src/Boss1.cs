/*
 * Drives a boss's repeating attack cycle. Each frame, Update checks a flag and, when it is set,
 * starts the Fire coroutine, which clears the flag at once so no second cycle overlaps. Fire waits
 * preparingTime, then runs five patterns in a fixed order. Each pattern spawns copies of
 * Projectile prefabs at cannon transforms a set number of bursts, with a pause after each burst
 * and then that pattern's cooldown. The per-pattern arrays are read at indices 0 to 4 and canons
 * at 0 to 11, so they need at least that many entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss1 : MonoBehaviour
{
    /// <summary>
    /// Prefabs cloned by Fire, indices 0 through 4 are used. The index a pattern reads decides
    /// which kind of projectile it spawns.
    /// </summary>
    public Projectile[] shots;
    /// <summary>
    /// Seconds Fire waits before the first pattern, paid again at the start of every repeat of the
    /// cycle.
    /// </summary>
    public float preparingTime;
    /// <summary>
    /// Burst count per pattern, indexed 0 to 4 in the order Fire runs them. Zero or a negative
    /// value skips that pattern's spawning, but its cooldown is still waited.
    /// </summary>
    public int[] shotsByBurst;
    /// <summary>
    /// Seconds waited after each burst of a pattern, per pattern index. The wait also follows the
    /// last burst, before the cooldown starts.
    /// </summary>
    public float[] timeBetweenShots;
    /// <summary>
    /// Seconds waited after a pattern's bursts before the next pattern begins. cooldown[4] delays
    /// the restart of the whole cycle.
    /// </summary>
    public float[] cooldown;
    /// <summary>
    /// Spawn transforms, indexed 0 to 11. Each projectile takes its start position and base facing
    /// from one of these.
    /// </summary>
    public GameObject[] canons;
    /// <summary>
    /// Guards against overlapping cycles. It is true only between the end of one Fire run and the
    /// Update call that starts the next.
    /// </summary>
    bool canShoot;
    // Start is called before the first frameon
    void Start()
    {
        // Set here rather than left at its default false, so the first cycle begins on the first
        // Update.
        canShoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        // StartCoroutine runs Fire up to its first yield before returning, and Fire clears
        // canShoot before that yield. Later frames therefore start no second copy while one is
        // running.
        if (canShoot) {
            StartCoroutine(Fire());
        }
    }
    
    /// <summary>
    /// Runs one full attack cycle across many frames. Each WaitForSeconds suspends it until Unity
    /// resumes it, so all spawns of one burst happen in the same frame. Example: with preparingTime
    /// 1, shotsByBurst[0] 3, timeBetweenShots[0] 0.5 and cooldown[0] 2, pattern 0 fires at about 1,
    /// 1.5 and 2 seconds. Pattern 1's first burst comes at about 4.5 seconds, because the 0.5 wait
    /// after the third burst comes before the cooldown.
    /// </summary>
    public IEnumerator Fire() {     
        // Must come before the first yield so Update, which checks the flag every frame, sees it
        // false immediately.
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        // Pattern 0 spawns two nine-shot fans per burst, one from canons[0] and one from
        // canons[1].
        for (int i = 0; i < shotsByBurst[0]; i++)
        {
            // The Euler(0,0,90) rotation passed to Instantiate is overwritten on the next line by
            // the cannon's rotation, so only the cannon sets the base facing.
            Projectile projectile11 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile11.transform.SetPositionAndRotation(projectile11.transform.position, canons[0].transform.rotation);
            // Rotate turns about the projectile's own z axis on top of the cannon's facing. The
            // nine offsets run from 135 to 215 degrees in steps of 10, giving an 80-degree fan
            // centred 175 degrees from the cannon's facing.
            projectile11.transform.Rotate(0, 0,135);
            Projectile projectile12 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile12.transform.SetPositionAndRotation(projectile12.transform.position, canons[0].transform.rotation);
            projectile12.transform.Rotate(0, 0,145);
            Projectile projectile13 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile13.transform.SetPositionAndRotation(projectile13.transform.position, canons[0].transform.rotation);
            projectile13.transform.Rotate(0, 0,155);
            Projectile projectile14 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile14.transform.SetPositionAndRotation(projectile14.transform.position, canons[0].transform.rotation);
            projectile14.transform.Rotate(0, 0,165);
            Projectile projectile15 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile15.transform.SetPositionAndRotation(projectile15.transform.position, canons[0].transform.rotation);
            projectile15.transform.Rotate(0, 0,175);
            Projectile projectile16 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile16.transform.SetPositionAndRotation(projectile16.transform.position, canons[0].transform.rotation);
            projectile16.transform.Rotate(0, 0,185);
            Projectile projectile17 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile17.transform.SetPositionAndRotation(projectile17.transform.position, canons[0].transform.rotation);
            projectile17.transform.Rotate(0, 0,195);
            Projectile projectile18 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile18.transform.SetPositionAndRotation(projectile18.transform.position, canons[0].transform.rotation);
            projectile18.transform.Rotate(0, 0,205);
            Projectile projectile19 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile19.transform.SetPositionAndRotation(projectile19.transform.position, canons[0].transform.rotation);
            projectile19.transform.Rotate(0, 0,215);

            // The same nine offsets are used from canons[1], so each burst of this pattern spawns
            // 18 projectiles.
            Projectile projectile21 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile21.transform.SetPositionAndRotation(projectile21.transform.position, canons[1].transform.rotation);
            projectile21.transform.Rotate(0, 0,135);
            Projectile projectile22 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile22.transform.SetPositionAndRotation(projectile22.transform.position, canons[1].transform.rotation);
            projectile22.transform.Rotate(0, 0,145);
            Projectile projectile23 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile23.transform.SetPositionAndRotation(projectile23.transform.position, canons[1].transform.rotation);
            projectile23.transform.Rotate(0, 0,155);
            Projectile projectile24 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile24.transform.SetPositionAndRotation(projectile24.transform.position, canons[1].transform.rotation);
            projectile24.transform.Rotate(0, 0,165);
            Projectile projectile25 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile25.transform.SetPositionAndRotation(projectile25.transform.position, canons[1].transform.rotation);
            projectile25.transform.Rotate(0, 0,175);
            Projectile projectile26 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile26.transform.SetPositionAndRotation(projectile26.transform.position, canons[1].transform.rotation);
            projectile26.transform.Rotate(0, 0,185);
            Projectile projectile27 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile27.transform.SetPositionAndRotation(projectile27.transform.position, canons[1].transform.rotation);
            projectile27.transform.Rotate(0, 0,195);
            Projectile projectile28 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile28.transform.SetPositionAndRotation(projectile28.transform.position, canons[1].transform.rotation);
            projectile28.transform.Rotate(0, 0,205);
            Projectile projectile29 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile29.transform.SetPositionAndRotation(projectile29.transform.position, canons[1].transform.rotation);
            projectile29.transform.Rotate(0, 0,215);
            // Waited after every burst, including the last one, before the cooldown below.
            yield return new WaitForSeconds(timeBetweenShots[0]);
        }
        yield return new WaitForSeconds(cooldown[0]);
        // Pattern 1 spawns shots[1] from canons[2] through canons[5] along each cannon's facing,
        // plus two shots[2], for six projectiles per burst.
        for (int i = 0; i < shotsByBurst[1]; i++)
        {
            Projectile projectile11 = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
            projectile11.transform.SetPositionAndRotation(projectile11.transform.position, canons[2].transform.rotation);

            Projectile projectile21 = Instantiate(shots[1], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
            projectile21.transform.SetPositionAndRotation(projectile21.transform.position, canons[3].transform.rotation);

            Projectile projectile31 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
            projectile31.transform.SetPositionAndRotation(projectile31.transform.position, canons[4].transform.rotation);
            
            Projectile projectile41 = Instantiate(shots[1], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
            projectile41.transform.SetPositionAndRotation(projectile41.transform.position, canons[5].transform.rotation);

            Projectile projectile51 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile51.transform.SetPositionAndRotation(projectile51.transform.position, canons[6].transform.rotation);

            Projectile projectile61 = Instantiate(shots[2], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile61.transform.SetPositionAndRotation(projectile61.transform.position, canons[6].transform.rotation);
            // Per-burst pause for pattern 1, read from index 1 like the other arrays in this loop.
            yield return new WaitForSeconds(timeBetweenShots[1]);
        }
        // Cooldown between pattern 1 and pattern 2.
        yield return new WaitForSeconds(cooldown[1]);
        // Pattern 2 spawns shots[1] from canons[0] and canons[1] and shots[2] from canons[6] and
        // canons[7], each along its own cannon's facing, four projectiles in all.
        for (int i = 0; i < shotsByBurst[2]; i++)
        {
            Projectile projectile11 = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile11.transform.SetPositionAndRotation(projectile11.transform.position, canons[0].transform.rotation);

            Projectile projectile21 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile21.transform.SetPositionAndRotation(projectile21.transform.position, canons[1].transform.rotation);

            Projectile projectile31 = Instantiate(shots[2], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
            projectile31.transform.SetPositionAndRotation(projectile31.transform.position, canons[6].transform.rotation);
            
            Projectile projectile41 = Instantiate(shots[2], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
            projectile41.transform.SetPositionAndRotation(projectile41.transform.position, canons[7].transform.rotation);
            yield return new WaitForSeconds(timeBetweenShots[2]);
        }
        // Cooldown between pattern 2 and pattern 3.
        yield return new WaitForSeconds(cooldown[2]);
        // Pattern 3 spawns shots[3] from canons[8] to canons[11] and from canons[1], each turned
        // -135 degrees about its z axis. It also spawns unturned shots[4] from canons[6] and
        // canons[7] and one shots[1] from canons[1], for eight projectiles per burst.
        for (int i = 0; i < shotsByBurst[3]; i++)
        {
            Projectile projectile11 = Instantiate(shots[3], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
            projectile11.transform.SetPositionAndRotation(projectile11.transform.position, canons[8].transform.rotation);
            projectile11.transform.Rotate(0, 0, -135);

            Projectile projectile21 = Instantiate(shots[3], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
            projectile21.transform.SetPositionAndRotation(projectile21.transform.position, canons[9].transform.rotation);
            projectile21.transform.Rotate(0, 0, -135);

            Projectile projectile31 = Instantiate(shots[3], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
            projectile31.transform.SetPositionAndRotation(projectile31.transform.position, canons[10].transform.rotation);
            projectile31.transform.Rotate(0, 0, -135);

            Projectile projectile41 = Instantiate(shots[3], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
            projectile41.transform.SetPositionAndRotation(projectile41.transform.position, canons[11].transform.rotation);
            projectile41.transform.Rotate(0, 0, -135);

            Projectile projectile51 = Instantiate(shots[3], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile51.transform.SetPositionAndRotation(projectile51.transform.position, canons[1].transform.rotation);
            projectile51.transform.Rotate(0, 0, -135);

            // The shots[4] projectiles get no extra turn, so they fly along canons[6] and
            // canons[7] as set.
            Projectile projectile61 = Instantiate(shots[4], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
            projectile61.transform.SetPositionAndRotation(projectile61.transform.position, canons[6].transform.rotation);

            Projectile projectile71 = Instantiate(shots[4], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
            projectile71.transform.SetPositionAndRotation(projectile71.transform.position, canons[7].transform.rotation);

            Projectile projectile81 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
            projectile81.transform.SetPositionAndRotation(projectile81.transform.position, canons[1].transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots[3]);
        }
        // Cooldown between pattern 3 and pattern 4.
        yield return new WaitForSeconds(cooldown[3]);
        // Pattern 4 keeps pattern 3's eight-projectile layout, but the shots[3] turn changes to
        // -45 degrees, 90 degrees away from pattern 3's -135.
        for (int i = 0; i < shotsByBurst[4]; i++)
        {
            Projectile projectile11 = Instantiate(shots[3], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
            projectile11.transform.SetPositionAndRotation(projectile11.transform.position, canons[8].transform.rotation);
            projectile11.transform.Rotate(0, 0, -45);

            Projectile projectile21 = Instantiate(shots[3], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
            projectile21.transform.SetPositionAndRotation(projectile21.transform.position, canons[9].transform.rotation);
            projectile21.transform.Rotate(0, 0, -45);

            Projectile projectile31 = Instantiate(shots[3], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
            projectile31.transform.SetPositionAndRotation(projectile31.transform.position, canons[10].transform.rotation);
            projectile31.transform.Rotate(0, 0, -45);

            Projectile projectile41 = Instantiate(shots[3], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
            projectile41.transform.SetPositionAndRotation(projectile41.transform.position, canons[11].transform.rotation);
            projectile41.transform.Rotate(0, 0, -45);

            Projectile projectile51 = Instantiate(shots[3], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile51.transform.SetPositionAndRotation(projectile51.transform.position, canons[1].transform.rotation);
            projectile51.transform.Rotate(0, 0, -45);

            Projectile projectile61 = Instantiate(shots[4], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
            projectile61.transform.SetPositionAndRotation(projectile61.transform.position, canons[6].transform.rotation);

            Projectile projectile71 = Instantiate(shots[4], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
            projectile71.transform.SetPositionAndRotation(projectile71.transform.position, canons[7].transform.rotation);

            Projectile projectile81 = Instantiate(shots[1], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
            projectile81.transform.SetPositionAndRotation(projectile81.transform.position, canons[0].transform.rotation);

            yield return new WaitForSeconds(timeBetweenShots[4]);
        }
        // The last cooldown separates this cycle's final burst from the next cycle's preparingTime
        // wait.
        yield return new WaitForSeconds(cooldown[4]);
        // The flag is set only here, at the very end, so the next Update starts a new cycle. If
        // the coroutine stops before reaching this line, the flag stays false and Update never
        // starts another cycle.
        canShoot = true;
    }
}
