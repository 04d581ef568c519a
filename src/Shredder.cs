/*
 * Destroys every object entering its trigger except those tagged Player or IEnemyProj.
 */
using UnityEngine;

public class Shredder : MonoBehaviour
{
	void Start ()
    {
    }

    void Update ()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "IEnemyProj")
        {
            Destroy(other.gameObject);
        }
    }
}
