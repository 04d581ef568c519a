using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The local highscore list, kept in PlayerPrefs as numbered name/score pairs. DownloadHighscores
/// hands it, best first, to the DisplayHighscores on the same object.
/// </summary>
public class Highscores : MonoBehaviour {

    const string HIGHSCORE_COUNT_KEY = "highscore_count";
    const string HIGHSCORE_NAME_KEY = "highscore_name_";
    const string HIGHSCORE_SCORE_KEY = "highscore_score_";

    public static void AddNewHighscore (string username, int score)
    {
        int count = PlayerPrefs.GetInt(HIGHSCORE_COUNT_KEY);
        PlayerPrefs.SetString(HIGHSCORE_NAME_KEY + count, username);
        PlayerPrefs.SetInt(HIGHSCORE_SCORE_KEY + count, score);
        PlayerPrefs.SetInt(HIGHSCORE_COUNT_KEY, count + 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Equal scores keep the order they were added in.
    /// </summary>
    public void DownloadHighscores ()
    {
        List<Highscore> highscores = new List<Highscore>();
        int count = PlayerPrefs.GetInt(HIGHSCORE_COUNT_KEY);
        for (int i = 0; i < count; i++)
        {
            highscores.Add(new Highscore(PlayerPrefs.GetString(HIGHSCORE_NAME_KEY + i), PlayerPrefs.GetInt(HIGHSCORE_SCORE_KEY + i)));
        }
        GetComponent<DisplayHighscores>().OnHighscoresDownloaded(highscores.OrderByDescending(h => h.score).ToArray());
    }
}
