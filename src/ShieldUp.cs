/*
 * Equipping attaches this object as a part and raises the shield rate by shieldUp. DestroyShip
 * lowers it again and clears repaired, so Repair restores it once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ShieldUp : Item
{
    public float shieldUp;
    public ShieldUp()
    {

    }

	public override void Equip()
    {
        player.AddPart(gameObject);
        player.IncreseShieldRate(shieldUp);
        lm.CleanItems();
    }

	public override void DestroyShip()
    {
        repaired = false;
        player.DecreseShieldRate(shieldUp);
    }

    public override void Repair()
    {
        // Without this guard repeated repairs would add shieldUp again.
        if (repaired == false)
        {
            repaired = true;
            player.IncreseShieldRate(shieldUp);
        }
    }
}
