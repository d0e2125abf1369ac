/*
 * Shows a score left-padded with zeros to five characters.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarex;

public class ScoreSetter : MonoBehaviour {

    Text m_ScoreText;

    void Awake()
    {
        m_ScoreText = transform.GetChildComponent<Text>("Text");
    }

    public void SetScore(int Score)
    {
        string score = Score.ToString();
        m_ScoreText.text = score;
        string padded = string.Empty;
        // E.g. 42 gets three zeros and shows "00042"; six or more digits get none.
        for (int i = 0; i < 5 - score.Length; i++)
        {
            padded += "0";
        }
        padded += score;
        m_ScoreText.text = padded;
    }
	
}
