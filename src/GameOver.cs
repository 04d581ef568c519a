/*
 * Builds the game-over screen. It shows the final score, turns it into credits, stops gamepad
 * vibration, posts the score to a Steam leaderboard and unlocks score achievements. Start runs as
 * a coroutine so it can wait for the leaderboard, while Update keeps the buttons locked for the
 * first 1.5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using XInputDotNetPure;
using Facepunch.Steamworks;

public class GameOver : MonoBehaviour {

    public Text gameOverText;
    public Text t;
    public Text creditsText;

    public Button restartButton;
    public Button menuButton;

    int finalScore;

    bool finish;

    ScoreKeeper scoreKeeper;

    int count;

    bool playerIndexSet = false;
    PlayerIndex playerIndex;
    GamePadState state;
    GamePadState prevState;

    public float vibrationTime;

    Leaderboard leaderboard;

    public bool canClick;
    float canClickTimer;

    IEnumerator Start()
    {
        canClickTimer = 0.0f;

        canClick = false;

        restartButton.interactable = false;
        menuButton.interactable = false;

        scoreKeeper = FindObjectOfType<ScoreKeeper>();
        
        finish = false;

        // The text shows the score as given, so a negative score appears negative. Credits, the
        // leaderboard and SaveScore use the value clamped to 0.
        finalScore = scoreKeeper.GiveScore();
        gameOverText.text = finalScore.ToString("n0");

        if(finalScore < 0)
        {
            finalScore = 0;
        }

        // Integer division drops the remainder first. For example, a score of 1,299 gives 6 before
        // the multiplier.
        int credits = (int)((finalScore / 200) * PlayerPrefsManager.GetCreditsMultiplier());
        // The product with the multiplier is cast to int, dropping any fraction, before it is
        // added. The message then reads the new total back.
        PlayerPrefsManager.GainCredits(credits);
        creditsText.text = "Your run awards you " + credits.ToString("n0") + " credits. You have a total of " + PlayerPrefsManager.GetCredits().ToString("n0") + " credits.";

        // Steamwork

        count = 0;

        // playerIndexSet starts false, so the scan always runs here. When several pads are
        // connected, the last index found wins, and only that pad's vibration is stopped.
        if (!playerIndexSet || !prevState.IsConnected)
        {
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                GamePadState testState = GamePad.GetState(testPlayerIndex);
                if (testState.IsConnected)
                {
                    Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
            }
        }
        if (playerIndexSet)
        {
            GamePad.SetVibration(playerIndex, 0f, 0f);
        }

        
        //Steam leaderboards

        Leaderboard board = Client.Instance.GetLeaderboard("StarShootLead", Client.LeaderboardSortMethod.Descending, Client.LeaderboardDisplayType.Numeric);

        // could take a while until it's usable

        var sw = System.Diagnostics.Stopwatch.StartNew();
        // Polls Steam every 300 ms for up to 10 s while the screen keeps running; past that it
        // goes on with the board as it is, so the achievements are still checked.
        while (!board.IsValid)
        {
            yield return new WaitForSecondsRealtime(0.3f);

            // Client.Instance.Update lets Steamworks process its callbacks between waits.
            // WaitForSecondsRealtime keeps polling even when Time.timeScale is 0.
            Client.Instance.Update();

            // Something has gone really wrong!
            if (sw.Elapsed.TotalSeconds > 10)
            {
                break;
            }
        }

        board.FetchScores();
        board.AddScore(true, finalScore);


        //Achievements for steam
        
        if(finalScore >= 1000000000 && !Client.Instance.Achievements.Find("ACHIEVEMENT_1BILLION").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_1BILLION");
        }
        // The billion check stands alone, but the next three form one chain: only the first
        // still-locked achievement whose threshold is met unlocks. At 50,000,000 with 10MILLION
        // already unlocked, 100MILLION fails its threshold, 10MILLION is skipped, and 1MILLION
        // fires.
        if(finalScore >= 100000000 && !Client.Instance.Achievements.Find("ACHIEVEMENT_100MILLION").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_100MILLION");
        }else if(finalScore >= 10000000 && !Client.Instance.Achievements.Find("ACHIEVEMENT_10MILLION").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_10MILLION");
        }else if(finalScore >= 1000000 && !Client.Instance.Achievements.Find("ACHIEVEMENT_1MILLION").State)
        {
            Client.Instance.Achievements.Trigger("ACHIEVEMENT_1MILLION");
        }
    }

    void Update ()
    {
        // Counts Time.deltaTime, which follows Time.timeScale. Once 1.5 seconds have passed, both
        // buttons become interactable and stay that way.
        canClickTimer += Time.deltaTime;

        if(canClickTimer >= 1.5f)
        {
            canClick = true;
            menuButton.interactable = true;
            restartButton.interactable = true;
        }
    }

    public void SaveScore ()
    {
        // Sends finalScore after the clamp in Start, so a negative run is saved as 0.
        Highscores.AddNewHighscore(t.text, finalScore);
    }
}
