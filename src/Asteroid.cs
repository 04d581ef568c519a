using UnityEngine;

/// <summary>
/// Falls down the screen. The projectile that breaks it calls DestroyAsteroid and destroys it;
/// IsDestroyed stops a second projectile in the same frame from scoring it again.
/// </summary>
public class Asteroid : MonoBehaviour {

    /// <summary>
    /// Falling speed in units per second.
    /// </summary>
    public float speed;

    bool destroyed;

    void Update () {
        transform.position += Vector3.down * speed * Time.deltaTime;
    }

    public void DestroyAsteroid ()
    {
        destroyed = true;
    }

    public bool IsDestroyed ()
    {
        return destroyed;
    }
}
