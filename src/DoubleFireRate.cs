/*
 * Doubles the fire rate at a cost of damageLoss damage and exhausts this item's pool entry.
 */
using UnityEngine;

public class DoubleFireRate : Item {
	public float damageLoss;
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetDoubleFireRate (true);
		// The damage cost is taken together with the flag. Destruction gives it back and the first
		// repair takes it again, so the cost stays paired with the double fire rate.
		player.DecreaseDamage (damageLoss);
        ui.DisplayDamageText();
        int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<DoubleFireRate> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		repaired = false;
		player.SetDoubleFireRate (false);
		player.IncreaseDamage (damageLoss);
        ui.DisplayDamageText();
    }

	public override void Repair(){
		// Without this check, repeated repairs would subtract damageLoss more than once.
		if (!repaired) {
			repaired = true;
			player.SetDoubleFireRate (true);
			player.DecreaseDamage (damageLoss);
            ui.DisplayDamageText();
        }
	}
}
