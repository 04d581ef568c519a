/*
 * Moves up by speed each frame, unscaled by deltaTime, until y reaches maxY.
 */
using UnityEngine;

public class Scroll : MonoBehaviour
{
    public float maxY;
    public float speed;

	void Start ()
    {
	}

    void Update()
    {
        if (transform.position.y < maxY)
        {
            transform.position += Vector3.up * speed;
        }
    }
}
