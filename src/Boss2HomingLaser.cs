/*
 * Flies a shot in a straight line toward where the player was, then re-aims it at the player a set
 * number of times. Start takes the first aim and launches ChangeDirection, while Update moves
 * along the stored direction on each unpaused frame; each re-aim also raises the speed, which is a
 * step per frame and not scaled by deltaTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss2HomingLaser : Projectile
{
    public int numberOfDirectionChange;
    public float speedIncrease;
    public float timeBetweenChanges;
    Vector3 playerDirection;


    private void Start()
    {
        player = FindObjectOfType<PlayerController>();
        playerDirection = Vector3.Normalize(player.transform.position - transform.position);
        rb = GetComponent<Rigidbody>();
        used = false;
        transform.LookAt(player.transform.position);
        transform.Rotate(0, 90, 0);
        StartCoroutine(ChangeDirection());
    }

    private void Update()
    {
        if (Time.deltaTime > 0)
            transform.position = transform.position + playerDirection * speed;
    }

    /// <summary>
    /// Example: speed 0.1, speedIncrease 0.05 and 3 changes give a final step of 0.25 a frame; with
    /// 0 changes the shot never turns.
    /// </summary>
    public IEnumerator ChangeDirection()
    {
        int i = 0;
        while (i < numberOfDirectionChange)
        {
            yield return new WaitForSeconds(timeBetweenChanges);
            playerDirection = Vector3.Normalize(player.transform.position - transform.position);
            transform.LookAt(player.transform.position);
            transform.Rotate(0f, 90f, 0f);
            speed += speedIncrease;
            i++;
        }
    }
}
