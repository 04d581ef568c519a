/*
 * Adds one life, may unlock a Steam achievement, then refreshes the lives display.
 */
using UnityEngine;
using Facepunch.Steamworks;

public class OneUp : Item {
	public override void Equip(){
		player.lives++;
		// The achievement is triggered only when lives reach 9 or more and it is still locked.
		if (player.lives >= 9 && Client.Instance.Achievements.Find("ACHIEVEMENT_9LIVES").State == false)
			Client.Instance.Achievements.Trigger("ACHIEVEMENT_9LIVES", true);

        ui.DisplayLives();
        lm.CleanItems ();
	}

	public override void DestroyShip(){

	}

	public override void Repair(){

	}
}
