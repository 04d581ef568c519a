using UnityEngine;

/// <summary>
/// Has no behaviour yet; both Unity messages are empty.
/// </summary>
public class StoryContinuity : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
