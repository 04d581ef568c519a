/*
 * Keeps a bullet circling an enemy on a circle of radius 1, advancing its angle by 4 radians per
 * second so that it turns clockwise when x points right and y up. Its phase of π puts it straight
 * below the enemy at angle zero, a quarter turn from the Left, Right and Up bullets. SetEnemy must
 * be called before Start runs, because Start and every Update read the enemy. When it touches the
 * player it removes the shield or kills the player, unless the player is invincible.
 */
using UnityEngine;

public class OccamSubBulletDown : MonoBehaviour {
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
        // The bullet exists only while the enemy reports level three. Otherwise it deactivates
        // itself, and a deactivated object also gets no Update calls.
        if (enemy.GetLevelThree())
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
	
	void Update () {
        _centre = enemy.transform.position;
        // The angle grows without bound and is never wrapped. At 4 rad/s one full orbit takes
        // about 1.57 seconds.
        _angle += RotateSpeed * Time.deltaTime;

        // At angle 0 this is (sin π, cos π) = (0, -1), one unit below the enemy.
        var offset = new Vector2(Mathf.Sin(_angle + Mathf.PI), Mathf.Cos(_angle + Mathf.PI)) * Radius;
        // Assigning the Vector2 sets z to 0 each frame.
        transform.position = _centre + offset;
    }

    public void SetEnemy(Enemy e)
    {
        enemy = e;
    }

    void OnCollisionEnter(Collision other)
    {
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
            CameraShaker.Shake(0.25f, 0.1f, 1f);
        }
    }

	#endregion
}
