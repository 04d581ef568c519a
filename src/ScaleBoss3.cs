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
            // The step is multiplied by zero, so the scale stays at zero and the 6.0 cap is never
            // reached.
            t.localScale += Vector3.one * 0;
        }
	}
}
