/*
 * A passive unlock: equip, ship destruction and repair do nothing, and unlocking stores 1 for the
 * same-bonus combo in player prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class SameBonusCombo : Item
{
    public SameBonusCombo()
    {

    }
	
	public override void Equip()
    {
        
    }

	public override void DestroyShip()
    {

    }

    public override void Repair()
    {
        
    }

    public override void Unlock()
    {
        PlayerPrefsManager.SetSameBonusCombo(1);
    }
}
