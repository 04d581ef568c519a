using UnityEngine;

/// <summary>
/// Counts frames rather than seconds, then replaces itself with one aiming projectile.
/// </summary>
public class ZoulouOccam1v3 : MonoBehaviour
{
    public GameObject aimingProj;
    public int framesBeforeFire;

    int frames;
    bool spawned;

    // Start is called before the first frame update
    void Start()
    {
        frames = 0;
        spawned = false;
    }

    // Update is called once per frame
    void Update()
    {
        frames++;
        if (frames >= framesBeforeFire && !spawned)
        {
            // The spawned flag guards against a second spawn in the same frame, before Destroy
            // takes effect.
            spawned = true;
            Instantiate(aimingProj, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
