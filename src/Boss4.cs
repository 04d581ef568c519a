/*
 * Runs two independent attack loops for a boss, each a coroutine gated by its own flag that Update
 * checks every frame. Fire repeats a main pattern of five phases that use settings at indices 1 to
 * 4; it starts on the first frame and waits preparingTime at the top of each cycle. FireStart
 * repeats a barrage that uses index 0 and begins once Update's own timer reaches preparingTime. It
 * counts its rounds in barrageRounds so it can add extra shots later. The two loops share the
 * prefab and cannon arrays but never wait on each other, so their shots overlap freely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss4 : MonoBehaviour
{
    /// <summary>
    /// Projectile prefabs. Entries 0 to 5 are read, and entry 0 is used only by the barrage.
    /// </summary>
    public Projectile[] shots;
    public float preparingTime;
    /// <summary>
    /// Per-phase settings indexed 0 to 4. Index 0 drives FireStart, indices 1 to 4 drive Fire, and
    /// index 4 is shared by Fire's last three phases.
    /// </summary>
    public int[] shotsByBurst;
    public float[] timeBetweenShots;
    public float[] cooldown;
    /// <summary>
    /// Spawn points. Indices 4 to 9 and 12 are read, so at least 13 entries are needed.
    /// </summary>
    public GameObject[] canons;
    private bool canShoot;
    /// <summary>
    /// True while the barrage loop is idle and may start another round. It starts false, so the
    /// barrage waits for the timer in Update.
    /// </summary>
    private bool canShootStart;
    /// <summary>
    /// Completed barrage rounds. From round 6 onward each barrage adds three extra shots.
    /// </summary>
    private int barrageRounds;
    /// <summary>
    /// Seconds counted up in Update until the barrage first starts; the value 2.0 acts as its stop
    /// value.
    /// </summary>
    private float startTimer;



    // Start is called before the first frame update
    void Start()
    {

        this.canShoot = true;
        this.canShootStart = false;
        this.startTimer = 0.0f;
        this.barrageRounds = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if ( this.canShoot )
        {
            StartCoroutine(this.Fire());
        }
        // This is tested before the timer below, so the first barrage starts one frame after the
        // timer sets this flag.
        if ( this.canShootStart )
        {
            StartCoroutine(this.FireStart());
        }
        // Counting runs only while the timer is below 2.0. A preparingTime of 2 seconds or less is
        // therefore always reached.
        if (startTimer < 2.0f)
        {
            this.startTimer += Time.deltaTime;
            if( this.startTimer >= this.preparingTime )
            {
                // The timer is stopped here, so the flag is set once; after that each barrage
                // round sets it again for the next.
                this.canShootStart = true;
                this.startTimer = 2.0f;
            }
        }
    }

    /// <summary>
    /// Runs one main-pattern cycle. It clears its flag before the first yield, so Update starts it
    /// once per cycle, and sets the flag again at the end.
    /// </summary>
    public IEnumerator Fire()
    {
        this.canShoot = false;
        yield return new WaitForSeconds(preparingTime);

        // In each round, cannons 6 and 7 fire shots[1] together, both turned 180 degrees from
        // their facing.
        for ( int i = 0; i < shotsByBurst[1]; i++ )
        {
            var p1 = Instantiate(this.shots[1], this.canons[6].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[6].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);

            var p2 = Instantiate(this.shots[1], this.canons[7].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[7].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[1]);
        }

        yield return new WaitForSeconds(cooldown[1]);

        // A three-step sweep from cannon 12 with shots[2] at 155, 180 and 205 degrees, 25 degrees
        // to either side of the reversed direction, with a wait after each step.
        for ( int i = 0; i < shotsByBurst[2]; i++ )
        {
            var p1 = Instantiate(this.shots[2], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[12].transform.rotation);
            p1.transform.Rotate(0f, 0f, 155f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p2 = Instantiate(this.shots[2], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[12].transform.rotation);
            p2.transform.Rotate(0f, 0f,180f);

            yield return new WaitForSeconds(timeBetweenShots[2]);

            var p3 = Instantiate(this.shots[2], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p3.transform.SetPositionAndRotation(p3.transform.position, this.canons[12].transform.rotation);
            p3.transform.Rotate(0f, 0f, 205f);

            yield return new WaitForSeconds(timeBetweenShots[2]);
        }

        yield return new WaitForSeconds(cooldown[2]);

        // Repeats the paired cannon 6 and 7 volley with the index 3 timing.
        for ( int i = 0; i < shotsByBurst[3]; i++ )
        {
            var p1 = Instantiate(this.shots[1], this.canons[6].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[6].transform.rotation);
            p1.transform.Rotate(0f, 0f, 180f);

            var p2 = Instantiate(this.shots[1], this.canons[7].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[7].transform.rotation);
            p2.transform.Rotate(0f, 0f, 180f);

            yield return new WaitForSeconds(timeBetweenShots[3]);
        }

        yield return new WaitForSeconds(cooldown[3]);

        // All three remaining phases use shotsByBurst[4], timeBetweenShots[4] and cooldown[4], and
        // all fire from cannon 12. They are single shots[3] at 150 degrees, then shots[4] and
        // shots[5] together at 180, then shots[3] at 210.
        for ( int i = 0; i < shotsByBurst[4]; i++ )
        {
            var p1 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[12].transform.rotation);
            p1.transform.Rotate(0f, 0f, 150f);
            yield return new WaitForSeconds(timeBetweenShots[4]);
        }

        yield return new WaitForSeconds(cooldown[4]);

        for ( int i = 0; i < shotsByBurst[4]; i++ )
        {
            var p2 = Instantiate(this.shots[4], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p2.transform.SetPositionAndRotation(p2.transform.position, this.canons[12].transform.rotation);
            p2.transform.Rotate(0f, 0f,180f);

            var p22 = Instantiate(this.shots[5], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p22.transform.SetPositionAndRotation(p22.transform.position, this.canons[12].transform.rotation);
            p22.transform.Rotate(0f, 0f, 180f);
            yield return new WaitForSeconds(timeBetweenShots[4]);
        }

        yield return new WaitForSeconds(cooldown[4]);

        for ( int i = 0; i < shotsByBurst[4]; i++ )
        {
            var p3 = Instantiate(this.shots[3], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p3.transform.SetPositionAndRotation(p3.transform.position, this.canons[12].transform.rotation);
            p3.transform.Rotate(0f, 0f, 210f);
            yield return new WaitForSeconds(timeBetweenShots[4]);
        }

        yield return new WaitForSeconds(cooldown[4]);

        this.canShoot = true;
    }

    /// <summary>
    /// Runs one barrage round and then rearms itself. Unlike Fire, it has no preparingTime wait,
    /// because Update's timer provides the delay before the first round.
    /// </summary>
    public IEnumerator FireStart()
    {
        this.canShootStart = false;
        // Each step fires two shots[0] from cannons 8 and 9, turned 225 and 135 degrees, which is
        // 45 degrees to either side. With shotsByBurst[0] = 4, that is 8 projectiles a round, or
        // 20 once the three extras are added.
        for ( int i = 0; i < shotsByBurst[0]; i++ )
        {
            var p1 = Instantiate(this.shots[0], this.canons[8].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p1.transform.SetPositionAndRotation(p1.transform.position, this.canons[8].transform.rotation);
            p1.transform.Rotate(0f, 0f, 225f);

            var p11 = Instantiate(this.shots[0], this.canons[9].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
            p11.transform.SetPositionAndRotation(p11.transform.position, this.canons[9].transform.rotation);
            p11.transform.Rotate(0f, 0f,135f);

            // Because barrageRounds increases only after a full round and its cooldown, the extra
            // straight shots from cannons 4, 12 and 5 start in the seventh round and continue from
            // then on.
            if ( barrageRounds >= 6 )
            {
                var extra1 = Instantiate(this.shots[0], this.canons[4].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
                extra1.transform.SetPositionAndRotation(extra1.transform.position, this.canons[4].transform.rotation);
                extra1.transform.Rotate(0f, 0f, 180f);
                var extra2 = Instantiate(this.shots[0], this.canons[12].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));              
                extra2.transform.SetPositionAndRotation(extra2.transform.position, this.canons[12].transform.rotation);
                extra2.transform.Rotate(0f, 0f, 180f);
                var extra3 = Instantiate(this.shots[0], this.canons[5].transform.position, Quaternion.Euler(0.0f, 0.0f, 90.0f));
                extra3.transform.SetPositionAndRotation(extra3.transform.position, this.canons[5].transform.rotation);
                extra3.transform.Rotate(0f, 0f, 180f);
            }
            yield return new WaitForSeconds(timeBetweenShots[0]);
        }

        yield return new WaitForSeconds(cooldown[0]);
        // The flag is set again before barrageRounds is incremented. The next round does not start
        // until a later Update, so it already sees the new count.
        this.canShootStart = true;
        this.barrageRounds++;
    }
}
