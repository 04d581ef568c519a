/*
 * Runs the Lux enemy's fan-shaped bullet patterns and, at level three, halts it partway down the
 * screen. Update picks one firing coroutine by enemy level whenever canShoot is set; that
 * coroutine clears the flag before its first wait and sets it again after the cooldown, so one
 * pattern plays at a time. Each pattern is four sweeps: one rising from 45 degrees in 5-degree
 * steps, one falling from 135 degrees, a pause of timeBetweenBurst, then the same two again. The
 * level one and level two patterns add a second shot 2.5 degrees past the main one, except over a
 * gap of indices that differs per sweep. The prepare effect flashes on during each wait between
 * shots.
 */
using System.Collections;
using UnityEngine;

public class Lux3: Projectile
{
    public Projectile shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float timeBetweenBurst;
    public float cooldown;
    /// <summary>
    /// Gate shared by Update and the three firing coroutines.
    /// </summary>
    private bool canShoot;
    /// <summary>
    /// Cleared by the first StopMove, so the stop runs only once.
    /// </summary>
    private bool canMove;

    public GameObject prepFire;
    public bool canPrep;


    // Use this for initialization
    void Start()
    {
        canMove = true;
        // Starts true, so the first pattern begins on the first Update without any outside call.
        canShoot = true;
        enemy = GetComponentInParent<Enemy>();
        prepFire.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
        {
            // Checked from the highest level down, so a level three enemy takes this branch even
            // if it also reports lower levels; level three and level two both use FireLevel2.
            if (enemy.GetLevelThree())
            {
                StartCoroutine(FireLevel2());
            }
            else if (enemy.GetLevelTwo())
            {
                StartCoroutine(FireLevel2());
            }
            else if (enemy.GetLevelOne())
            {
                StartCoroutine(FireLevel1());
            }
            else
            {
                StartCoroutine(Fire());
            }
        }

        // Once a level three enemy is below y 4.5, movement stops two seconds later.
        if (enemy.GetLevelThree())
        {
            if(enemy.transform.position.y < 4.5f && canMove )
            {
                StartCoroutine(StopMove());
            }
        }
    }

    /// <summary>
    /// Level one pattern: four sweeps, each adding half-step shots outside a gap.
    /// </summary>
    public IEnumerator FireLevel1()
    {

        canShoot = false;
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            // Angles run 45, 50, 55 and up; with shotsByBurst 10 the last shot is at 90 degrees.
            p.transform.Rotate(0, 0, (45 + 5 * i));
            // For i from 3 to 6 no half-step shot is made, so the angles 62.5 to 77.5 stay empty
            // and leave a gap in the fan.
            if (i <= 2 || i >= 7)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 45 + (2.5f + 5 * i));
            }
            // The effect is on only during the wait after each shot, so it flashes once per shot.
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }

        }
        // Falls from 135 in 5-degree steps; with shotsByBurst 10 it ends at 90, meeting the first
        // sweep.
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            // Here the gap is i from 9 to 12, which lies past the last index when shotsByBurst is
            // 10, so every shot gets its half-step pair.
            if (i <= 8 || i >= 13)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 135 - (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }
        }

        // Pause between the two pairs of sweeps.
        yield return new WaitForSeconds(timeBetweenBurst);


        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (45 + 5 * i));
            // The third sweep puts its gap at i 8 to 11.
            if (i <= 7 || i >= 12)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 45 + (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }
        }
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            // The last sweep uses the same gap indices as the first, but going down from 135.
            if (i <= 2 || i >= 7)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 135 - (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }
        }
        // With shotsByBurst 10 a pattern lasts preparingTime + 40 × timeBetweenShots +
        // timeBetweenBurst + cooldown.
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
    /// <summary>
    /// Pattern for an enemy with no level flag set: the same four sweeps, with no half-step shots.
    /// </summary>
    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (45 + 5 * i));
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }
        }
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots); if (canPrep)
            { prepFire.SetActive(false); }
        }
        yield return new WaitForSeconds(timeBetweenBurst);
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (45 + 5 * i));
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots); if (canPrep)
            { prepFire.SetActive(false); }
        }
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);
            if (canPrep)
            { prepFire.SetActive(false); }
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }

    /// <summary>
    /// Same structure as FireLevel1 with narrower gaps: in the first sweep only i 5 and 6 get no
    /// pair, leaving the angles 72.5 and 77.5 empty.
    /// </summary>
    public IEnumerator FireLevel2()
    {

        canShoot = false;
        yield return new WaitForSeconds(preparingTime);

        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (45 + 5 * i));
            if (i <= 4 || i >= 7)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 45 + (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);

            if (canPrep)
            { prepFire.SetActive(false); }


        }
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            // Gap at i 9 and 10, which as the falling sweep's last two indices come at 87.5 and
            // 82.5 degrees when shotsByBurst is 10.
            if (i <= 8 || i >= 11)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 135 - (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);

            if (canPrep)
            { prepFire.SetActive(false); }

        }

        yield return new WaitForSeconds(timeBetweenBurst);


        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (45 + 5 * i));
            // Gap at i 10 and 11; as in the level one pattern, indices at or past shotsByBurst are
            // never reached.
            if (i <= 9 || i >= 12)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 45 + (2.5f + 5 * i));
            }

            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);

            if (canPrep)
            { prepFire.SetActive(false); }


        }
        for (int i = 0; i < shotsByBurst; i++)
        {
            Projectile p = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
            p.transform.Rotate(0, 0, (135 - 5 * i));
            // Gap at i 3 and 4, so the angles 117.5 and 112.5 stay empty.
            if (i <= 2 || i >= 5)
            {
                Projectile nestedP = Instantiate(shot, transform.position, Quaternion.Euler(0, 0, 90));
                nestedP.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
                nestedP.transform.Rotate(0, 0, 135 - (2.5f + 5 * i));
            }
            if (canPrep)
            { prepFire.SetActive(true); }
            yield return new WaitForSeconds(timeBetweenShots);

            if (canPrep)
            { prepFire.SetActive(false); }



        }

        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }

    /// <summary>
    /// Halts the enemy two seconds after it is triggered.
    /// </summary>
    public IEnumerator StopMove()
    {
        canMove = false;
        yield return new WaitForSeconds(2);
        // Stops movement by zeroing the enemy's speed; nothing here restores it.
        enemy.speed = 0;
    }

    private void OnDestroy()
    {
        // Grants the Lux achievement when a level three Lux is killed (life brought to 0, which a
        // scene unload does not do), only if it is not already unlocked.
        if(enemy.GetLevelThree() && enemy.GetLife() <= 0 && Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_LUX").State==false)
        {
            Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_LUX", true);
        }
    }
}
