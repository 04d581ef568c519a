/*
 * Equipping, losing the ship and repairing each go through the inherited player and then refresh
 * the fire-rate text from the static player's total, so the display follows every change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class RocketLauncher : Item
{
    public RocketLauncher()
    {

    }

	public override void Equip()
    {           
        player.EquipRocketLauncher ();
        ui.DisplayFireRateText(PlayerController.player.GetTotalFireRate());
        // Only Equip clears the offered items; DestroyShip and Repair leave them alone.
        lm.CleanItems();
    }

	public override void DestroyShip()
    {
        player.UnequipWeapons();
        ui.DisplayFireRateText(PlayerController.player.GetTotalFireRate());    
    }

    public override void Repair()
    {
        player.EquipRocketLauncher();
        ui.DisplayFireRateText(PlayerController.player.GetTotalFireRate());
    }
}
