/*
 * Trades speed for shield: equipping attaches the part, lowers speed by speedDecrease, raises
 * shield rate by shieldIncrese and exhausts the pool entry carrying this component. DestroyShip
 * reverts both and Repair reapplies them once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class SpeedToShield : Item
{
    public float speedDecrease;
    public float shieldIncrese;
    public SpeedToShield()
    {

    }

	public override void Equip()
    {
        player.AddPart(gameObject);
        player.DecreaseSpeed(speedDecrease);
        player.IncreseShieldRate(shieldIncrese);
        // Ends on the last pool entry with a SpeedToShield component, or 0 if none.
        int i = 0;
        foreach (Item item in lm.itemPool)
        {
            if (item.GetComponent<SpeedToShield>() != null)
            {
                i = lm.itemPool.IndexOf(item);
            }
        }
        lm.ExhaustItem(lm.itemPool[i]);
        lm.CleanItems();
    }

	public override void DestroyShip()
    {
        repaired = false;
        player.IncreaseSpeed (speedDecrease);
        player.DecreseShieldRate (shieldIncrese);
    }

    public override void Repair()
    {
        // With speedDecrease 1 and shieldIncrese 0.5, destroying gives speed +1 and shield -0.5,
        // repairing undoes that, and a second repair does nothing.
        if (repaired == false)
        {
            repaired = true;
            player.DecreaseSpeed(speedDecrease);
            player.IncreseShieldRate(shieldIncrese);
        }
    }
}
