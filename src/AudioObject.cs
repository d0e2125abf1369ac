/*
 * Serializable pairing of a name with an audio clip.
 */
using UnityEngine;

[System.Serializable]
public class AudioObject
{
    public string m_Name;
    public AudioClip m_Clip;
}
