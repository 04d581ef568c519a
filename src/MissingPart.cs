/*
 * A dropped ship part that the player collects to repair a missing piece. It stays locked for
 * usableTimer seconds after it appears and is held inside the play area on every frame. On contact
 * with the Player tag it runs the repair for its type, gives 5 points, calls DropScore at its
 * position and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissingPart : MonoBehaviour {

    public enum PartType
    {
        wings, //0
        reactor, //1
        shield, //2
        item //3
    }

    public float usableTimer;
    public PartType partType;
    public Item item;
    PlayerController player;
    LevelManager lm;
    bool used;
    float timer;
    Rigidbody rb;

	// Use this for initialization
	void Start () {
        lm = FindObjectOfType<LevelManager>();
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        // used starts true so the part cannot be taken at once; Update clears it once timer passes
        // usableTimer.
        used = true;
        timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
    timer += Time.deltaTime;
    if( used && timer > usableTimer)
        {
            used = false;
        }

    // Each crossed edge snaps the part just inside it and stops its rigidbody: x = 4.7 becomes
    // 4.4. During a boss fight the top edge drops from 4.25 to 0, which keeps the part in the
    // lower half.
    if (lm.GetBoss() == true)
        {
            if (transform.position.x > 4.5f)
            {
                transform.position = new Vector3(4.4f, transform.position.y, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.x < -4.5f)
            {
                transform.position = new Vector3(-4.4f, transform.position.y, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.y > 0f)
            {
                transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.y < -4.5f)
            {
                transform.position = new Vector3(transform.position.x, -4.4f, transform.position.z);
                rb.velocity = Vector3.zero;
            }
        }
        else
        {
            if (transform.position.x > 4.5f)
            {
                transform.position = new Vector3(4.4f, transform.position.y, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.x < -4.5f)
            {
                transform.position = new Vector3(-4.4f, transform.position.y, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.y > 4.25f)
            {
                transform.position = new Vector3(transform.position.x, 4.2f, transform.position.z);
                rb.velocity = Vector3.zero;
            }
            if (transform.position.y < -4.5f)
            {
                transform.position = new Vector3(transform.position.x, -4.4f, transform.position.z);
                rb.velocity = Vector3.zero;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!used && other.gameObject.tag == "Player")
        {
            used = true;

            // Each type calls its matching repair, and item also passes the configured Item.
            switch (partType)
            {
                case PartType.reactor: player.RepairReactor(); break;
                case PartType.wings: player.RepairWings(); break;
                case PartType.shield: player.RepairShield(); break;
                case PartType.item: player.RepairItem(item); break;
            }

            player.AddPoints(5);
            player.DropScore(transform.position, 5);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Enter fires only when the player first overlaps, so if that happened while the part was
    /// locked, this Stay handler grants it once it unlocks. Setting used first stops the two
    /// handlers from both granting it.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (!used && other.gameObject.tag == "Player")
        {
            used = true;

            switch (partType)
            {
                case PartType.reactor: player.RepairReactor(); break;
                case PartType.wings: player.RepairWings(); break;
                case PartType.shield: player.RepairShield(); break;
                case PartType.item: player.RepairItem(item); break;
            }

            player.AddPoints(5);
            player.DropScore(transform.position, 5);
            Destroy(gameObject);
        }
    }
}
