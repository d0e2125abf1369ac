/*
 * Displays a free-form level string on the child Text named "Text", cleared to empty in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

using weldarex;

public class LevelTextPanel : MonoBehaviour {

    Text myLevelText;

    void Awake()
    {
        myLevelText = transform.GetChildComponent<Text>("Text");
        myLevelText.text = string.Empty;
    }

    public void SetLevelText(string NewLevelText)
    {
        myLevelText.text = NewLevelText;
    }
}
