/*
 * Flies along its own up axis for timeBeforeChangingDirection seconds, then takes one snapshot of
 * the direction to the player and flies straight along it; it does not keep homing.
 */
using System.Collections;
using UnityEngine;

public class Occam3Bullet : Projectile
{
    public float timeBeforeChangingDirection;
    private bool begin;
    private Vector3 playerDirection;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(ChangeDir());
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Time.deltaTime > 0)
        {
            if (begin)
            {
                transform.position += transform.up * speed;
            }
            else
            {
                // playerDirection stays zero until the coroutine sets it, which is why begin must
                // be true before the first Update.
                transform.position += (playerDirection) * speed;
            }
        }
    }

    private IEnumerator ChangeDir()
    {
        begin = true;
        yield return new WaitForSeconds(timeBeforeChangingDirection);
        var player = FindObjectOfType<PlayerController>();
        playerDirection = (player.transform.position - transform.position).normalized;
        begin = false;
    }
}
