/*
 * Destroys any object whose collider stays inside this trigger.
 */
using UnityEngine;

public class MenuDestroyer : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        Destroy(other.gameObject);
    }
}
