/*
 * Runs a boss fight as a Unity component. The boss first drops in a straight line to a fixed
 * point. After that, two coroutines run side by side: Fire spawns five volleys of projectiles from
 * canon transforms, and Move sweeps the boss along x and then spawns waves of enemies. Update
 * schedules them, starting a new Fire each time the previous one sets canShoot back and adding a
 * Move only while the moving flag shows none is running. Each volley, and the middle of Move,
 * picks one of three branches by comparing the Boss component's current life with 30% and 60% of
 * the maximum cached in Start. When the object is destroyed with no life left, OnDestroy unlocks
 * rewards and a Steam achievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;
using Equationator;

/// <summary>
/// Boss attack script: it descends to y 2.5, then loops Fire and Move until destroyed. The code
/// indexes shots up to 2, summons 0, canons up to 13, movementLimits up to 4 and movementSpeeds up
/// to 3. It also indexes shotsByBurst, timeBetweenShots, cooldown and moveCooldown up to 5. Index 5
/// of the burst arrays drives the summon waves in Move, not a volley.
/// </summary>
public class BossApex : MonoBehaviour {

	/// <summary>
	/// Three projectile prefabs: shots[0] fires from canons 0, 1, 4 and 5, while shots[1] and
	/// shots[2] both fire from canons 2 and 3.
	/// </summary>
	public Projectile[] shots;
	/// <summary>
	/// Only summons[0] is spawned, by every summon wave in Move.
	/// </summary>
	public Enemy[] summons;
	/// <summary>
	/// Delay at the start of each Fire cycle, before its first volley.
	/// </summary>
	public float preparingTime;
	/// <summary>
	/// Counts steps per volley, not projectiles. Index 0 serves volleys one to three. Indices 1, 2
	/// and 3 serve volley four above 60%, between 30% and 60%, and below 30%. Index 4 serves volley
	/// five.
	/// </summary>
	public int[] shotsByBurst;
	/// <summary>
	/// Wait after each step, indexed the same way as shotsByBurst.
	/// </summary>
	public float[] timeBetweenShots;
	/// <summary>
	/// Wait after a volley's last step, indexed the same way as shotsByBurst; in the below-30%
	/// branch cooldown[0] is also the length of each canMove window.
	/// </summary>
	public float[] cooldown;
	/// <summary>
	/// Delay at the start of each Move, before its first sweep.
	/// </summary>
	public float preparingMoveTime;
	/// <summary>
	/// Pauses after sweeps. Index 0 is used inside the opening sweeps, and 1 after the opening and
	/// after each phase block's first leg. Indices 2 and 3 are used between and after the later
	/// legs above 60%, and 4 and 5 the same way at or below 60%.
	/// </summary>
	public float[] moveCooldown;
	/// <summary>
	/// x targets for the sweeps: 0 and 3 are approached moving left, 2 and 4 moving right, and 1
	/// from both sides, so both the opening sweeps and every phase block end at limit[1].
	/// </summary>
	public float[] movementLimits;
	/// <summary>
	/// Distances per frame, not per second. Index 0 drives the descent (at half), the opening
	/// sweeps and the first leg of each phase block; index 2 drives the later legs above 60%, and
	/// index 3 those at or below 60%.
	/// </summary>
	public float[] movementSpeeds;
	/// <summary>
	/// Spawn transforms: entries 0 to 5 fire projectiles and 6 to 13 spawn summons, and each spawn
	/// takes both the position and the rotation of its entry.
	/// </summary>
	public GameObject[] canons;
	/// <summary>
	/// Set true at the end of the descent and at the end of each Fire; Update consumes it on the
	/// next frame by starting a Fire, which clears it.
	/// </summary>
	private bool canShoot;
	private bool canShootStart;
	/// <summary>
	/// Set once the descent finishes; from then on Update skips the descent code for the rest of
	/// the fight.
	/// </summary>
	private bool started;
	/// <summary>
	/// Set by Fire only during its first two cooldowns in the below-30% branch; while it is true,
	/// Update turns the boss toward the player.
	/// </summary>
	private bool canMove;
	/// <summary>
	/// True while a Move coroutine is running; it gates the start of another Move in Update.
	/// </summary>
	private bool moving;
	private Boss boss;
	private float bossMaxLife;

	private void Start()
	{
		// The Boss component is looked up on the same GameObject, and every phase check below
		// reads life through it.
		boss = GetComponent<Boss> ();
		// maxLife is read once here, so the thresholds stay fixed to this value; for example,
		// maxLife 200 gives 60 for the 30% test and 120 for the 60% test.
		this.bossMaxLife = boss.maxLife;
		// moving is left at its default of false, so the first time canShoot is true Update starts
		// a Move together with the first Fire.
		this.canShoot = false;
		this.started = false;
		this.canMove = false;
		// The sound is played once, when the component starts, before the descent begins.
		this.boss.PlaySound ();
	}

	private void Update () {
		
		// Fire clears canShoot before its first yield, so this starts exactly one Fire per cycle.
		// canShoot turns true again only on the last line of Fire. Move is started only here, and
		// only once the previous one has ended, as its sweeps and summons can outlast a Fire.
		if (this.canShoot) {
			StartCoroutine (this.Fire ());
			// StartCoroutine runs Move up to its first yield at once, and Move sets moving before
			// that yield, so the flag is already true by the time this check runs again.
			if (!this.moving) {
				StartCoroutine (this.Move ());
			}
		}

		// canMove is true only in the first two cooldown[0] waits of a Fire that takes the
		// below-30% branch, so the boss tracks the player only in those pauses. With maxLife 100
		// the threshold is 30, and life exactly 30 qualifies because the test is <=.
		if(boss.GetLife() <= this.bossMaxLife*30f/100f && this.canMove ) {
			// LookAt points the local z axis at the player, and the Rotate that follows adds -90
			// about y and 90 about z in local space on top of that. Both are applied again every
			// frame the condition holds.
			this.transform.LookAt (PlayerController.player.transform);
			this.transform.Rotate(0,-90,90);
		}

		// The descent step ignores Time.deltaTime, so it covers movementSpeeds[0]/2 units per
		// rendered frame; with a speed of 0.2 and a start at y 5, it takes about 25 frames to
		// reach 2.5.
		if (this.transform.position.y > 2.5 && !this.started) {
			this.transform.position += Vector3.down * (this.movementSpeeds[0]/2);
		} else if(!this.started) {
			// The snap also sets x and z to 0, so the first Move sweeps from x 0. A boss spawned
			// at or below y 2.5 is placed here on its first frame without descending.
			this.transform.position = new Vector3 (0f, 2.5f, 0f);
			// canShoot is set after this frame's canShoot check has already run, so the first Fire
			// and Move start on the next frame.
			this.canShoot = true;
			this.started = true;
		}
	}
	/// <summary>
	/// Runs one attack cycle of five volleys, and ends by setting canShoot so that Update starts
	/// the next cycle. Each volley is a loop of steps; every step spawns projectiles and waits
	/// timeBetweenShots, and the volley then waits its cooldown. Volleys one to three use index 0
	/// of the burst arrays, volley four uses index 1, 2 or 3 by phase, and volley five uses index 4
	/// in every phase.
	/// </summary>
	public IEnumerator Fire() {

		this.canShoot = false;

		// preparingTime is waited at the start of every cycle, not only the first.
		yield return new WaitForSeconds (this.preparingTime);

		int i = 0;

		// Life is read again at each volley, so the branch reflects damage taken during earlier
		// volleys of this same cycle. The 30% test must come before the 60% one, because any life
		// at or under 30% also passes the 60% test.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			// A value of 4 gives four steps of eight projectiles, 32 in all, since each step in
			// this branch spawns eight. A value of zero or less skips straight to the cooldown.
			while (i < this.shotsByBurst [0]) {
				// Each projectile is spawned at its canon's position with a fixed z 90 rotation.
				// The next line replaces that rotation with the canon's own, so the projectile's
				// facing follows the canon's orientation.
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				// Canons 2 and 3 each fire twice per step from the same point, once with shots[1]
				// and once with shots[2].
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				// Canons 4 and 5 are used only in volleys one to three, and only in the two
				// branches at or below 60%.
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				// The wait follows every step, including the last, so a volley of n steps spends n
				// times timeBetweenShots[0] before its cooldown starts.
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			// canMove is raised only for this cooldown. During it Update turns the boss toward the
			// player each frame, and lowering it afterward stops the turning but leaves the last
			// rotation in place.
			this.canMove = true;
			yield return new WaitForSeconds (cooldown [0]);
			this.canMove = false;
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			// The branch between 30% and 60% fires the same eight-projectile step as the one below
			// 30%, but it leaves canMove false, so the boss keeps its current rotation.
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		} else {
			// Above 60% each step spawns six projectiles, from canons 0 to 3 only.
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		}

		// i has to be reset here because every volley loop counts with this same variable.
		i = 0;


		// Volley two repeats volley one, including the canMove window below 30%, and the phase is
		// checked afresh.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			this.canMove = true;
			yield return new WaitForSeconds (cooldown [0]);
			this.canMove = false;
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		} else {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		}

		i = 0;

		// Volley three uses the same steps as the first two, but below 30% it opens no canMove
		// window.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			// Below 30% the rotation is set back to identity before the cooldown, which clears any
			// turn toward the player left over from the earlier windows; the other branches leave
			// the rotation as it is.
			this.transform.SetPositionAndRotation (this.transform.position, Quaternion.Euler (0.0f, 0.0f, 0.0f));
			yield return new WaitForSeconds (cooldown [0]);
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot7 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot7.transform.SetPositionAndRotation (shot7.transform.position, canons [2].transform.rotation);
				Projectile shot8 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot8.transform.SetPositionAndRotation (shot8.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [0], canons [4].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [4].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [0], canons [5].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [5].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		} else {
			while (i < this.shotsByBurst [0]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [0]);
			}
			yield return new WaitForSeconds (cooldown [0]);
		}

		i = 0;

		// Volley four takes its step count, step wait and cooldown from index 3 below 30%, index 2
		// between 30% and 60%, and index 1 above 60%. In every phase a step is the six-projectile
		// pattern from canons 0 to 3.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			while (i < this.shotsByBurst [3]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [3]);
			}
			yield return new WaitForSeconds (cooldown [3]);
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			while (i < this.shotsByBurst [2]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [2]);
			}
			yield return new WaitForSeconds (cooldown [2]);
		} else {
			while (i < this.shotsByBurst [1]) {
				Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
				Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
				Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
				Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
				Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
				Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
				shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [1]);
			}
			yield return new WaitForSeconds (cooldown [1]);
		}

		i = 0;

		// Volley five has no phase check and always uses index 4 with the six-projectile step.
		while (i < this.shotsByBurst [4]) {
			Projectile shot = Instantiate (this.shots [0], canons [0].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot.transform.SetPositionAndRotation (shot.transform.position, canons [0].transform.rotation);
			Projectile shot2 = Instantiate (this.shots [0], canons [1].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot2.transform.SetPositionAndRotation (shot2.transform.position, canons [1].transform.rotation);
			Projectile shot3 = Instantiate (this.shots [1], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot3.transform.SetPositionAndRotation (shot3.transform.position, canons [2].transform.rotation);
			Projectile shot4 = Instantiate (this.shots [1], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot4.transform.SetPositionAndRotation (shot4.transform.position, canons [3].transform.rotation);
			Projectile shot5 = Instantiate (this.shots [2], canons [2].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot5.transform.SetPositionAndRotation (shot5.transform.position, canons [2].transform.rotation);
			Projectile shot6 = Instantiate (this.shots [2], canons [3].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
			shot6.transform.SetPositionAndRotation (shot6.transform.position, canons [3].transform.rotation);
			i++;
			yield return new WaitForSeconds (this.timeBetweenShots [4]);
		}
		// canShoot turns true only after this final cooldown, and Update then starts the next
		// cycle on its next frame.
		yield return new WaitForSeconds (cooldown [4]);
		this.canShoot = true;
	}

	/// <summary>
	/// Runs one movement cycle: four fixed sweeps, then a set of sweeps chosen by phase, then
	/// summon waves, and finally it clears moving. Each sweep moves x by a set amount per frame
	/// until x passes a movementLimits value, then waits a moveCooldown. Fire and Move do not wait
	/// for each other, so one Move can span more than one Fire.
	/// </summary>
	public IEnumerator Move() {

		// While moving is true, Update starts no other Move, so only one Move runs at a time.
		this.moving = true;
		yield return new WaitForSeconds (this.preparingMoveTime);

		// Each step moves x by movementSpeeds[0], and the loop stops only once x has passed the
		// limit, so it can overshoot by up to one step. From x 0 toward a limit of -3 at 0.4, x
		// goes -0.4, -0.8 and so on to -2.8, then -3.2, stopping after 8 frames at 0.2 past the
		// limit. If x is already past the limit, the loop is skipped.
		while (this.transform.position.x > this.movementLimits[0]) {
			// Time.deltaTime is 0 while Time.timeScale is 0, so the boss stays in place during a
			// pause even though the loop keeps yielding every frame.
			if (Time.deltaTime > 0) {
				this.transform.position += Vector3.left * this.movementSpeeds [0];
			}
			// WaitForEndOfFrame resumes once per frame, which makes the speed a distance per
			// frame. With a speed of 0 this loop never ends and moving stays true.
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (this.moveCooldown[0]);
		while (this.transform.position.x < this.movementLimits[1]) {
			if (Time.deltaTime > 0) {
				this.transform.position += Vector3.right * this.movementSpeeds [0];
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (this.moveCooldown[0]);
		// This second rightward sweep starts where the sweep to limit[1] stopped, so it does
		// nothing unless limit[2] lies further right.
		while (this.transform.position.x < this.movementLimits[2]) {
			if (Time.deltaTime > 0) {
				this.transform.position += Vector3.right * this.movementSpeeds [0];
			}
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (this.moveCooldown[0]);
		while (this.transform.position.x > this.movementLimits[1]) {
			if (Time.deltaTime > 0) {
				this.transform.position += Vector3.left * this.movementSpeeds [0];
			}
			yield return new WaitForEndOfFrame ();
		}
		// The opening sweeps always end here, having come back to limit[1] from the right, and
		// then wait moveCooldown[1].
		yield return new WaitForSeconds (this.moveCooldown[1]);

		// Life is read once for the whole phase block, and the three branches differ in how many
		// crossings they make and in which speeds and waits they use.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			// Below 30% the first leg runs at movementSpeeds[0]. Four crossings between limits 3
			// and 4 follow at movementSpeeds[3], each followed by moveCooldown[4], then a move
			// right to limit[1] and a moveCooldown[5] wait.
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [0];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[1]);
			while (this.transform.position.x < this.movementLimits[4]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x < this.movementLimits[4]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x < this.movementLimits[1]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[5]);
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			// Between 30% and 60% the speeds and waits match the below-30% branch, but there are
			// only two crossings between limits 3 and 4 before the return to limit[1].
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [0];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[1]);
			while (this.transform.position.x < this.movementLimits[4]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[4]);
			while (this.transform.position.x < this.movementLimits[1]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [3];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[5]);
		} else {
			// Above 60% the boss makes the same two crossings as in the middle phase, at
			// movementSpeeds[2], with moveCooldown[2] between legs and moveCooldown[3] at the end.
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [0];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[1]);
			while (this.transform.position.x < this.movementLimits[4]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [2];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[2]);
			while (this.transform.position.x > this.movementLimits[3]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.left * this.movementSpeeds [2];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[2]);
			while (this.transform.position.x < this.movementLimits[1]) {
				if (Time.deltaTime > 0) {
					this.transform.position += Vector3.right * this.movementSpeeds [2];
				}
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForSeconds (this.moveCooldown[3]);
		}

		// Life is read again, but all three branches run the same wave, using index 5 of
		// shotsByBurst, timeBetweenShots and cooldown.
		if (boss.GetLife () <= this.bossMaxLife * 30f / 100f) {
			int i = 0;
			while (i < this.shotsByBurst [5]) {
				// Waves alternate between two sets of four spawn points: even i uses canons 6 to 9
				// and odd i uses canons 10 to 13. With shotsByBurst[5] equal to 3 the order is
				// 6-9, 10-13, 6-9, twelve enemies in all.
				if (i % 2 == 0) {
					Enemy enemy = Instantiate (this.summons [0], canons [6].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [6].transform.rotation);
					// After taking the canon's rotation, each enemy is turned a further 90 degrees
					// about its local z axis, so its orientation is the canon's plus a quarter
					// turn.
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [7].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [7].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [8].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [8].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [9].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [9].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				} else {
					Enemy enemy = Instantiate (this.summons [0], canons [10].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [10].transform.rotation);
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [11].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [11].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [12].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [12].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [13].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [13].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				}
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [5]);
			}
			// This cooldown, not any moveCooldown value, is the last wait before moving is
			// cleared.
			yield return new WaitForSeconds (cooldown [5]);
		} else if (boss.GetLife () <= this.bossMaxLife * 60f / 100f) {
			int i = 0;
			while (i < this.shotsByBurst [5]) {
				if (i % 2 == 0) {
					Enemy enemy = Instantiate (this.summons [0], canons [6].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [6].transform.rotation);
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [7].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [7].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [8].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [8].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [9].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [9].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				} else {
					Enemy enemy = Instantiate (this.summons [0], canons [10].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [10].transform.rotation);
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [11].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [11].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [12].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [12].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [13].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [13].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				}
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [5]);
			}
			yield return new WaitForSeconds (cooldown [5]);
		} else {
			int i = 0;
			while (i < this.shotsByBurst [5]) {
				if (i % 2 == 0) {
					Enemy enemy = Instantiate (this.summons [0], canons [6].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [6].transform.rotation);
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [7].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [7].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [8].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [8].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [9].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [9].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				} else {
					Enemy enemy = Instantiate (this.summons [0], canons [10].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy.transform.SetPositionAndRotation (enemy.transform.position, canons [10].transform.rotation);
					enemy.transform.Rotate (0, 0, 90);
					Enemy enemy2 = Instantiate (this.summons [0], canons [11].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy2.transform.SetPositionAndRotation (enemy2.transform.position, canons [11].transform.rotation);
					enemy2.transform.Rotate (0, 0, 90);
					Enemy enemy3 = Instantiate (this.summons [0], canons [12].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy3.transform.SetPositionAndRotation (enemy3.transform.position, canons [12].transform.rotation);
					enemy3.transform.Rotate (0, 0, 90);
					Enemy enemy4 = Instantiate (this.summons [0], canons [13].transform.position, Quaternion.Euler (0.0f, 0.0f, 90));
					enemy4.transform.SetPositionAndRotation (enemy4.transform.position, canons [13].transform.rotation);
					enemy4.transform.Rotate (0, 0, 90);
				}
				i++;
				yield return new WaitForSeconds (this.timeBetweenShots [5]);
			}
			yield return new WaitForSeconds (cooldown [5]);
		}
		// Only this line lets Update start another Move, so the next Move begins alongside the
		// first Fire to start after this point.
		this.moving = false;
	}

	private void OnDestroy()
	{
		// A scene unload or quit destroys the boss with life left: only a defeat unlocks.
		if (boss.GetLife () > 0) return;
		PlayerPrefsManager.UnlockBoss (3);
		PlayerPrefsManager.UnlockSkin (3);
		// The achievement is triggered through Facepunch.Steamworks only when its State reads
		// false, so an achievement already earned is not triggered again.
		if(!(Facepunch.Steamworks.Client.Instance.Achievements.Find ("ACHIEVEMENT_BOSS_APEX").State)) Facepunch.Steamworks.Client.Instance.Achievements.Trigger ("ACHIEVEMENT_BOSS_APEX", true);
	}
}
