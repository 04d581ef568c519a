/*
 * Adds credits to the stored balance through PlayerPrefsManager, then clears the offered items.
 */
using UnityEngine;

public class Money : Item {
    public int credits;

    public override void Equip()
    {
		PlayerPrefsManager.GainCredits (credits);
        lm.CleanItems();
    }

    public override void DestroyShip()
    {

    }

    public override void Repair()
    {

    }
}
