/*
 * Keeps a running score total and shows it on its ScoreSetter after each change; Start shows 0 and
 * negative amounts lower the total.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {

    int score;

    public ScoreSetter ScoreBoard;

	// Use this for initialization
	void Start () {
        ScoreBoard.SetScore(0);
	}

    public void ClearScore()
    {
        score = 0;
        ScoreBoard.SetScore(score);
    }

    public void AddScore(int addScore)
    {
        score += addScore;
        ScoreBoard.SetScore(score);
    }
	
}
