/*
 * A passive unlock: equip, ship destruction and repair do nothing, and unlocking calls
 * PlayerPrefsManager.SetPassiveItem with 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class ThreeItemChoice : Item
{
    public ThreeItemChoice()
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
        PlayerPrefsManager.SetPassiveItem(0,1);
    }
}
