/*
 * Shows a level number on the child Text named "Text"; Awake finds it, then Start shows 0 until
 * SetLevel is called.
 */
using UnityEngine;
using UnityEngine.UI;

using weldarex;

public class LevelSetter : MonoBehaviour {

    Text m_LevelText;

    void Awake()
    {
        m_LevelText = transform.GetChildComponent<Text>("Text");
    }

	// Use this for initialization
	void Start () {
        SetLevel(0);
	}

    public void SetLevel(int Level)
    {
        m_LevelText.text = Level.ToString();
    }
}
