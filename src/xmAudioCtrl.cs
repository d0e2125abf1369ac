/*
 * Maps sound names to clips through the serialized audioClips list and forwards play and stop
 * requests to the shared xmAudioManager.instance. Each request resolves its name with GetClip, a
 * case-sensitive linear search, and does nothing when no clip matches. The delayed overload waits
 * in a coroutine on this component before resolving and playing.
 */
using UnityEngine;
using System.Collections;

public class xmAudioCtrl : MonoBehaviour
{

    //* 程序会从audioClips中寻找同名的音效文件播放
    [SerializeField]
    public AudioObject[] audioClips; //这个数组中包含了所有的音效

    public void PlaySound(string clipName)
    {
        //* 从子类中查找音效名称
        AudioClip audioClip = GetClip(clipName);
        if (audioClip != null && xmAudioManager.instance != null)
        {
            xmAudioManager.instance.PlayClip(audioClip);            
        }
    }
    /// <summary>
    /// Volume multiplies the global GameManager.AudioVolume inside the manager rather than
    /// replacing it.
    /// </summary>
    public void PlaySoundWithVol(string clipName,float Volume)
    {
        //* 从子类中查找音效名称
        AudioClip audioClip = GetClip(clipName);
        if (audioClip != null && xmAudioManager.instance != null)
        {
            xmAudioManager.instance.PlayClipWithVol(audioClip,Volume);
        }
    }
    public void PlaySoundWithVol(string clipName,float Volume,bool loop)
    {
        //* 从子类中查找音效名称
        AudioClip audioClip = GetClip(clipName);
        if (audioClip != null && xmAudioManager.instance != null)
        {
            xmAudioManager.instance.PlayClipWithVol(audioClip,Volume,loop);
        }
    }
    public void PlaySound(string clipName, float waitTime)
    {
        StartCoroutine(playSound(clipName, waitTime));
    }


    /// <summary>
    /// The name is resolved only after the wait, and Unity stops the coroutine if this GameObject
    /// is disabled or destroyed first.
    /// </summary>
    IEnumerator playSound(string clipName,float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        AudioClip audioClip = GetClip(clipName);
        if (audioClip != null)
        {
            xmAudioManager.instance.PlayClip(audioClip);
        }
    }



    //* 播放音效，通过字符串来发声
    public void PlaySound(string clipName,bool loop)
    {
       //* 从子类中查找音效名称
        AudioClip audioClip = GetClip(clipName);
        if (audioClip!=null)
        {
            xmAudioManager.instance.PlayClip(audioClip,loop);
        }
    }

    //* 停止播放音效
     public void StopSound(string clipName)
    {
       //* 从子类中查找音效名称
        AudioClip audioClip = GetClip(clipName);
        if (audioClip != null)
        {
           xmAudioManager.instance.StopPlay(audioClip);
        }
    }

    /// <summary>
    /// Returns the clip of the first entry whose m_Name compares equal, so later duplicates are
    /// never reached; no match yields null, which callers treat as "skip playback".
    /// </summary>
    AudioClip GetClip(string clipName)
    {
        foreach (AudioObject clip in audioClips)
        {
            if (string.Compare(clipName, clip.m_Name) == 0)
            {
                return clip.m_Clip;
            }
        }
        return null;
    }
}
