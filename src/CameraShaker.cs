using UnityEngine;

/// <summary>
/// Sits on the camera. Shake moves it randomly around its rest position for a while, then puts it
/// back. A new shake replaces the current one.
/// </summary>
public class CameraShaker : MonoBehaviour {

    static CameraShaker instance;

    Vector3 restPosition;
    float shakeDuration;
    float shakeAmount;
    float decreaseFactor;

    void Awake () {
        instance = this;
        restPosition = transform.localPosition;
    }

    /// <summary>
    /// Shakes for duration seconds of game time (timeScale 0 holds it), by up to amount on x and y;
    /// decrease speeds up the countdown. Scenes without a camera shaker ignore it.
    /// </summary>
    public static void Shake (float duration, float amount, float decrease)
    {
        if (instance != null)
        {
            instance.shakeDuration = duration;
            instance.shakeAmount = amount;
            instance.decreaseFactor = decrease;
        }
    }

    void Update () {
        if (shakeDuration > 0)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            transform.localPosition = restPosition;
        }
    }
}
