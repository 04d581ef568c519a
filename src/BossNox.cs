/*
 * Drives one boss through a scripted fight: it descends to a fixed spot, then loops a three-burst
 * firing pattern whose cannons and projectile types depend on how much life it has left, and on a
 * kill it records unlocks. Update moves the boss down each frame until it reaches y = 2.5, then
 * sets canShoot, which makes the next Update start the Fire coroutine. Fire clears canShoot at
 * once, waits, runs the three bursts in order and sets canShoot again at the end. Update and Fire
 * hand the canShoot flag back and forth this way, so a new cycle starts only after the last one
 * ends. Each burst compares the Boss component's life with bossMaxLife to pick its pattern, and
 * OnDestroy reads the same life to decide whether to unlock anything.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class implement the boss 5 - NOX
/// </summary>

public class BossNox : MonoBehaviour
{
	// Array of shots
	public Projectile[] shots;

	// Enemy to summon
	public Enemy[] summons;

	// Time to stop before firing
	public float preparingTime;

	// Number of shots by burst
	public int[] shotsByBurst;

	// Time between shots of the boss
	public float[] timeBetweenShots;

	// Cooldown between bursts
	public float[] cooldown;

	// Time to stop before summoning
	public float preparingMoveTime;

	// Cooldown between summons
	public float[] moveCooldown;

	// Limits of the boss movement
	public float[] movementLimits;

	// Speeds of the boss movement
	public float[] movementSpeeds;

	// Array of cannons
	public GameObject[] canons;

	// If the boss can shoot or not
	private bool canShoot;

	// If the boss can shoot or not at the start of the game
	private bool canShootStart;

	// If the boss has already finished climbing or not
	private bool started;

	// Store components of the boss
	private Boss boss;

	// Max life of the boss
	private float bossMaxLife;

	/// <summary>
	/// Set initial values of the boss
	/// </summary>
	void Start()
	{
		// The Boss component must be on the same GameObject; if it is missing, GetComponent
		// returns null and the next line throws, and Fire and OnDestroy, which read life through
		// it, would fail too.
		boss = GetComponent<Boss>();
		// Max life is read once here, and the 30% and 60% phase thresholds in Fire are computed
		// from this snapshot, so a later change to boss.maxLife does not move them.
		bossMaxLife = boss.maxLife;
		// With both flags false, Update stays in the descent branch and does not start Fire until
		// the boss has arrived.
		canShoot = false;
		started = false;
		boss.PlaySound();
	}

	/// <summary>
	/// Move boss to initial position and then let it shoot
	/// </summary>
	void Update()
    {
		// Boss can shoot
		if (canShoot)
		{
			// StartCoroutine runs Fire up to its first yield within this call, and Fire's first
			// statement clears canShoot, so the next frame does not start a second cycle while
			// this one is still waiting.
			StartCoroutine(Fire());
		}

		// Boss has not reached initial position
		if (transform.position.y > 2.5 && !started)
		{
			// Moves down by half of movementSpeeds[0] world units per frame, not scaled by time;
			// e.g. movementSpeeds[0] = 0.1 drops 0.05 per frame, so from y = 6 it takes about 70
			// frames to reach 2.5.
			transform.position += Vector3.down * movementSpeeds[0]/2;
		}
		// Boss has reached initial position
		else if (!started)
		{
			// The last step can end below 2.5, so the position is snapped to exactly (0, 2.5, 0);
			// this also resets x and z to 0.
			transform.position = new Vector3(0f, 2.5f, 0f);
			// Setting started makes both descent branches unreachable from now on, and canShoot
			// lets the next Update start the first firing cycle.
			canShoot = true;
			started = true;
		}
	}

	/// <summary>
	/// Spawn bullets from the cannons according to the current phase of the boss
	/// </summary>
	public IEnumerator Fire()
	{
		// Stop firing while waiting
		canShoot = false;

		// Wait a few seconds before spawning shots
		yield return new WaitForSeconds(preparingTime);

		// Number of bursts fired
		int i = 0;

		// Phase 3
		if (boss.GetLife() <= bossMaxLife * 30 / 100)
		{
			// Spawn random shots
			while (i < shotsByBurst[0])
			{
				// Phase 3 was chosen above because life is at most 30% of bossMaxLife; e.g. with
				// bossMaxLife = 1000, life ≤ 300 selects phase 3, 301 to 600 phase 2 and above 600
				// phase 1. Inside the loop, even steps (i = 0, 2, …) and odd steps alternate
				// between two cannon sets, so shotsByBurst[0] = 3 fires even, odd, even.
				if (i % 2 == 0)
				{
					// Instantiate places the projectile at the cannon with a fixed 90° z rotation;
					// once it returns, the next line replaces that rotation with the cannon's own
					// world rotation, so the projectile points the way its cannon points. The same
					// pair of lines repeats for every shot below.
					Projectile e1 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
					Projectile e2 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[3].transform.rotation);
					// In this even step, only cannon 4 gets shots[1]; the other four cannons fire
					// shots[0].
					Projectile e3 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[4].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[5].transform.rotation);
					Projectile e6 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[7].transform.rotation);
				}
				else
				{
					// The odd step of phase 3 fires seven shots: shots[0] from cannons 0, 2, 4, 6,
					// 8 and shots[1] from cannons 1 and 7.
					Projectile e1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e2 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[1].transform.rotation);
					Projectile e3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[2].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[4].transform.rotation);
					Projectile e5 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[6].transform.rotation);
					Projectile e6 = Instantiate(shots[1], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[7].transform.rotation);
					Projectile e7 = Instantiate(shots[0], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e7.transform.SetPositionAndRotation(e7.transform.position, canons[8].transform.rotation);
				}
				// The counter advances before the wait, and a wait follows every step including
				// the last, so the burst lasts shotsByBurst[0] × timeBetweenShots[0] seconds; e.g.
				// 6 steps at 0.25 s take 1.5 s before the cooldown. A count of 0 spawns nothing
				// and goes straight to the cooldown.
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[0]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[0]);
		}
		// Phase 2
		else if (boss.GetLife() <= bossMaxLife * 60 / 100)
		{
			// Spawn random shots
			while (i < shotsByBurst[0])
			{
				// Phase 2 (life above 30% and at most 60%) uses the same even step as phase 3:
				// five shots, with shots[1] at cannon 4.
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
					Projectile e2 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[3].transform.rotation);
					Projectile e3 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[4].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[5].transform.rotation);
					Projectile e6 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[7].transform.rotation);
				}
				else
				{
					// The odd step of phase 2 drops phase 3's two shots[1] and fires only shots[0]
					// from cannons 0, 2, 4, 6, 8.
					Projectile e1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[2].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[4].transform.rotation);
					Projectile e5 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[6].transform.rotation);
					Projectile e7 = Instantiate(shots[0], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e7.transform.SetPositionAndRotation(e7.transform.position, canons[8].transform.rotation);
				}
				// Step count and timing are the same in all three phases of this burst; only the
				// cannon pattern differs.
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[0]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[0]);
		}
		// Phase 1
		else
		{
			// Spawn random shots
			while (i < shotsByBurst[0])
			{
				// In phase 1 (life above 60%), the even step fires four shots[0] from cannons 1,
				// 3, 5, 7, with nothing from cannon 4.
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[0], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
					Projectile e2 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[3].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[5].transform.rotation);
					Projectile e6 = Instantiate(shots[0], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[7].transform.rotation);
				}
				else
				{
					// This odd step is the same as the odd step of phase 2.
					Projectile e1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e3 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[2].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[4].transform.rotation);
					Projectile e5 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[6].transform.rotation);
					Projectile e7 = Instantiate(shots[0], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e7.transform.SetPositionAndRotation(e7.transform.position, canons[8].transform.rotation);
				}
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[0]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[0]);
		}


		// Phase 3
		if (boss.GetLife() <= bossMaxLife * 30 / 100)
		{
			// Spawn targeted shots
			i = 0;
			// Life is read again before this second burst, so a boss that crossed a threshold
			// during the first burst already fires the new phase's pattern here; i was reset
			// because it still held the first burst's count.
			while (i < shotsByBurst[1])
			{
				// This burst fires shots[2] from the outer cannons and shots[1] from cannons 1, 4
				// and 7; in phase 3 the even step fires shots[2] from cannons 0, 2, 6, 8.
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e2 = Instantiate(shots[2], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[2].transform.rotation);
					Projectile e3 = Instantiate(shots[2], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[6].transform.rotation);
					Projectile e4 = Instantiate(shots[2], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[8].transform.rotation);
				}
				else
				{
					// Odd step: shots[2] from cannons 0, 3, 5, 8 and shots[1] from cannons 1, 4,
					// 7, seven shots in all.
					Projectile e1 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e2 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[1].transform.rotation);
					Projectile e3 = Instantiate(shots[2], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[3].transform.rotation);
					Projectile e4 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[4].transform.rotation);
					Projectile e5 = Instantiate(shots[2], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[5].transform.rotation);
					Projectile e6 = Instantiate(shots[1], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[7].transform.rotation);
					Projectile e7 = Instantiate(shots[2], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e7.transform.SetPositionAndRotation(e7.transform.position, canons[8].transform.rotation);
				}
				// The timing of this burst comes from index 1 of shotsByBurst, timeBetweenShots
				// and cooldown, so those arrays need at least two entries here, and three for the
				// third burst.
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[1]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[1]);
		}
		// Phase 2
		else if (boss.GetLife() <= bossMaxLife * 60 / 100)
		{
			// Spawn targeted shots
			i = 0;
			while (i < shotsByBurst[1])
			{
				// Phase 2 shrinks the even step to shots[2] from cannons 0 and 8 only.
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e4 = Instantiate(shots[2], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[8].transform.rotation);
				}
				else
				{
					// The odd step keeps the shots[2] pair at cannons 0 and 8 and adds shots[1] at
					// cannons 1, 4, 7.
					Projectile e1 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e2 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[1].transform.rotation);
					Projectile e3 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[4].transform.rotation);
					Projectile e4 = Instantiate(shots[1], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[7].transform.rotation);
					Projectile e5 = Instantiate(shots[2], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[8].transform.rotation);
				}
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[1]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[1]);
		}
		// Phase 1
		else
		{
			// Spawn targeted shots
			i = 0;
			while (i < shotsByBurst[1])
			{
				// The even step of phase 1 matches phase 2's: shots[2] from cannons 0 and 8.
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[2], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e4 = Instantiate(shots[2], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[8].transform.rotation);
				}
				else
				{
					// The odd step drops the shots[2] pair, leaving only shots[1] from cannons 1,
					// 4, 7, so phase 1 fires two or three shots per step in this burst.
					Projectile e1 = Instantiate(shots[1], canons[1].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[1].transform.rotation);
					Projectile e2 = Instantiate(shots[1], canons[4].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[4].transform.rotation);
					Projectile e3 = Instantiate(shots[1], canons[7].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[7].transform.rotation);
				}
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[1]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[1]);
		}

		// Phase 3
		if (boss.GetLife() <= bossMaxLife * 30 / 100)
		{
			// Spawn straight shots
			i = 0;
			// The third burst reads life once more and mostly uses cannons 9 to 17, so canons
			// needs at least 18 entries; its timing uses index 2 of the three timing arrays.
			while (i < shotsByBurst[2])
			{
				if (i % 2 == 0)
				{
					// Only phase 3 spawns shots[4], from cannons 10, 13, 16, so shots needs five
					// entries once the boss reaches phase 3.
					Projectile e1 = Instantiate(shots[4], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[10].transform.rotation);
					Projectile e2 = Instantiate(shots[4], canons[13].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[13].transform.rotation);
					Projectile e3 = Instantiate(shots[4], canons[16].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[16].transform.rotation);
				}
				else
				{
					// The odd step fires shots[3] from the other six cannons between 9 and 17: 9,
					// 11, 12, 14, 15, 17.
					Projectile e1 = Instantiate(shots[3], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[9].transform.rotation);
					Projectile e2 = Instantiate(shots[3], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[11].transform.rotation);
					Projectile e3 = Instantiate(shots[3], canons[12].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[12].transform.rotation);
					Projectile e4 = Instantiate(shots[3], canons[14].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[14].transform.rotation);
					Projectile e5 = Instantiate(shots[3], canons[15].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[15].transform.rotation);
					Projectile e6 = Instantiate(shots[3], canons[17].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[17].transform.rotation);
				}
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[2]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[2]);
		}
		// Phase 2
		else if (boss.GetLife() <= bossMaxLife * 60 / 100)
		{
			// Spawn straight shots
			i = 0;
			while (i < shotsByBurst[2])
			{
				if (i % 2 == 0)
				{
					// Phase 2 differs from phase 3 here only in firing shots[3] instead of
					// shots[4] from cannons 10, 13, 16; its odd step is identical.
					Projectile e1 = Instantiate(shots[3], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[10].transform.rotation);
					Projectile e2 = Instantiate(shots[3], canons[13].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[13].transform.rotation);
					Projectile e3 = Instantiate(shots[3], canons[16].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[16].transform.rotation);
				}
				else
				{
					Projectile e1 = Instantiate(shots[3], canons[9].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[9].transform.rotation);
					Projectile e2 = Instantiate(shots[3], canons[11].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[11].transform.rotation);
					Projectile e3 = Instantiate(shots[3], canons[12].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[12].transform.rotation);
					Projectile e4 = Instantiate(shots[3], canons[14].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[14].transform.rotation);
					Projectile e5 = Instantiate(shots[3], canons[15].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[15].transform.rotation);
					Projectile e6 = Instantiate(shots[3], canons[17].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[17].transform.rotation);
				}
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[2]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[2]);
		}
		// Phase 1
		else
		{
			// Spawn straight shots
			i = 0;
			while (i < shotsByBurst[2])
			{
				if (i % 2 == 0)
				{
					Projectile e1 = Instantiate(shots[3], canons[10].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[10].transform.rotation);
					Projectile e2 = Instantiate(shots[3], canons[13].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[13].transform.rotation);
					Projectile e3 = Instantiate(shots[3], canons[16].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[16].transform.rotation);
				}
				else
				{
					// Phase 1 keeps phase 2's even step, but its odd step fires shots[0] from
					// cannons 0, 2, 3, 5, 6, 8 of the first group instead of from cannons 9 to 17.
					Projectile e1 = Instantiate(shots[0], canons[0].transform.position, Quaternion.Euler(0, 0, 90));
					e1.transform.SetPositionAndRotation(e1.transform.position, canons[0].transform.rotation);
					Projectile e2 = Instantiate(shots[0], canons[2].transform.position, Quaternion.Euler(0, 0, 90));
					e2.transform.SetPositionAndRotation(e2.transform.position, canons[2].transform.rotation);
					Projectile e3 = Instantiate(shots[0], canons[3].transform.position, Quaternion.Euler(0, 0, 90));
					e3.transform.SetPositionAndRotation(e3.transform.position, canons[3].transform.rotation);
					Projectile e4 = Instantiate(shots[0], canons[5].transform.position, Quaternion.Euler(0, 0, 90));
					e4.transform.SetPositionAndRotation(e4.transform.position, canons[5].transform.rotation);
					Projectile e5 = Instantiate(shots[0], canons[6].transform.position, Quaternion.Euler(0, 0, 90));
					e5.transform.SetPositionAndRotation(e5.transform.position, canons[6].transform.rotation);
					Projectile e6 = Instantiate(shots[0], canons[8].transform.position, Quaternion.Euler(0, 0, 90));
					e6.transform.SetPositionAndRotation(e6.transform.position, canons[8].transform.rotation);
				}
				// A whole cycle takes preparingTime plus, for each burst k, shotsByBurst[k] ×
				// timeBetweenShots[k] + cooldown[k]; e.g. preparingTime 1 and three bursts of 4 ×
				// 0.5 + 2 take 1 + 3 × 4 = 13 seconds before canShoot is set again.
				i++;

				// Wait a few seconds between shots
				yield return new WaitForSeconds(timeBetweenShots[2]);
			}

			// Wait a few seconds between bursts
			yield return new WaitForSeconds(cooldown[2]);
		}

		// Continue shooting
		canShoot = true;
	}

	/// <summary>
	/// Unlocks the boss, its skin and its achievement when destroyed by a kill (life brought to 0)
	/// </summary>
	private void OnDestroy()
	{
		// A scene unload or quit destroys the boss with life left: no unlock then
		if (boss.GetLife() > 0)
			return;
		// This line is reached only when life, read through the Boss component cached in Start, is
		// 0 or below; both unlock calls then run on every such destroy.
		PlayerPrefsManager.UnlockBoss(5);
		PlayerPrefsManager.UnlockSkin(5);
		// Unlock Steam achievement
		if (!Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_BOSS_NOX").State)
		{
			// Trigger runs only when Find reports the achievement's State as false, so an
			// achievement already earned is not triggered again on later kills.
			Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_BOSS_NOX", true);
		}
	}
}
