using UnityEngine;

public class ParallaxSpawner : MonoBehaviour
{
    public GameObject parallax;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider entering queues the next background piece at a fixed point above the screen.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Instantiate(parallax, new Vector3(0.5f, 21.5f, 0f), Quaternion.identity);
    }

}
