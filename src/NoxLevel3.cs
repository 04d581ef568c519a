using UnityEngine;

/// <summary>
/// Homing bullet that re-aims at the player every frame and advances along its up axis.
/// </summary>
public class NoxLevel3 : Projectile
{
    private Vector3 playerDirection;

    // Start is called before the first frame update
    private void Start()
    {
        player = FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.LookAt(player.transform.position);
            // LookAt points forward at the player. This rotation then turns the object so that its
            // up axis is the one moving toward the player.
            transform.Rotate(0, 90, 90);
            transform.position += transform.up * speed;

        }
    }
}
