using UnityEngine;

/// <summary>
/// A Nox3SubEmitter that stays idle until StartShoot: Boss2RotativeBullet calls it once it stops
/// and spins, then the emitter fires its bursts along its own rotation.
/// </summary>
public class Boss2SubEmitter : Nox3SubEmitter {

    // Hides Nox3SubEmitter's Start, which would start shooting at once.
    void Start () {
    }

    /// <summary>
    /// The first burst; Fire lets Nox3SubEmitter's Update start every later one.
    /// </summary>
    public void StartShoot ()
    {
        StartCoroutine(Fire());
    }
}
