/*
 * Drives a boss's attack loop as a repeating coroutine. Update starts Fire whenever the canShoot
 * flag is set, and Fire clears that flag at once and sets it again only after its last cooldown,
 * so only one cycle runs at a time. Each cycle waits preparingTime, then plays six phases in a
 * fixed order. Phase k fires shotsByBurst[k] rounds spaced by timeBetweenShots[k] and is followed
 * by cooldown[k]. Every projectile is spawned at a cannon's position, given that cannon's
 * rotation, and then turned about its local z axis, where 180 degrees points it opposite the
 * cannon's facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss3 : MonoBehaviour
{
    /// <summary>
    /// Projectile prefabs. Fire reads entries 0 to 7, so at least eight are needed: entry 3 is used
    /// for the 25-shot fans, and entries 6 and 7 alternate in the last phase.
    /// </summary>
    public Projectile[] shots;
    public float preparingTime;
    /// <summary>
    /// Per-phase loop counts, indexed 0 to 5 in the order Fire runs the phases. A count of zero
    /// skips that phase's shots, but its cooldown is still waited.
    /// </summary>
    public int[] shotsByBurst;
    /// <summary>
    /// Seconds waited after each spawn or fan within a phase, indexed like shotsByBurst. Phase 4
    /// shortens its middle gap by 0.3 seconds.
    /// </summary>
    public float[] timeBetweenShots;
    /// <summary>
    /// Seconds waited after a phase finishes, before the next one starts; cooldown[5] ends the
    /// cycle.
    /// </summary>
    public float[] cooldown;
    /// <summary>
    /// Spawn points. Indices 4 to 9 and 12 are used, so the array needs at least 13 entries, and
    /// only each entry's position and rotation are read.
    /// </summary>
    public GameObject[] canons;
    /// <summary>
    /// True only while no Fire cycle is running; it is the only link between Update and the
    /// coroutine.
    /// </summary>
    private bool canShoot;



    // Start is called before the first frame update
    void Start()
    {

        // Lets the first Update start a cycle.
        canShoot = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. StartCoroutine runs Fire up to its first yield immediately, so the
        // flag is already false when Update returns and no second cycle starts while one is
        // running.
        if (this.canShoot)
        {
            StartCoroutine(this.Fire());
        }
    }

    /// <summary>
    /// Runs one full attack cycle. The preparingTime wait is repeated at the start of every cycle,
    /// not only the first, so a cycle lasts preparingTime plus each phase's waits plus all six
    /// cooldowns.
    /// </summary>
    public IEnumerator Fire()
    {
        this.canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        // Phase 0 alternates shots[0] from cannon 8 and shots[1] from cannon 9, waiting after
        // each. With shotsByBurst[0] = 3 and timeBetweenShots[0] = 0.25, it fires six shots over
        // 1.5 seconds.
        for (int i = 0; i < shotsByBurst[0]; i++)
        {
            // The 90 degree rotation given to Instantiate is replaced on the next line by the
            // cannon's rotation. The 180 degree local turn after that reverses the shot relative
            // to the cannon's orientation.
            var p1 = Instantiate(this.shots[0], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[8].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);
            yield return new WaitForSeconds(timeBetweenShots[0]);
            var p2 = Instantiate(this.shots[1], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[9].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);
            yield return new WaitForSeconds(timeBetweenShots[0]);
        }

        yield return new WaitForSeconds(cooldown[0]);

        // Phase 1 uses the same alternation between cannons 8 and 9, but both cannons fire
        // shots[2] and the timing comes from index 1.
        for (int i = 0; i < shotsByBurst[1]; i++)
        {
            var p1 = Instantiate(this.shots[2], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[8].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[1]);
            
            var p2 = Instantiate(this.shots[2], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[9].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[1]);
        }

        yield return new WaitForSeconds(cooldown[1]);

        // Phase 2 fires five-shot fans of shots[3] from cannons 8, 4, 12, 5 and 9 in turn, waiting
        // after each fan. One round therefore spawns 25 projectiles and takes five
        // timeBetweenShots[2] waits.
        for ( int i=0; i < shotsByBurst[2]; i++ )
        {
            var p1 = Instantiate(this.shots[3], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[8].transform.rotation);
            // The turns from 160 to 200 degrees space the fan 10 degrees apart, reaching 20
            // degrees to either side of the reversed cannon direction. All five shots of one fan
            // spawn in the same frame.
            p1.transform.Rotate(0f, 0f, 160f);

            var p2 = Instantiate(this.shots[3], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[8].transform.rotation);
            p2.transform.Rotate(0f, 0f, 170f);

            var p3 = Instantiate(this.shots[3], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p3.transform.SetPositionAndRotation(p3.transform.position, this.canons[8].transform.rotation);
            p3.transform.Rotate(0f, 0f, 180f);

            var p4 = Instantiate(this.shots[3], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p4.transform.SetPositionAndRotation(p4.transform.position, this.canons[8].transform.rotation);
            p4.transform.Rotate(0f, 0f, 190f);

            var p5 = Instantiate(this.shots[3], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p5.transform.SetPositionAndRotation(p5.transform.position, this.canons[8].transform.rotation);
            p5.transform.Rotate(0f, 0f, 200f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p11 = Instantiate(this.shots[3], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p11.transform.SetPositionAndRotation(p11.transform.position, this.canons[4].transform.rotation);
            p11.transform.Rotate(0f, 0f, 160f);

            var p12 = Instantiate(this.shots[3], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p12.transform.SetPositionAndRotation(p12.transform.position, this.canons[4].transform.rotation);
            p12.transform.Rotate(0f, 0f, 170f);

            var p13 = Instantiate(this.shots[3], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p13.transform.SetPositionAndRotation(p13.transform.position, this.canons[4].transform.rotation);
            p13.transform.Rotate(0f, 0f, 180f);

            var p14 = Instantiate(this.shots[3], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p14.transform.SetPositionAndRotation(p14.transform.position, this.canons[4].transform.rotation);
            p14.transform.Rotate(0f, 0f, 190f);

            var p15 = Instantiate(this.shots[3], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p15.transform.SetPositionAndRotation(p15.transform.position, this.canons[4].transform.rotation);
            p15.transform.Rotate(0f, 0f, 200f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p21 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p21.transform.SetPositionAndRotation(p21.transform.position, this.canons[12].transform.rotation);
            p21.transform.Rotate(0f, 0f, 160f);

            var p22 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p22.transform.SetPositionAndRotation(p22.transform.position, this.canons[12].transform.rotation);
            p22.transform.Rotate(0f, 0f, 170f);

            var p23 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p23.transform.SetPositionAndRotation(p23.transform.position, this.canons[12].transform.rotation);
            p23.transform.Rotate(0f, 0f, 180f);

            var p24 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p24.transform.SetPositionAndRotation(p24.transform.position, this.canons[12].transform.rotation);
            p24.transform.Rotate(0f, 0f, 190f);

            var p25 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p25.transform.SetPositionAndRotation(p25.transform.position, this.canons[12].transform.rotation);
            p25.transform.Rotate(0f, 0f, 200f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p31 = Instantiate(this.shots[3], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p31.transform.SetPositionAndRotation(p31.transform.position, this.canons[5].transform.rotation);
            p31.transform.Rotate(0f, 0f, 160f);

            var p32 = Instantiate(this.shots[3], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p32.transform.SetPositionAndRotation(p32.transform.position, this.canons[5].transform.rotation);
            p32.transform.Rotate(0f, 0f, 170f);

            var p33 = Instantiate(this.shots[3], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p33.transform.SetPositionAndRotation(p33.transform.position, this.canons[5].transform.rotation);
            p33.transform.Rotate(0f, 0f, 180f);

            var p34 = Instantiate(this.shots[3], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p34.transform.SetPositionAndRotation(p34.transform.position, this.canons[5].transform.rotation);
            p34.transform.Rotate(0f, 0f, 190f);

            var p35 = Instantiate(this.shots[3], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p35.transform.SetPositionAndRotation(p35.transform.position, this.canons[5].transform.rotation);
            p35.transform.Rotate(0f, 0f, 200f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p41 = Instantiate(this.shots[3], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p41.transform.SetPositionAndRotation(p41.transform.position, this.canons[9].transform.rotation);
            p41.transform.Rotate(0f, 0f, 160f);

            var p42 = Instantiate(this.shots[3], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p42.transform.SetPositionAndRotation(p42.transform.position, this.canons[9].transform.rotation);
            p42.transform.Rotate(0f, 0f, 170f);

            var p43 = Instantiate(this.shots[3], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p43.transform.SetPositionAndRotation(p43.transform.position, this.canons[9].transform.rotation);
            p43.transform.Rotate(0f, 0f, 180f);

            var p44 = Instantiate(this.shots[3], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p44.transform.SetPositionAndRotation(p44.transform.position, this.canons[9].transform.rotation);
            p44.transform.Rotate(0f, 0f, 190f);

            var p45 = Instantiate(this.shots[3], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p45.transform.SetPositionAndRotation(p45.transform.position, this.canons[9].transform.rotation);
            p45.transform.Rotate(0f, 0f, 200f);

            yield return new WaitForSeconds(timeBetweenShots[2]);
        }

        yield return new WaitForSeconds(cooldown[2]);

        // Phase 3 alternates between cannons 8 and 9 again, this time with shots[4] and the index
        // 3 timing.
        for ( int i = 0; i < shotsByBurst[3]; i++ )
        {
            var p1 = Instantiate(this.shots[4], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[8].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[3]);

            var p2 = Instantiate(this.shots[4], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[9].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[3]);
        }

        yield return new WaitForSeconds(cooldown[3]);

        // Phase 4 fires shots[5] from cannons 6, 12 and 7, in that order.
        for ( int i = 0; i < shotsByBurst[4]; i++ )
        {
            var p6 = Instantiate(this.shots[5], this.canons[6].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p6.transform.SetPositionAndRotation(p6.transform.position, this.canons[6].transform.rotation);
            p6.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[4]);

            var p7 = Instantiate(this.shots[5], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p7.transform.SetPositionAndRotation(p7.transform.position, this.canons[12].transform.rotation);
            p7.transform.Rotate(0f, 0f, 180f);

            // This middle gap is 0.3 seconds shorter than the other two. With timeBetweenShots[4]
            // = 0.5, the three waits are 0.5, 0.2 and 0.5, so one round lasts 1.2 seconds.
            yield return new WaitForSeconds(timeBetweenShots[4] - 0.3f);

            var p8 = Instantiate(this.shots[5], this.canons[7].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p8.transform.SetPositionAndRotation(p8.transform.position, this.canons[7].transform.rotation);
            p8.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[4]);
        }

        yield return new WaitForSeconds(cooldown[4]);

        // Phase 5 alternates shots[6] from cannon 4 and shots[7] from cannon 5.
        for ( int i = 0; i < shotsByBurst[5]; i++ )
        {
            var p1 = Instantiate(this.shots[6], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[4].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[5]);

            var p2 = Instantiate(this.shots[7], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[5].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[5]);
        }

        yield return new WaitForSeconds(cooldown[5]);

        // The flag is set again only after the last cooldown. The next Update then starts a new
        // cycle, which begins with the preparingTime wait.
        this.canShoot = true;
    }
}
