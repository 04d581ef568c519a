/*
 * Describes one wave: boolean options, an optional sentence, lists of enemy objects and story
 * items, and a delay before the next wave that is clamped to at least two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyWave : MonoBehaviour
{

    public bool textWave;
    public string sentence;

    public bool lockShoot;
    public bool lockOvercharge;
    public bool destroyWave;
    public bool itemWave;
    public bool endWave;
    public bool bossWave;
    public bool chargeMax;

    private float timeBeforeNextWave;
    public float baseTimeBeforeNextWave;

    public List<GameObject> enemies;
    public List<Item> storyItems;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any value below 2 seconds, including zero or a negative number, becomes 2. So 1.5 gives 2,
    /// and 3 stays 3.
    /// </summary>
    public void SetTimeBeforeWave (float t)
    {
        if(t < 2f)
        {
            timeBeforeNextWave = 2f;
        }
        else
        {
            timeBeforeNextWave = t;
        }
    }

    public float GetTimeBeforeWave ()
    {
        return timeBeforeNextWave;
    }
}
