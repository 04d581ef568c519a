/*
 * Shows a Steam leaderboard in ten UI text rows, with three views (global top ten, ranks around
 * the current user, and friends) that the player cycles with left and right buttons. Start waits
 * for the board handle, copies the scene's rows into a static array and requests the global view.
 * Each fetch result goes to the static Callback, which fills those rows. leaderboardRequested
 * holds the current view and chooses which of the three frames is active.
 */
using System.Collections;
using System.Collections.Generic;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Threading;

public class StLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Static so that the static Callback, which has no instance, can reach the rows.
    /// </summary>
    public static Text[] names = new Text[10];

    public Text[] namesTmp;

    public GameObject[] frames;

    /// <summary>
    /// 1 is global, 2 is around the user, 3 is friends; it stays 0 until Start sends its first
    /// request.
    /// </summary>
    private int leaderboardRequested = 0;

    private Leaderboard leaderboard;

    private int horizontalInput;

    private bool canInteract;

    private int leaderboardMin;

    private int leaderboardMax;

    /// <summary>
    /// All three views share this handler, so the rows show whichever fetch answered last.
    /// </summary>
    private Facepunch.Steamworks.Leaderboard.FetchScoresCallback successCallback = Callback;



    private IEnumerator Start()
    {
        // The frame index is the view number minus one, so frame 0 goes with view 1.
        frames[0].SetActive(true);
        frames[1].SetActive(false);
        frames[2].SetActive(false);

        leaderboard = Client.Instance.GetLeaderboard("StarShootLead", Client.LeaderboardSortMethod.Descending, Client.LeaderboardDisplayType.Numeric);
        canInteract = true;
        leaderboardMin = 1;
        // Ranks 1 to 10 inclusive match the ten text rows.
        leaderboardMax = 10;

        //Keep updating steam until the leaderboard is fetched.
        var sw = System.Diagnostics.Stopwatch.StartNew();
        // Pumps Steam every 300 ms while the screen keeps running, and goes on after 15 seconds if
        // the board never becomes valid.
        while (!leaderboard.IsValid)
        {
            yield return new WaitForSecondsRealtime(0.3f);
            Client.Instance.Update();

            if (sw.Elapsed.TotalSeconds > 15)
                break;
        }

        for (int i = 0; i < namesTmp.Length; i++)
        {
            names[i] = namesTmp[i];
        }

        // This request is sent even if the 15-second wait ended without a valid board.
        leaderboard.FetchScores(Leaderboard.RequestType.Global, leaderboardMin, leaderboardMax, successCallback);
        leaderboardRequested = 1;
    }

    /// <summary>
    /// Entries with a zero or negative score are skipped without using a row; for scores 500, 0,
    /// 200, rows 0 and 1 are filled and rows 2 to 9 read "No entry".
    /// </summary>
    static void Callback(Leaderboard.Entry[] table)
    {
        int i = 0;
        foreach (Leaderboard.Entry entry in table)
        {
            if (entry.Score > 0 && i < names.Length)
            {
                names[i].text = entry.GlobalRank + ". " + entry.Name + " - " + entry.Score.ToString("n0");
                i++;
            }
        }
        // Clears rows left over from an earlier, longer result.
        while (i < names.Length)
        {
            names[i].text = "No entry";
            i++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("LeaderboardLeft"))
        {
            // Wraps around: from view 1, left goes to 0 and then to 3 (friends).
            leaderboardRequested--;

            if (leaderboardRequested < 1)
            {
                leaderboardRequested = 3;
            }
            SwitchLeaderboard();
        }

        if (Input.GetButtonDown("LeaderboardRight"))
        {
            leaderboardRequested++;

            if (leaderboardRequested > 3)
            {
                leaderboardRequested = 1;
            }
            SwitchLeaderboard();
        }
    }

    private IEnumerator CanInteractAgain()
    {
        canInteract = false;
        yield return new WaitForSeconds(0.5f);
        canInteract = true;
    }

    private void SwitchLeaderboard()
    {
        if (leaderboardRequested == 1)
        {
            leaderboard.FetchScores(Leaderboard.RequestType.Global, leaderboardMin, leaderboardMax, successCallback);
            Debug.Log("Global requested");
            frames[0].SetActive(true);
            frames[1].SetActive(false);
            frames[2].SetActive(false);
        }
        else if (leaderboardRequested == 2)
        {
            // The range is relative to the user's rank: four above, the user, and five below,
            // which gives ten rows.
            leaderboard.FetchScores(Leaderboard.RequestType.GlobalAroundUser, -4, 5, successCallback);
            Debug.Log("Local requested");
            frames[0].SetActive(false);
            frames[1].SetActive(true);
            frames[2].SetActive(false);
        }
        else if (leaderboardRequested == 3)
        {
            leaderboard.FetchScores(Leaderboard.RequestType.Friends, leaderboardMin, leaderboardMax, successCallback);
            Debug.Log("Friends requested");
            frames[0].SetActive(false);
            frames[1].SetActive(false);
            frames[2].SetActive(true);
        }
    }
}
