/*
 * A blast left by an enemy. For every physics step that something overlaps its trigger, player
 * projectiles are destroyed and a player who is not invincible is killed. The object destroys
 * itself explosionTime seconds after it is enabled.
 */
using UnityEngine;
using System.Collections;

public class EnemyExplosion : MonoBehaviour {

    public float explosionTime;

    private PlayerController player;

	// Use this for initialization
	void Start () {
        // OnEnable runs before Start, so the timer is already running when the player reference is
        // found.
        player = FindObjectOfType<PlayerController>();
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerProj" || other.gameObject.tag == "MiniPlayerProj")
        {
            if(other.gameObject.tag == "PlayerProj" || other.gameObject.tag == "MiniPlayerProj")
            {
                Destroy(other.gameObject);
            }else if(other.gameObject.tag == "Player" && !player.GetInvincible())
            {
                player.Kill();
            }
        }
    }

    private IEnumerator Disapear()
    {
        yield return new WaitForSeconds(explosionTime);
        Destroy(gameObject);
    }

    void OnEnable()
    {
        StartCoroutine(Disapear());
    }
}
