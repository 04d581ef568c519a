using UnityEngine;

public class OccamSubBulletRight : MonoBehaviour {
	#region Fields

	Vector2 _centre;
    float _angle;
    Enemy enemy;
    PlayerController player;
    float RotateSpeed = 4f;
    float Radius = 1f;

	#endregion

	#region Methods

	void Start () {
        player = FindObjectOfType<PlayerController>();
        // This object is active only on level three. The check runs once, in Start.
        if (enemy.GetLevelThree())
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
	
	void Update () {
        _centre = enemy.transform.position;
        _angle += RotateSpeed * Time.deltaTime;

        // At angle 0 this is (sin π/2, cos π/2) = (1, 0), one unit right of the centre.
        var offset = new Vector2(Mathf.Sin(_angle + Mathf.PI / 2), Mathf.Cos(_angle + Mathf.PI / 2)) * Radius;
        transform.position = _centre + offset;
    }

    public void SetEnemy(Enemy e)
    {
        enemy = e;
    }

    void OnCollisionEnter(Collision other)
    {
        // Damage is applied only when the player is tagged "Player" and not invincible. The
        // else-if branch covers the invincible case.
        if (other.gameObject.tag == "Player" && !player.GetInvincible())
        {
            if (other.transform.parent != null)
            {
                if (player.IsShieldOn())
                {
                    player.PlayEnemyExplosionSound();
                    // Every hit uses the same shake arguments, and so does the invincible case.
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    player.PlayShieldDownAnnonce();
                    player.SetShield(false);
                    player.DecreaseCombo(10);
                }
                else
                {
                    player.PlayEnemyExplosionSound();
                    CameraShaker.Shake(0.25f, 0.1f, 1f);
                    // The player dies only when no shield is up.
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
            CameraShaker.Shake(0.25f, 0.1f, 1f);
        }
    }

	#endregion
}
