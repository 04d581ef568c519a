/*
 * Short-lived blast trigger that scores asteroids and damages enemies and bosses it touches. Start
 * caches the PlayerController, then a coroutine turns the sphere collider off after 0.02 seconds,
 * so hits only register in that window.
 */
using UnityEngine;
using System.Collections;

public class RocketExplosion : MonoBehaviour
{
    private PlayerController player;

    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        StartCoroutine(StopDamage());
    }

    void OnTriggerEnter (Collider other)
	{
        if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Asteroid" || other.gameObject.tag == "Boss")
        {
            if (other.gameObject.tag == "Asteroid")
            {
                // Asteroids give a combo tick and 10 points, drop a score marker at the blast
                // position, and are destroyed.
                player.MaintainCombo();
                player.AddPoints(10);
                player.DropScore(transform.position, 10);

                Destroy (other.gameObject);
            }
            else if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Boss")
            {
                Enemy e = other.gameObject.GetComponent<Enemy>();
                player.MaintainCombo();
                // Damage is read through the static PlayerController.player, not the cached player
                // field.
                e.ExplosiveDamage(PlayerController.player.GetTotalDamage());
            }
        }
    }

    public IEnumerator StopDamage()
    {
        SphereCollider sc = GetComponent<SphereCollider>();
        yield return new WaitForSeconds(0.02f);
        sc.enabled = false;
    }
}
