/*
 * A projectile that destroys its own GameObject timeBeforeDespawn seconds after Start.
 */
using UnityEngine;
using System.Collections;


public class Zorg3Bullet : Projectile {

    public float timeBeforeDespawn;

	// Use this for initialization
	void Start () {

        // The coroutine returns at its first wait, so the fields below are still set in this same
        // Start.
        StartCoroutine(Despawn());
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
    }
	
    public IEnumerator Despawn()
    {
        // WaitForSeconds uses scaled time, so a paused game delays the despawn.
        yield return new WaitForSeconds(timeBeforeDespawn);
        Destroy(gameObject);
    }
    
}
