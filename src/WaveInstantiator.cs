using UnityEngine;

/// <summary>
/// A spawn point of a wave prefab: spawns its enemy there. LevelManager.DDA edits the enemy prefab
/// e right after the wave is instantiated, before this Start runs, so the copy gets the scaled life
/// and score.
/// </summary>
public class WaveInstantiator : MonoBehaviour {

    public Enemy e;

    void Start () {
        Instantiate(e, transform.position, transform.rotation);
    }
}
