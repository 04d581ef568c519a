/*
 * Drives one boss fight in Unity. The boss slides down into place, then loops an attack cycle
 * whose patterns grow harsher as its life falls, and on death it grants unlocks and a Steam
 * achievement. Update moves the object down until it reaches y 2.2, snaps it to (0, 2.2, 0) and
 * sets canShoot. From then on, each time canShoot is true, Update starts Fire, which clears the
 * flag at once and sets it again only at the end, so cycles never overlap. Fire runs three timed
 * phases in order, spins the boss through Turn during the first, and reads life again before each
 * phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Must sit on a GameObject that also has a Boss component. Every array below must be filled to at
/// least the indices Fire reads, or an IndexOutOfRangeException is thrown partway through a cycle.
/// </summary>
public class BossOccam : MonoBehaviour
{
    /// <summary>
    /// Index 0 is fired from all eight radial canons in every cycle and from canon 4 during
    /// summons. Indices 1, 2 and 3 are the second-phase shot above 60%, at or below 60%, and at or
    /// below 30% of max life.
    /// </summary>
    public Projectile[] shots;
    /// <summary>
    /// Indices 0 to 2 are spawned while life is above half of max life, and 3 to 5 once it is at or
    /// below half. Entries 0 and 3 spawn twice per volley, at canons 10 and 11.
    /// </summary>
    public Enemy[] summons;
    /// <summary>
    /// Seconds Fire waits at the start of every cycle before its first volley.
    /// </summary>
    public float preparingTime = 0f;
    /// <summary>
    /// Volley counts. Indices 0, 1 and 2 serve the radial phase above 60%, at or below 60%, and at
    /// or below 30% of max life; 3, 4 and 5 serve the second phase in the same bands; 6 serves the
    /// summon phase. A count of zero or less skips that phase's volleys but not its cooldown.
    /// </summary>
    public int[] shotsByBurst;
    /// <summary>
    /// Seconds after each volley, indexed the same way as shotsByBurst.
    /// </summary>
    public float[] timeBetweenShots;
    /// <summary>
    /// Pause after the radial, second and summon phases, at indices 0, 1 and 2.
    /// </summary>
    public float[] cooldown;
    public float preparingMoveTime = 0f;
    public float[] moveCooldown;
    public float[] movementLimits;
    /// <summary>
    /// Only index 0 is read: half of it is the distance moved down per frame during the entry, so
    /// entry speed depends on frame rate.
    /// </summary>
    public float[] movementSpeeds;
    /// <summary>
    /// Spawn points. Canons 0 to 7 fire the radial burst, 2 to 6 fire the second phase, and 8 to 11
    /// release summons. Each spawned object takes its canon's world position and rotation.
    /// </summary>
    public GameObject[] canons;


    /// <summary>
    /// When true, the next Update starts a Fire cycle. Fire clears it before its first yield, so
    /// each setting starts at most one cycle.
    /// </summary>
    private bool canShoot = false;
    private bool canShootStart = false;
    /// <summary>
    /// Becomes true once the entry move ends and is never cleared, so the descent and snap happen
    /// once.
    /// </summary>
    private bool started = false;
    private Boss boss;
    /// <summary>
    /// Cached here, so the life thresholds stay relative to maxLife as it was at Start.
    /// </summary>
    private float bossMaxLife;
    private void Start()
    {
        // Without a Boss on this object this yields null, and the next line throws.
        boss = GetComponent<Boss>();
        bossMaxLife = boss.maxLife;
        canShoot = false;
        started = false;
        boss.PlaySound();
    }
	private void Update()
    {
        // StartCoroutine runs Fire synchronously up to its first yield, which comes after canShoot
        // = false. This cannot start a second cycle on a later frame while one is running.
        if (canShoot)
        {
            StartCoroutine(Fire());
        }

        // While above y 2.2, the boss moves down each frame. The first frame at or below that
        // height snaps it to (0, 2.2, 0), which also resets x and z, and arms the first cycle. For
        // example, with movementSpeeds[0] = 0.2 it moves 0.1 per frame, about 10 frames from y
        // 3.2.
        if (transform.position.y > 2.2 && !started)
        {
            transform.position += Vector3.down * (movementSpeeds[0] / 2);
        }
        else if (!started)
        {
            transform.position = new Vector3(0, 2.2f, 0);
            canShoot = true;
            started = true;
        }
	}

    /// <summary>
    /// One attack cycle of three phases, each choosing its pattern by comparing current life with
    /// bossMaxLife. With max life 100 and life 70, the radial phase uses band index 0 with Turn(2,
    /// 3), phase two fires shots[1] from canons 2 and 6, and summons use entries 0 to 2. At life 45
    /// the radial phase uses index 1 with Turn(1.5, 4), phase two fires shots[2] from four canons,
    /// and summons use entries 3 to 5, since 45 is at or below 50.
    /// </summary>
    public IEnumerator Fire()
    {
        canShoot = false;

        yield return new WaitForSeconds(preparingTime);

        int i = 0;
        // Bands are tested from the lowest threshold up, so life 25 matches the 30% band before
        // the 60% one. Equality falls into the lower band: life exactly 30 of 100 counts as at or
        // below 30%.
        if (boss.GetLife() <= bossMaxLife * 30 / 100)
        {
            // Turn is started, not awaited, so the spin runs alongside the volleys. Turn(1, 4)
            // takes 1440 frames whatever the volleys' length.
            StartCoroutine(this.Turn(1, 4));

            while (i < shotsByBurst[2])
            {
                // The rotation passed to Instantiate is replaced on the next line by the canon's
                // rotation, so only the canon's position and rotation decide where the shot goes.
                Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                Projectile projectile4 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                projectile4.transform.SetPositionAndRotation(projectile4.transform.position, canons[3].transform.rotation);
                Projectile projectile5 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                Projectile projectile6 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                projectile6.transform.SetPositionAndRotation(projectile6.transform.position, canons[5].transform.rotation);
                Projectile projectile7 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile7.transform.SetPositionAndRotation(projectile7.transform.position, canons[6].transform.rotation);
                Projectile projectile8 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                projectile8.transform.SetPositionAndRotation(projectile8.transform.position, canons[7].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[2]);
            }
            // All three bands of the radial phase share cooldown[0].
            yield return new WaitForSeconds(cooldown[0]);
        }
        else if (boss.GetLife() <= bossMaxLife * 60 / 100)
        {
            StartCoroutine(this.Turn(1.5f, 4));

            while (i < shotsByBurst[1])
            {
                Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                Projectile projectile4 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                projectile4.transform.SetPositionAndRotation(projectile4.transform.position, canons[3].transform.rotation);
                Projectile projectile5 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                Projectile projectile6 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                projectile6.transform.SetPositionAndRotation(projectile6.transform.position, canons[5].transform.rotation);
                Projectile projectile7 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile7.transform.SetPositionAndRotation(projectile7.transform.position, canons[6].transform.rotation);
                Projectile projectile8 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                projectile8.transform.SetPositionAndRotation(projectile8.transform.position, canons[7].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[1]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }
        else
        {
            StartCoroutine(this.Turn(2, 3));

            while (i < shotsByBurst[0])
            {
                Projectile projectile1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[0].transform.rotation);
                Projectile projectile2 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[1].transform.rotation);
                Projectile projectile3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[2].transform.rotation);
                Projectile projectile4 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                projectile4.transform.SetPositionAndRotation(projectile4.transform.position, canons[3].transform.rotation);
                Projectile projectile5 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                Projectile projectile6 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                projectile6.transform.SetPositionAndRotation(projectile6.transform.position, canons[5].transform.rotation);
                Projectile projectile7 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile7.transform.SetPositionAndRotation(projectile7.transform.position, canons[6].transform.rotation);
                Projectile projectile8 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
                projectile8.transform.SetPositionAndRotation(projectile8.transform.position, canons[7].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[0]);
            }
            yield return new WaitForSeconds(cooldown[0]);
        }

        // Life is read again here, so damage taken during the radial phase can move this phase
        // into a harsher band.
        if (boss.GetLife() <= bossMaxLife * 30 / 100)
        {
            i = 0;

            while (i < shotsByBurst[5])
            {
                // Shots leave canons 2, 6, 3, 5 and 4 in that order. The bands add canons: two
                // above 60%, four at or below 60%, five at or below 30%.
                Projectile projectile1 = Instantiate(shots[3], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[2].transform.rotation);
                Projectile projectile2 = Instantiate(shots[3], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[6].transform.rotation);
                Projectile projectile3 = Instantiate(shots[3], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[3].transform.rotation);
                Projectile projectile4 = Instantiate(shots[3], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                projectile4.transform.SetPositionAndRotation(projectile4.transform.position, canons[5].transform.rotation);
                Projectile projectile5 = Instantiate(shots[3], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[5]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else if (boss.GetLife() <= bossMaxLife * 60 / 100)
        {
            i = 0;

            while (i < shotsByBurst[4])
            {
                Projectile projectile1 = Instantiate(shots[2], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[2].transform.rotation);
                Projectile projectile2 = Instantiate(shots[2], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[6].transform.rotation);
                Projectile projectile3 = Instantiate(shots[2], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
                projectile3.transform.SetPositionAndRotation(projectile3.transform.position, canons[3].transform.rotation);
                Projectile projectile4 = Instantiate(shots[2], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
                projectile4.transform.SetPositionAndRotation(projectile4.transform.position, canons[5].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[4]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }
        else
        {
            i = 0;

            while (i < shotsByBurst[3])
            {
                Projectile projectile1 = Instantiate(shots[1], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
                projectile1.transform.SetPositionAndRotation(projectile1.transform.position, canons[2].transform.rotation);
                Projectile projectile2 = Instantiate(shots[1], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
                projectile2.transform.SetPositionAndRotation(projectile2.transform.position, canons[6].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[3]);
            }
            yield return new WaitForSeconds(cooldown[1]);
        }

        // The summon phase uses a single 50% threshold rather than the 30/60 bands. Both branches
        // share shotsByBurst[6], timeBetweenShots[6] and cooldown[2].
        if (boss.GetLife() <= bossMaxLife * 50 / 100)
        {
            i = 0;
            while (i < shotsByBurst[6])
            {
                Enemy enemy1 = Instantiate(summons[3], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
                enemy1.transform.SetPositionAndRotation(enemy1.transform.position, canons[10].transform.rotation);
                // After the canon's rotation is copied, each summon turns 180 degrees about its
                // own z axis, so it faces opposite to the canon's direction.
                enemy1.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy2 = Instantiate(summons[3], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
                enemy2.transform.SetPositionAndRotation(enemy2.transform.position, canons[11].transform.rotation);
                enemy2.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy3 = Instantiate(summons[4], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
                enemy3.transform.SetPositionAndRotation(enemy3.transform.position, canons[8].transform.rotation);
                enemy3.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy4 = Instantiate(summons[5], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
                enemy4.transform.SetPositionAndRotation(enemy4.transform.position, canons[9].transform.rotation);
                enemy4.transform.Rotate(0f, 0f, 180, Space.Self);
                // Each summon volley also fires one shots[0] from canon 4.
                Projectile projectile5 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[6]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }
        else
        {
            i = 0;
            while (i < shotsByBurst[6])
            {
                Enemy enemy1 = Instantiate(summons[0], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
                enemy1.transform.SetPositionAndRotation(enemy1.transform.position, canons[10].transform.rotation);
                enemy1.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy2 = Instantiate(summons[0], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
                enemy2.transform.SetPositionAndRotation(enemy2.transform.position, canons[11].transform.rotation);
                enemy2.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy3 = Instantiate(summons[1], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
                enemy3.transform.SetPositionAndRotation(enemy3.transform.position, canons[8].transform.rotation);
                enemy3.transform.Rotate(0f, 0f, 180, Space.Self);
                Enemy enemy4 = Instantiate(summons[2], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
                enemy4.transform.SetPositionAndRotation(enemy4.transform.position, canons[9].transform.rotation);
                enemy4.transform.Rotate(0f, 0f, 180, Space.Self);
                Projectile projectile5 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
                projectile5.transform.SetPositionAndRotation(projectile5.transform.position, canons[4].transform.rotation);
                i++;
                yield return new WaitForSeconds(timeBetweenShots[6]);
            }
            yield return new WaitForSeconds(cooldown[2]);
        }
      

        // Re-arms Update, which starts the next cycle on its following frame.
        canShoot = true;

    }

    /// <summary>
    /// Spins the boss by speed degrees about z each frame until r has reached 360 turns times. The
    /// rate is per frame, so duration is in frames: Turn(2, 3) takes 180 frames per turn, 540 in
    /// all.
    /// </summary>
    public IEnumerator Turn(float speed, int turns)
    {
        int t = 0;
        float r = 0;
        while(t < turns)
        {
            // Frames with zero deltaTime, such as while Time.timeScale is 0, add no rotation and
            // do not advance the count.
            if (Time.deltaTime > 0)
            {
                this.transform.Rotate(0, 0, speed);
                r += speed;
                if (r >= 360)
                {
                    // Resetting to 0 drops any overshoot past 360. The speeds Fire passes (1, 1.5
                    // and 2) divide 360 exactly, so each counted turn ends on a whole revolution.
                    r = 0;
                    t++;
                }
            }
            // WaitForEndOfFrame resumes after the frame has rendered, giving one rotation step per
            // frame.
            yield return new WaitForEndOfFrame();
        }
        
    }

	/// <summary>
	/// Unity calls this whenever the object is destroyed; the unlocks run only when damage has
	/// brought life to 0, not when a scene unload or quit destroys the boss alive.
	/// </summary>
	void OnDestroy()
	{
		if (boss.GetLife() > 0)
			return;
		PlayerPrefsManager.UnlockBoss(1);
		PlayerPrefsManager.UnlockSkin(1);
		// The achievement's current state is looked up first, so Trigger runs only when it is not
		// already unlocked.
		if (!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_OCCAM").State)
		{
		    Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_OCCAM", true);
		}
	}
}
