/*
 * Fills twelve text fields once in Start from lifetime stats in PlayerPrefsManager, formatted with
 * "n0" group separators. The array needs at least twelve entries, and values don't refresh while
 * the scene stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    public Text[] stats;

    void Start ()
    {
        stats[0].text = PlayerPrefsManager.GetGamesPlayed().ToString("n0");
        stats[1].text = PlayerPrefsManager.GetEnemyKilled().ToString("n0");
        stats[2].text = PlayerPrefsManager.GetBossKilled().ToString("n0");
        stats[3].text = PlayerPrefsManager.GetBossKilledRecord().ToString("n0");
        stats[4].text = PlayerPrefsManager.GetTotalRecons().ToString("n0");
        stats[5].text = PlayerPrefsManager.GetMaxRecons().ToString("n0");
        stats[6].text = PlayerPrefsManager.GetMaxReconsLife().ToString("n0");
        stats[7].text = PlayerPrefsManager.GetCreditsEarned().ToString("n0");
        stats[8].text = PlayerPrefsManager.GetItemsCollected().ToString("n0");
        stats[9].text = PlayerPrefsManager.GetBonusCollected().ToString("n0");
        stats[10].text = PlayerPrefsManager.GetComboMax().ToString("n0");
        // Only this value gets a percent sign appended after formatting.
        stats[11].text = PlayerPrefsManager.GetDifficultyMax().ToString("n0") + "%";
    }
	
	void Update () { }
}
