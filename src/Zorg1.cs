/*
 * Adjusts one enemy by level: level one adds levelOneSpeed to its speed once, level two blinks its
 * shield, and level three drops a shot when this component is destroyed.
 */
using System.Collections;
using UnityEngine;

public class Zorg1 : Projectile
{
    public float levelOneSpeed;
    public float blinkShieldTime;

    public Projectile shot;

    // Start is called before the first frame update
    private void Start()
    {
        enemy = GetComponent<Enemy>();

        if (enemy.GetLevelOne())
            enemy.speed += levelOneSpeed;

        if (enemy.GetLevelTwo())
            StartCoroutine(BlinkShield(blinkShieldTime));
    }

    /// <summary>
    /// Twenty cycles of shield on for 1.5t, then off for t; with t = 0.4 that is 0.6 s on and 0.4 s
    /// off, 20 s in all, ending unshielded.
    /// </summary>
    private IEnumerator BlinkShield(float t)
    {
        for (var i = 0; i < 20; i++)
        {
            enemy.SetShielded(true);

            yield return new WaitForSeconds(t * 1.5f);

            enemy.SetShielded(false);

            yield return new WaitForSeconds(t);
        }
    }

    void OnDestroy()
    {
        if (enemy.GetLevelThree())
        {
            var p = Instantiate(shot, transform.position, Quaternion.Euler(0f, 0f, 90f));
            p.transform.SetPositionAndRotation(p.transform.position, transform.rotation);
        }
    }
}
