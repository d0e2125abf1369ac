/*
 * Holds the on-screen keyboard's letter labels and switches them all between lower and upper case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csUtilsPanelInput : MonoBehaviour
{
    private csUtileInteractive[] m_Keyboard;
    public Text m_TempInputText;
    private List<Text> m_CharacterText = new List<Text>();

    private bool m_LowerChar = true;

    void Awake()
    {
        // Collected once in Awake, so only keys present then are switched.
        m_Keyboard = transform.GetComponentsInChildren<csUtileInteractive>();
        for (int i = 0; i < m_Keyboard.Length; i++)
        {
            if (m_Keyboard[i].m_Type == InteractiveType.KeyboardCharBtn)
            {
                m_CharacterText.Add(m_Keyboard[i].GetComponentInChildren<Text>());
            }
        }
    }

    public void ChangeChar()
    {
        // m_LowerChar starts true, so the first call upper-cases every label, e.g. "a" to "A", and
        // the next lowers them again.
        m_LowerChar = !m_LowerChar;
        for (int i = 0; i < m_CharacterText.Count; i++)
        {
            m_CharacterText[i].text = m_LowerChar ? m_CharacterText[i].text.ToLower() : m_CharacterText[i].text.ToUpper();
        }
    }
}
