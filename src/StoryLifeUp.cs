/*
 * A passive unlock: equip, ship destruction and repair do nothing, and unlocking stores 1 for
 * story life in player prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class StoryLifeUp : Item
{
    public StoryLifeUp()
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
        PlayerPrefsManager.SetStoryLife(1);
    }
}
