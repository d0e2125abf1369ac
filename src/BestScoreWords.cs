/*
 * Drives one UI Text that shows the stored best score and, on each call to NextText, swaps in the
 * next line of a scripted run of taunts. WordIndex is the only progress state: each call reads it,
 * shows the matching line, then advances it, so callers move one step per call. On reaching step
 * 19 it fades the screen through UIManager and loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using DynamicText;
using weldarex;


public class BestScoreWords : MonoBehaviour {

    /// <summary>
    /// Cached in Awake from the child named "BestScoreText"; OnEnable and NextText both write to
    /// it, so Awake must have run first.
    /// </summary>
    Text BestScoreWord;
    /// <summary>
    /// Public, so the Inspector can start the script part way through; steps 0 to 19 are scripted
    /// and any higher value shows the fallback line.
    /// </summary>
    public int WordIndex;
    void Awake()
    {
        BestScoreWord = transform.GetChildComponent<Text>("BestScoreText");
    }

    /// <summary>
    /// Runs on every enable, so re-enabling resets the text to the best score, read from the "Best"
    /// PlayerPrefs key with 0 if it was never saved.
    /// </summary>
    public void OnEnable()
    {
        BestScoreWord.text = "Best:" + PlayerPrefs.GetInt("Best", 0);
    }

    public void NextText()
    {
        switch (WordIndex)
        {
            case 0:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Hello World!";
                break;
            case 1:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Hit the RED One!";
                break;
            case 2:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Hit RED Please!";
                break;
            case 3:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "The RED One !!";
                break;
            case 4:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "You are mad at\n a Robot.";
                break;
            case 5:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "You are wasting\n your Time.";
                break;
            case 6:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "I mean you are\n BORING!";
                break;
            case 7:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Just stop\n hitting me!";
                break;
            case 8:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Please! It hurts!";
                break;
            case 9:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "I'm just a board!";
                break;
            case 10:
                // Steps 10 to 12 show the best score again at the larger 222 size before the
                // script resumes at 160.
                BestScoreWord.fontSize = 222;
                BestScoreWord.text = "Best:"+PlayerPrefs.GetInt("Best",0);
                break;
            case 11:
                BestScoreWord.fontSize = 222;
                BestScoreWord.text = "Best:" + PlayerPrefs.GetInt("Best",0);
                break;
            case 12:
                BestScoreWord.fontSize = 222;
                BestScoreWord.text = "Best:" + PlayerPrefs.GetInt("Best",0);
                break;
            case 13:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Fine,I yield. \nI yield.";
                break;
            case 14:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "OK. I'm angry now!";
                break;
            case 15:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Something bad\n would happen.";
                break;
            case 16:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "I'm not Joking.";
                break;
            case 17:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "Bad things are\n comming!";
                break;
            case 18:
                BestScoreWord.fontSize = 160;
                BestScoreWord.text = "If you hit me\n one more time";
                break;
            case 19:
                // Step 19 leaves the text unchanged and hands off to the coroutine that changes
                // scene.
                StartCoroutine(StartRoadWar());
                break;
            default:
                // No fontSize is set here, so the size from the previous step (160 after step 18)
                // carries over.
                BestScoreWord.text = "Leave me alone!";
                break;
        }
        // Advanced after every case, including 19 and the default, so a call at index 20 shows the
        // fallback and moves on to 21.
        WordIndex++;
    }

    IEnumerator StartRoadWar()
    {
        // The fade starts first, then one second of scaled time passes before scene 0 replaces
        // this one.
        UIManager.Instance.GotoBlack();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(0);
    }
}
