/*
 * Flies a shot along its up axis for timeBeforeStop seconds, then stops it, spins it and tells
 * each of its sub-emitters to start shooting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Boss2RotativeBullet : Projectile
{
    public float timeBeforeStop;
    public Boss2SubEmitter[] subEmitters;

    bool begin;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ChangeDir());
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            if (begin)
            {
                transform.position = transform.position + transform.up * speed;
            }

            else
            {
                // Turns 1 degree about z per unpaused frame, whatever the frame time.
                transform.Rotate(0, 0, 1);
            }
        }
    }

    /// <summary>
    /// begin is set before the first yield, so it is already true when Start returns; StartShoot is
    /// called once per emitter, after the wait.
    /// </summary>
    IEnumerator ChangeDir()
    {
        begin = true;
        yield return new WaitForSeconds(timeBeforeStop);
        begin = false;
        foreach(Boss2SubEmitter emitter in subEmitters)
        {
            emitter.StartShoot();
        }
    }
}
