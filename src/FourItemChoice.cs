/*
 * Only Unlock acts: it calls SetPassiveItem with 1 and 1. Pickup, destruction and repair do
 * nothing.
 */
using UnityEngine;

public class FourItemChoice : Item {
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
        PlayerPrefsManager.SetPassiveItem(1, 1);
    }
}
