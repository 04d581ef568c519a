/*
 * Shows a ranked highscore list in a row of UI texts. Start fills every field with a placeholder
 * and starts a loop that asks the Highscores component on the same object for a download every 30
 * seconds. OnHighscoresDownloaded writes whatever list it is given into the fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DisplayHighscores : MonoBehaviour
{

    public Text[] highscoreFields;
    Highscores highscoresManager;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < highscoreFields.Length; i++)
        {
            highscoreFields[i].text = (i + 1) + ". Searching...";
        }

        highscoresManager = GetComponent<Highscores>();
        StartCoroutine("RefreshHighscores");
    }

    public void OnHighscoresDownloaded(Highscore[] highscoreList)
    {
        for (int i = 0; i < highscoreFields.Length; i++)
        {
            highscoreFields[i].text = (i + 1) + ". ";
            // Fields past the end of the list keep only their rank, such as "4. " when three
            // scores arrive.
            if (i < highscoreList.Length)
            {
                highscoreFields[i].text += highscoreList[i].username + " - " + highscoreList[i].score.ToString("n0");
            }
        }
    }

    IEnumerator RefreshHighscores()
    {
        while (true)
        {
            highscoresManager.DownloadHighscores();
            yield return new WaitForSeconds(30);
        }
    }
}
