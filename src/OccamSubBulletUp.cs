using UnityEngine;

public class OccamSubBulletUp : MonoBehaviour {
    #region Fields

    Vector2 _centre;
    float _angle;
    Enemy enemy;
    PlayerController player;
    float RotateSpeed = 4f;
    float Radius = 1f;

    #endregion

    #region Methods

    void Start() {
        player = FindObjectOfType<PlayerController>();
        // The bullet deactivates itself unless the enemy is at level three.
        if (enemy.GetLevelThree())
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }

    void Update() {
        _centre = enemy.transform.position;
        _angle += RotateSpeed * Time.deltaTime;

        // At angle 0 this gives (0, 1), one unit above the centre. As the angle grows, x rises
        // first, so the bullet moves clockwise.
        var offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
        transform.position = _centre + offset;
    }

    public void SetEnemy(Enemy e)
    {
        enemy = e;
    }

    void OnCollisionEnter(Collision other)
    {
        // A player object with no parent and one with a parent get the same outcome.
        if (other.gameObject.tag == "Player" && !player.GetInvincible())
        {
            if (other.transform.parent != null)
            {
                if (player.IsShieldOn())
                {
                    player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    player.PlayShieldDownAnnonce();
                    player.SetShield(false);
                    player.DecreaseCombo(10);
                }
                else
                {
                    player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    player.Kill();
                }
            }
            else
            {
                if (player.IsShieldOn())
                {
                    player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    player.PlayShieldDownAnnonce();
                    player.SetShield(false);
                    player.DecreaseCombo(10);
                }
                else
                {
                    player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    player.Kill();
                }
            }
        }
        else if (other.gameObject.tag == "Player")
        {
            player.PlayEnemyExplosionSound();
            // This is the invincible case: effects only, with no state change.
            CameraShaker.Shake(0.25f, 0.1f, 1f);
        }
    }

    #endregion
}
