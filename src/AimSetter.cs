/*
 * Shows a score in the child Text named "Text", found in Awake, left-padded with zeros to at least
 * five characters.
 */
using UnityEngine;
using UnityEngine.UI;

    public class AimSetter : MonoBehaviour
    {
        Text m_ScoreText;

		void Awake ()
        {
			m_ScoreText = transform.GetChildComponent<Text>("Text");
		}

        public void SetScore(int Score)
        {
            string score = Score.ToString();

            m_ScoreText.text = score;

            string padded = string.Empty;
            // For example 42 becomes 00042; strings of five or more characters get no padding.
            for (int i = 0; i < (5 - score.Length); i++)
            {
                padded += "0";
            }
            padded += score;
            m_ScoreText.text = padded;
        }
    }
