using UnityEngine;

public class Zoulou2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Resets the rotation to zero every frame, cancelling any rotation from parents or
        // physics.
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
    }
}
