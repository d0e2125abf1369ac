/*
 * Keeps a fixed pool of ten AudioSource children built in Awake, plus one background source, and
 * exposes itself through the static instance. Play requests take the first pooled source that is
 * not playing, set its clip, volume and loop flag, and start it; if all ten are busy the request
 * is dropped without notice. Volume always derives from GameManager.AudioVolume, optionally
 * scaled. StopPlay halts the first playing source holding a given clip, and ChangeBg plays a
 * one-off clip before switching the background source to another track.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class xmAudioManager : MonoBehaviour {

    //* 音效管理器
    public static xmAudioManager instance;

    AudioSource backgroundM;    //背景
    private int maxAudioSources = 10;

    //* 音频遍历链表
    private List<AudioSource> audioSourceList = new List<AudioSource>();
    void Awake()
    {
        // Whichever manager wakes last owns instance; callers read it at call time.
        instance = this;
        Init();  
        // Runs after Init, so if neither this object nor an earlier child has an AudioSource, the
        // first pooled source is returned here.
        backgroundM= GetComponentInChildren<AudioSource>();
    }

    //* 初始化
    private void Init()
    {
        for (int i = 0; i < maxAudioSources; i++)
        {
            GameObject go = new GameObject("audioSource" + i);
            go.transform.parent = transform;
            go.transform.position = Vector3.zero;

            var s = go.AddComponent<AudioSource>();

            // Distance range for attenuation; every pooled source sits at the world origin.
            s.maxDistance = 1000;
            s.minDistance = 20;
            audioSourceList.Add(s); //* 装入链表
        }
    }

    //* 播放音效
    public void PlayClip(AudioClip clip)
    {
       // Scans from index 0, so lower sources are reused first; with all ten busy the loop ends
       // without playing anything.
       for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                audioSourceList[i].volume =GameManager.AudioVolume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    //* 播放音效
    public void PlayClipWithVol(AudioClip clip,float Volume)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                // Example: AudioVolume 0.8 with Volume 0.5 gives a source volume of 0.4.
                audioSourceList[i].volume= GameManager.AudioVolume * Volume;
                audioSourceList[i].loop = false;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    public void PlayClipWithVol(AudioClip clip,float Volume,bool loop)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)
            {
                audioSourceList[i].clip = clip;
                audioSourceList[i].volume = GameManager.AudioVolume * Volume;
                audioSourceList[i].loop = loop;
                audioSourceList[i].Play();
                break;
            }
        }
    }
    public void PlayClip(AudioClip clip, bool loop)
    {
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)                                      
            {
                //播放，
                audioSourceList[i].volume = GameManager.AudioVolume;
                audioSourceList[i].clip = clip;
                audioSourceList[i].loop = loop;
                audioSourceList[i].Play();          
                break;
            }
        }
    }

   public void StopPlay(AudioClip clip)
    {
        if (audioSourceList.Count <= 0)
            return;
        for (int i = 0; i < audioSourceList.Count; i++)
        {
            // Clips are matched by reference and the loop breaks after one stop, so a clip playing
            // on two sources needs two calls; clearing clip and loop leaves the source ready for
            // reuse.
            if( audioSourceList[i].isPlaying && audioSourceList[i].clip==clip)
            {
                audioSourceList[i].Stop();
                audioSourceList[i].clip = null;
                audioSourceList[i].loop = false;
                break;
            }
        }
    }


   public void ChangeBg()
    {

        StartCoroutine(GameFail());
      
     
    
    }
   IEnumerator GameFail()
   {
       backgroundM.clip = Resources.Load("dead") as AudioClip;
       backgroundM.Play();//plays dead music
        // Waits the full length of the loaded clip before loading the background track from
        // Resources and playing it on the same source.
        yield return new WaitForSeconds(backgroundM.clip.length);//delay
        backgroundM.clip = Resources.Load("NightForest") as AudioClip;
        backgroundM.Play();//play back ground music
   }
}
