/*
 * Shows the watermark text from login on a TextMesh, or deactivates its object when no watermark
 * is set.
 */
using UnityEngine;

public class csUtilsWatermark : MonoBehaviour
{

    public TextMesh m_Text;

    // Use this for initialization
    void Start()
    {
        if (string.IsNullOrEmpty(csUtilsSettings.m_Watermark))
        {
            gameObject.SetActive(false);
        }
        else
        {
            m_Text.text = csUtilsSettings.m_Watermark;
        }
    }
}
