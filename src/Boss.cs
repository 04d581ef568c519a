using UnityEngine;

/// <summary>
/// A boss is an Enemy with a life gauge: maxLife is the life the gauge and the boss scripts'
/// phase thresholds are measured against. Damage, death and payout come from Enemy.
/// </summary>
public class Boss : Enemy {

    /// <summary>
    /// Endless mode scales it right after Instantiate. Story bosses are not scaled, so where the
    /// scene sets none it is taken from the starting life.
    /// </summary>
    public float maxLife;

    /// <summary>
    /// Name of the AudioManagement sound played when the boss appears.
    /// </summary>
    public string sound;

    // Awake, not Start: Enemy's private Start must keep running, and the boss scripts read
    // maxLife in their own Start.
    void Awake () {
        if (maxLife <= 0)
        {
            maxLife = life;
        }
    }

    public void PlaySound ()
    {
        FindObjectOfType<AudioManagement>().Play(sound);
    }
}
