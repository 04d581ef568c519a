/*
 * A trade-off part: equipping attaches this object to the player, raises damage and lowers speed
 * and shield rate by the configured amounts. DestroyShip reverts all three and Repair reapplies
 * them once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ShieldToDamage : Item
{
    public float damageUp;
    public float shieldDown;
    public float speedDown;
    public ShieldToDamage()
    {

    }
	
	public override void Equip()
    {
        player.AddPart(gameObject);
        player.IncreaseDamage(damageUp);
        player.DecreaseSpeed(speedDown);
        player.DecreseShieldRate(shieldDown);
        lm.CleanItems();
    }

	public override void DestroyShip()
    {
        repaired = false;
        player.IncreseShieldRate (shieldDown);
        player.DecreaseDamage (damageUp);
        player.IncreaseSpeed(speedDown);
    }

    public override void Repair()
    {
        // The flag stops stacking: with damageUp 2, destroying gives -2, repairing +2, and a
        // second repair changes nothing.
        if (repaired == false)
        {
            repaired = true;
            player.DecreseShieldRate(shieldDown);
            player.IncreaseDamage(damageUp);
            player.DecreaseSpeed(speedDown);
        }
    }
}
