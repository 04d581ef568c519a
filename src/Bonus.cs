using UnityEngine;

/// <summary>
/// The pickup that Enemy.DropBonus spawns: it falls down the screen and hands its type to the
/// player ship that touches it, once.
/// </summary>
public class Bonus : MonoBehaviour {

    // In the HUD's column order.
    public enum BonusType
    {
        speed,
        baseShot,
        fireRate,
        damage,
        multiShot,
        combo,
        shield
    }

    public BonusType bonusType;

    /// <summary>
    /// Falling speed in units per second.
    /// </summary>
    public float speed;

    bool used;

    void Update () {
        transform.position += Vector3.down * speed * Time.deltaTime;
    }

    /// <summary>
    /// The ship can touch it with several colliders in one frame; used stops a second pickup.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        if (!used && other.gameObject.tag == "Player")
        {
            used = true;
            PlayerController.player.CollectBonus(bonusType);
            Destroy(gameObject);
        }
    }
}
