/*
 * Highscore pairs a username with a score. ScoreKeeper holds one int that SaveScore overwrites,
 * GiveScore returns and ResetScore sets back to 0.
 */
using UnityEngine;

public struct Highscore
{
    public string username;

    public int score;

    public Highscore(string _username, int _score)
    {
        username = _username;

        score = _score;
    }
}

public class ScoreKeeper : MonoBehaviour {
    private int score;
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {

    }

    public int GiveScore()
    {
        return score;
    }

    public void SaveScore(int s)
    {
        score = s;
    }

    public void ResetScore()
    {
        score = 0;
    }
}
