/*
 * Turns sustained gaze into a button press: callers charge a fill image each frame with AddTime,
 * and once it reaches 1 a coroutine blinks the fill, beeps twice, then pauses, resumes or leaves
 * the game according to SeeType. All timing uses unscaled time, so it keeps working while the game
 * is paused at a time scale of 0. BtnLock blocks further charging from the start of a click until
 * two seconds after its action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections;
using weldarex;

public class InteractablePanel : MonoBehaviour {

    Image Fill;
    Image BackCircle;

    /// <summary>
    /// Fill progress from 0 to 1, mirrored into the fill image's fillAmount.
    /// </summary>
    public float FillTime;
    bool BtnLock;

    xmAudioCtrl m_audioCtrl;

    /// <summary>
    /// The button being looked at; set by the caller and read when the click completes.
    /// </summary>
    public SelectType SeeType;

    private void Awake()
    {
        Fill = transform.GetChildComponent<Image>("Fill");
        // Both images start hidden and appear only through ShowCircle or the click blinks.
        BackCircle = transform.GetChildComponent<Image>("Cricle");
        Fill.enabled = false;
        BackCircle.enabled = false;

        m_audioCtrl = this.GetComponent<xmAudioCtrl>();
    }

    public void ShowCircle()
    {
        FillTime = 0;
        Fill.fillAmount = FillTime;
        if (!Fill.enabled)
        {
            Fill.enabled = true;
            BackCircle.enabled = true;
        }
    }

    public void AddTime()
    {
        if (BtnLock) return;
        if (FillTime < 1f)
        {
            // Charges at 0.8 per second, so a full fill takes 1 / 0.8 = 1.25 seconds.
            FillTime += Time.unscaledDeltaTime * 0.8f;
        }
        Fill.fillAmount = FillTime;

        if (FillTime >= 1)
        {
            // The coroutine sets BtnLock before its first yield, so the next AddTime returns early
            // and only one click starts.
            StartCoroutine(ClickBtn());
        }
    }

    public void RemoveTime()
    {
        FillTime = 0f;
        Fill.fillAmount = FillTime;
        Fill.enabled = false;
        BackCircle.enabled = false;
    }

	IEnumerator ClickBtn()
    {
        BtnLock = true;
        Fill.enabled = false;
        float NowTime = 0f;
        while (NowTime < 0.2f)
        {
            NowTime += Time.unscaledDeltaTime;
            yield return null;
        }

        
        m_audioCtrl.PlaySound("Beep");
        Fill.enabled = true;
        NowTime = 0f;
        while (NowTime < 0.1f)
        {
            NowTime += Time.unscaledDeltaTime;
            yield return null;
        }
        Fill.enabled = false;
        NowTime = 0f;
        while (NowTime < 0.1f)
        {
            NowTime += Time.unscaledDeltaTime;
            yield return null;
        }

        m_audioCtrl.PlaySound("Beep");
        Fill.enabled = true;
        NowTime = 0f;
        while (NowTime < 0.1f)
        {
            NowTime += Time.unscaledDeltaTime;
            yield return null;
        }

        FillTime = 0f;
        Fill.fillAmount = FillTime;
        if (SeeType == SelectType.Pause)
        {
            m_audioCtrl.PlaySound("Pause");
            GameManager.Instance.PauseGame();
        }
        else if (SeeType == SelectType.Continue)
        {
            m_audioCtrl.PlaySound("Pause");
            GameManager.Instance.ContinueGame();
        }
        if (SeeType == SelectType.Back)
        {
            // Restores normal time before loading scene 1, since a time scale of 0 set while
            // paused would otherwise stay in force.
            Time.timeScale = 1f;
            SceneManager.LoadScene(1);
        }
        NowTime = 0f;
        // Two-second cooldown before charging is allowed again.
        while (NowTime < 2f)
        {
            NowTime += Time.unscaledDeltaTime;
            yield return null;
        }

        BtnLock = false;
    }
}
