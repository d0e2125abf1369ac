/*
 * Keeps a running integer score and pushes each change to the AimBoard display, starting it at
 * zero on Start.
 */
using UnityEngine;

public class AimPanel : MonoBehaviour {

    int score = 0;

    public AimSetter AimBoard;

	// Use this for initialization
	void Start () {
        AimBoard.SetScore(0);
	}

    public void ClearScore()
    {
        score = 0;
        AimBoard.SetScore(score);
    }

    public void AddScore(int addScore)
    {
        score += addScore;
        //set board
        AimBoard.SetScore(score);
    }
}
