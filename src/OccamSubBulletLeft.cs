using UnityEngine;

public class OccamSubBulletLeft : MonoBehaviour {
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
        // If the enemy is not at level three, the bullet switches itself off in its first frame
        // and never orbits.
        if (enemy.GetLevelThree())
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
	
	void Update () {
        _centre = enemy.transform.position;
        _angle += RotateSpeed * Time.deltaTime;

        // At angle 0 this is (sin 3π/2, cos 3π/2) = (-1, 0), one unit left of the centre.
        var offset = new Vector2(Mathf.Sin(_angle + Mathf.PI * 3 / 2), Mathf.Cos(_angle + Mathf.PI * 3 / 2)) * Radius;
        // The centre is read from the enemy every frame, so the orbit follows the enemy as it
        // moves.
        transform.position = _centre + offset;
		
	}

    public void SetEnemy(Enemy e)
    {
        enemy = e;
    }

    void OnCollisionEnter(Collision other)
    {
        // The tag is compared as an exact string, so only objects tagged "Player" react.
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
                    // The shield absorbs the hit and the player survives. The combo shrinks by 10.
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
            CameraShaker.Shake(0.25f, 0.1f, 1f);
        }
    }

	#endregion
}
