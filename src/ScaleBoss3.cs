using UnityEngine;

public class ScaleBoss3 : MonoBehaviour
{
    private Transform t;

    void Start ()
	{
        t = GetComponent<Transform>();
        // The boss starts invisible at zero scale.
        t.localScale = Vector3.zero;
    }

    void Update ()
	{
	    if (t.localScale.x < 6.0f)
        {
            // One unit a second, in scaled time, up to the 6.0 cap.
            t.localScale += Vector3.one * Time.deltaTime;
        }
	}
}
