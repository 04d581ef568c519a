/*
 * A blast that pays the player. While it is active, asteroids, enemies and enemy projectiles
 * inside its trigger are destroyed, and a boss takes bossDamage once. After explosionTime seconds
 * it is turned off rather than destroyed. Each enable restarts the timer and rearms the boss hit.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

    public float bossDamage;

    public float explosionTime;

    private PlayerController player;

    private bool damageDone;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<PlayerController>();
        damageDone = false;
    }

    // Update is called once per frame
    void Update () {
	
	}

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "EnemyProj" || other.gameObject.tag == "Asteroid" || other.gameObject.tag == "Boss")
        {
            if(other.gameObject.tag == "Asteroid")
            {
                player.MaintainCombo();
                player.AddPoints(10);
                player.DropScore(transform.position, 10);
                Destroy(other.gameObject);
            }else if(other.gameObject.tag == "Enemy")
            {
                // Enemies removed here skip Enemy.Kill, so there is no level score, challenge
                // points, kill count or explosion. They still pay their score, one combo and a
                // bonus roll.
                Enemy e = other.gameObject.GetComponent<Enemy>();
                player.MaintainCombo();

                player.AddPoints(e.GetScore());
                player.DropScore(transform.position, e.GetScore());
                player.AddCombos(1);
                e.DropBonus();
                Destroy(other.gameObject);
            }else if(other.gameObject.tag == "Boss" && !damageDone)
            {
                Debug.Log("Boss hit by overcharge");
                Enemy e = other.gameObject.GetComponent<Enemy>();

                // The achievement fires when this hit is enough to finish the boss, for example a
                // boss with life 40 against a bossDamage of 50.
                if (e.GetLife() <= bossDamage && !Facepunch.Steamworks.Client.Instance.Achievements.Find("ACHIEVEMENT_KAMIKAZE").State)
                {
                    Facepunch.Steamworks.Client.Instance.Achievements.Trigger("ACHIEVEMENT_KAMIKAZE");
                }

                e.Damage(bossDamage);
                // OnTriggerStay repeats every physics step, so damageDone limits the boss to one
                // hit per activation.
                damageDone = true;
            }
            if(other.gameObject.tag != "Boss")
            {
                Destroy(other.gameObject);
            }
        }
    }

    private IEnumerator Disapear()
    {
        damageDone = false;
        yield return new WaitForSeconds(explosionTime);
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        StartCoroutine(Disapear());
    }
}
