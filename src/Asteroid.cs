using UnityEngine;

/// <summary>
/// Falls down the screen. The projectile that breaks it calls DestroyAsteroid and destroys it;
/// IsDestroyed stops a second projectile in the same frame from scoring it again. It breaks on the
/// ship too, as an enemy's body does: the shield goes first, then the ship breaks, then a life.
/// </summary>
public class Asteroid : MonoBehaviour {

    /// <summary>
    /// Falling speed in units per second.
    /// </summary>
    public float speed;

    bool destroyed;

    void Update () {
        transform.position += Vector3.down * speed * Time.deltaTime;
    }

    public void DestroyAsteroid ()
    {
        destroyed = true;
    }

    public bool IsDestroyed ()
    {
        return destroyed;
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerController.player.PlayEnemyExplosionSound();
            CameraShaker.Shake(0.25f, 0.1f, 1f);
            // An invincible ship only breaks the asteroid.
            if (!PlayerController.player.GetInvincible())
            {
                if (PlayerController.player.IsShieldOn())
                {
                    PlayerController.player.PlayShieldDownAnnonce();
                    PlayerController.player.SetShield(false);
                    PlayerController.player.DecreaseCombo(10);
                }
                else
                {
                    PlayerController.player.Kill();
                }
            }
            DestroyAsteroid();
            Destroy(gameObject);
        }
    }
}
