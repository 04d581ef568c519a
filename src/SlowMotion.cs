/*
 * Equipping attaches this object as a part, calls EquipSlowMotion on the player, exhausts the pool
 * entry carrying this component and clears the offered items. Destruction and repair do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlowMotion : Item
{
    public SlowMotion()
    {

    }
    
    public override void Equip()
    {
        player.AddPart(gameObject);
        player.EquipSlowMotion();
        int i = 0;
        foreach (Item item in lm.itemPool)
        {
            if (item.GetComponent<SlowMotion>() != null)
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
