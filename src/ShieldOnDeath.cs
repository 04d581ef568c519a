/*
 * Equipping calls EquipShieldOnDeath on the inherited player, then exhausts the pool entry
 * carrying this component and clears the offered items.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ShieldOnDeath : Item
{
    public ShieldOnDeath()
    {

    }
    
    public override void Equip()
    {
        player.EquipShieldOnDeath();
        // The index of the last matching pool entry wins, defaulting to 0 when none match.
        int i = 0;
        foreach (Item item in lm.itemPool)
        {
            if (item.GetComponent<ShieldOnDeath>() != null)
            {
                i = lm.itemPool.IndexOf(item);
            }
        }
        lm.ExhaustItem(lm.itemPool[i]);
        lm.CleanItems();
    }
}
