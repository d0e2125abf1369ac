using UnityEngine;
using UnityEngine.UI;

using weldarex;

/// <summary>
/// SetLife has an empty body, so the numbers given to it never reach the text.
/// </summary>
public class ChancesSetter : MonoBehaviour {

    Text m_ScoreText;

    void Awake()
    {
        m_ScoreText = transform.GetChildComponent<Text>("Text");
    }

    public void SetLife(int lifeNum)
    {
    }
}
