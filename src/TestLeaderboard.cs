/*
 * Gets an ascending numeric Steam board at start, logs the handle, and submits a score of 100 with
 * no callbacks; the success and failure delegates only log what they receive.
 */
using UnityEngine;
using Facepunch.Steamworks;

public class TestLeaderboard : MonoBehaviour
{
    Leaderboard leaderboard;
    Leaderboard.AddScoreCallback success = (Leaderboard.AddScoreResult result) =>
    {
        Debug.Log(result);
    };

    Callbacks.FailureCallback failure = (Callbacks.Result result) =>
    {
        Debug.Log(result);
    };

    // Start is called before the first frame update
    void Start()
    {
        leaderboard = Client.Instance.GetLeaderboard("Coucou1", Client.LeaderboardSortMethod.Ascending, Client.LeaderboardDisplayType.Numeric);
        Debug.Log(leaderboard);
        leaderboard.AddScore(true, 100, null, null, null);
    }
}
