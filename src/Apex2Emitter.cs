using UnityEngine;

public class Apex2Emitter : Projectile
{
    public Enemy parent;
    public bool left;

    Vector3 newPos;
    Vector3 dir;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Falls by speed per frame while its x follows a sine of its height. The left emitter is
        // mirrored around x = 0, so its position does not depend on where it spawned.
        newPos.y = Vector3.down.y * speed + transform.position.y;
        if (!left)
        {
            newPos.x = -Mathf.Sin(newPos.y * 2) * Vector3.down.y;
        }
        else
        {
            newPos.x = Mathf.Sin(newPos.y * 2) * Vector3.down.y;
        }
        newPos.z = 0;
        transform.position = newPos;

    }
}
