/*
 * Moves along its own up axis by speed per frame for timeBeforeChangingDirection seconds, then
 * moves straight down in world space.
 */
using System.Collections;
using UnityEngine;

public class Occam2Bullet : Projectile
{
    public float timeBeforeChangingDirection;
    private bool begin;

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
                transform.position += Vector3.down * speed;
            }
        }
    }

    private IEnumerator ChangeDir()
    {
        // StartCoroutine runs up to the first yield at once, so begin is already true by the first
        // Update.
        begin = true;
        yield return new WaitForSeconds(timeBeforeChangingDirection);
        begin = false;
    }
}
