using UnityEngine;

/// <summary>
/// Turns piercing shots on at pickup and exhausts this item's pool entry. Destruction turns them
/// off.
/// </summary>
public class PiercingShot : Item {
	public override void Equip(){
		player.AddPart (gameObject);
		player.SetPiercingShot (true);
		int i = 0;
		foreach (Item items in lm.itemPool) {
			if (items.GetComponent<PiercingShot> () != null) {
				i = lm.itemPool.IndexOf (items);
			}
		}
		lm.ExhaustItem (lm.itemPool [i]);
		lm.CleanItems ();
	}

	public override void DestroyShip(){
		player.SetPiercingShot (false);
	}

	public override void Repair(){
		// This runs at every Repair call, since no repaired flag is checked.
		player.SetPiercingShot (true);
	}
}
