/*
 * Equipping adds the configured raw score to the static player and clears the offered items;
 * destruction and repair do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Score : Item
{
    public int score;
    public Score()
    {

    }

	public override void Equip()
    {
        PlayerController.player.AddRawScore(score);
        lm.CleanItems();
    }
		
	public override void DestroyShip()
    {
    }

    public override void Repair()
    {
    }
}
