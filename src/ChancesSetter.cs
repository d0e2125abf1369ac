using UnityEngine;
using UnityEngine.UI;

using weldarex;

/// <summary>
/// Shows the number of chances left on the board's text.
/// </summary>
public class ChancesSetter : MonoBehaviour {

    Text m_ChancesText;

    void Awake()
    {
        m_ChancesText = transform.GetChildComponent<Text>("Text");
    }

    public void SetLife(int lifeNum)
    {
        m_ChancesText.text = lifeNum.ToString();
    }
}
