/*
 * Equipping attaches this object as a part and raises speed by speedUp; DestroyShip removes that
 * boost and Repair restores it once, each refreshing the speed text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class SpeedUp : Item
{
    public float speedUp;
    public SpeedUp()
    {

    }

	public override void Equip()
    {
        player.AddPart(gameObject);
        player.IncreaseSpeed(speedUp);
        // The displayed speed is base speed plus item speed, so it must be recomputed after every
        // change.
        ui.DisplaySpeedText(player.GetSpeed() + player.GetItemSpeed());
        lm.CleanItems();

    }

	public override void DestroyShip()
    {
        repaired = false;
        player.DecreaseSpeed(speedUp);
        ui.DisplaySpeedText(player.GetSpeed() + player.GetItemSpeed());
    }

    public override void Repair()
    {
        // Guards against adding speedUp twice when Repair is called repeatedly.
        if (repaired == false)
        {
            repaired = true;
            player.IncreaseSpeed(speedUp);
            ui.DisplaySpeedText(player.GetSpeed() + player.GetItemSpeed());
        }
    }
}
