/*
 * Only Unlock acts: it adds comboUp to the stored boss combo minimum, so a stored 3 plus comboUp 2
 * saves 5.
 */
using UnityEngine;

public class BossComboUp : Item {
    public int comboUp;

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
        PlayerPrefsManager.SetComboMinBoss(PlayerPrefsManager.GetComboMinBoss() + comboUp);
    }
}
