using UnityEngine;
using UnityEngine.UI;

using weldarex;

/// <summary>
/// Shows the number of chances left on the board's text.
/// </summary>
public class ChancesSetter : MonoBehaviour {

    Text m_ScoreText;

    void Awake()
    {
        m_ScoreText = transform.GetChildComponent<Text>("Text");
    }

    public void SetLife(int lifeNum)
    {
        m_ScoreText.text = lifeNum.ToString();
    }
}
