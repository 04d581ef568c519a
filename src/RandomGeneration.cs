using UnityEngine;

public class RandomGeneration : MonoBehaviour
{//Permet de générer aléatoirement certains ennemis dans le temps endless

    public Transform[] positions;
    public Enemy[] enemies;
    public float spawnRate;

    private float spawnTimer;

    void Start()
    {
        spawnTimer = 0;
    }

    void Update()
    {
        Spawn();
    }

    /// <summary>
    /// The first spawn happens on the first frame because the timer starts at 0. Both arrays must
    /// be non-empty, or indexing throws.
    /// </summary>
    private void Spawn() {
        if(spawnTimer <= 0) {//spawn quand le temps de spawn arrive à 0
            //Spawn aléatoire d'un ennemi, à un points aléatoires
            Instantiate(enemies[Random.Range(0, enemies.Length)], positions[Random.Range(0, positions.Length)].position, Quaternion.identity);
            spawnTimer = spawnRate;
        }else {
            // Counting down by frame time keeps spawns about spawnRate seconds apart whatever the
            // frame rate.
            spawnTimer -= Time.deltaTime;
        }
    }
}
