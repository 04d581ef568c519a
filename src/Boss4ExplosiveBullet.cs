using UnityEngine;

public class Boss4ExplosiveBullet : Projectile
{
    public float immobilizationTime;
    public GameObject[] explosionSpawns;
    public Projectile shot;

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position = transform.position + transform.up * speed;
        }
        if (immobilizationTime <= 0)
        {
            speed = 0;
        }
        else
        {
            immobilizationTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Spawns one shot at each explosion point whenever this object is destroyed, except when the
    /// scene unloads or the game quits.
    /// </summary>
    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded)
            return;
        foreach (GameObject go in explosionSpawns)
        {
            Instantiate(shot, go.transform.position, Quaternion.identity);
        }
    }
}
