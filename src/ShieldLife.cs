/*
 * Equipping calls GetShieldLife on the static player, then exhausts the pool entry carrying this
 * component and clears the offered items; destruction and repair do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShieldLife : Item
{
    public ShieldLife()
    {

    }
    
	public override void Equip()
    {
        PlayerController.player.GetShieldLife();
        // The loop keeps the last matching index; i stays 0 when no pool entry has a ShieldLife
        // component.
        int i = 0;
        foreach (Item item in lm.itemPool)
        {
            if (item.GetComponent<ShieldLife>() != null)
            {
                i = lm.itemPool.IndexOf(item);
            }
        }
        lm.ExhaustItem(lm.itemPool[i]);
        lm.CleanItems();
    }
		
	public override void DestroyShip()
    {
    }

    public override void Repair()
    {
    }
}
