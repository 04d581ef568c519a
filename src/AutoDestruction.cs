/*
 * Gives an enemy a fixed lifetime. Start launches a coroutine that waits autoDestructionTime
 * seconds and then explodes the enemy, unless abort has been set by then. A single-wave enemy is
 * destroyed at once. With manyWaves the enemy is frozen, hidden and made uncollidable, its
 * children are destroyed two seconds later, and the object itself three seconds after that.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

public class AutoDestruction : MonoBehaviour
{
    public float autoDestructionTime;
    public bool manyWaves;
    private float timer;
    private Enemy e;
    public bool abort;
    

    void Start()
    {
        StartCoroutine(AutoDestruct());
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;
    }

    public IEnumerator AutoDestruct()
    {
        
        yield return new WaitForSeconds(autoDestructionTime);

        // abort is read only here, when the wait ends; calling AbortAutoDestruction later does not
        // stop a sequence already under way.
        if (!manyWaves && !abort)
        {

            Enemy e = GetComponent<Enemy>();
            Instantiate(e.explosion, transform.position, Quaternion.identity);
            e.SetLevelOne(false);
            e.SetLevelTwo(false);
            e.SetLevelThree(false);
            Destroy(gameObject);
        }
        else if (!abort)
        {

            Enemy e = GetComponent<Enemy>();
            Instantiate(e.explosion, transform.position, Quaternion.identity);
            e.speed = 0f;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            sr.enabled = false;
            BoxCollider bc = GetComponent<BoxCollider>();
            bc.enabled = false;
            yield return new WaitForSeconds(2.0f);
            // The level flags are cleared before the children are destroyed, so anything that
            // reads them during that destruction sees all three as false.
            e.SetLevelOne(false);
            e.SetLevelTwo(false);
            e.SetLevelThree(false);
            List<GameObject> children = new List<GameObject>();
            for (int i = 0; i < transform.childCount; i++)
            {
                children.Add(transform.GetChild(i).gameObject);
            }
            foreach (GameObject go in children)
            {
                Destroy(go);
            }
            yield return new WaitForSeconds(3.0f);
            Destroy(gameObject);
        }
    }

    public void AbortAutoDestruction()
    {
        abort = true;
    }

}
