/*
 * Runs the game-screen UI. It holds the panel references, switches between the start screen and
 * the in-game score screen, and animates fades and the pause, continue and back buttons. Awake
 * finds the panels by child name and shows only the start panel; StartGame and EndGame then toggle
 * between the two. Each fade or button flip runs as a coroutine started by a public method. The
 * button flips tick on unscaled time, so they keep moving whatever the time scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

    public OldMenuType m_MenuType;

    public static UIManager Instance;
    public ScorePanel scoreP;
    public StartPanel startP;
    public LevelTextPanel leveltextP;
    public InteractablePanel interactableP;
    public ChancePanel chanceP;
    public LevelPanel levelP;
    public AimPanel aimP;
    public Image BlackBack;
    public BestScoreWords m_BestScoreWords;


    public GameObject Btn_Play;
    public GameObject Btn_Pause;
    public GameObject Btn_GameName;
    public GameObject Btn_GoBack;
    public GameObject Btn_Level;
    Transform BtnPauseT;
    Transform BtnContinueT;
    Transform BtnBackT;
    public GameObject Btn_Continue;
    public GameObject Board_BestScore;

    public CanvasGroup TutorialObj;
    /// <summary>
    /// This is the flag both hint coroutines watch. Flipping it stops whichever coroutine is
    /// running at its next frame.
    /// </summary>
    bool HintShow;

    public void ShowGetBallTutorial(){
		HintShow = true;
        StartCoroutine(ShowTapHint());
	}

	public void HideGetBallTutorial(){
		HintShow = false;
        StartCoroutine(HideTapHint());
	}

    /// <summary>
    /// Fades alpha from 0 to 1 over 0.3 s. At timer 0.3 Lerp gives 0, and at 0.15 it gives 0.5. On
    /// the last frame the timer goes negative, and the clamped Lerp leaves alpha at exactly 1.
    /// </summary>
    IEnumerator ShowTapHint(){
        float timer = 0.3f;
        TutorialObj.gameObject.SetActive(true);
		while(timer > 0 && HintShow){
			timer -= Time.deltaTime;
            TutorialObj.alpha = Mathf.Lerp(1, 0, timer/0.3f);
			yield return null;
		}
    }

    /// <summary>
    /// Runs up to 0.5 s but divides by 0.3, so timer/0.3 starts above 1 and Lerp clamps alpha to 1
    /// until timer drops below 0.3. The object stays active if ShowGetBallTutorial interrupted
    /// the loop.
    /// </summary>
    IEnumerator HideTapHint(){
        float timer = 0.5f;
        while (timer > 0 && !HintShow)
        {
            timer -= Time.deltaTime;
            TutorialObj.alpha = Mathf.Lerp(0, 1, timer / 0.3f);
            yield return null;
        }
        if (!HintShow)
            TutorialObj.gameObject.SetActive(false);
    }

    void Awake () {
        Instance = this;
        TutorialObj.gameObject.SetActive(false);
        TutorialObj.alpha = 0;
        // The lookups go by child object name, so renaming a child in the hierarchy leaves its
        // field unset.
        scoreP = transform.GetChildComponent<ScorePanel>("ScorePanel");
        startP = transform.GetChildComponent<StartPanel>("StartPanel");
        leveltextP = transform.GetChildComponent<LevelTextPanel>("LevelText");
        interactableP = transform.GetChildComponent<InteractablePanel>("InteractablePanel");
        chanceP = transform.GetChildComponent<ChancePanel>("ChancePanel");
        levelP = transform.GetChildComponent<LevelPanel>("LevelPanel");
        aimP = transform.GetChildComponent<AimPanel>("AimPanel");
        BlackBack = transform.GetChildComponent<Image>("BlackBack");
        BtnPauseT = Btn_Pause.transform;
        BtnContinueT = Btn_Continue.transform;
        BtnBackT = Btn_GoBack.transform;
        // Both panels are turned off first, then only the start panel is turned back on.
        DeActiveAll();
        startP.gameObject._SetActiveRecursively(true);
    }

    void DeActiveAll () {
        scoreP.gameObject._SetActiveRecursively(false);
        startP.gameObject._SetActiveRecursively(false);
    }

    public void StartGame ()
    {
        scoreP.gameObject._SetActiveRecursively(true);
        m_MenuType = OldMenuType.Game;
        GameManager.Instance.StartBallGame();
        startP.gameObject._SetActiveRecursively(false);
        // Invoke runs on scaled time, so the pause and level buttons appear 3 scaled seconds after
        // the game starts.
        Invoke("ShowGameBtns",3f);
    }

    public void HitBestScore ()
    {
        m_BestScoreWords.NextText();
    }

    public void EndGame ()
    {
        // The score is cleared while the panel is still active, then the panel is hidden.
        scoreP.ClearScore();
        scoreP.gameObject._SetActiveRecursively(false);
        startP.gameObject._SetActiveRecursively(true);
    }


    public void GotoBlack (){
        StartCoroutine(gotoBlack());
    }

    public void GotoWhite () {
        StartCoroutine(gotoWhite());
    }

    /// <summary>
    /// Each frame eases alpha toward 1 by a fraction of deltaTime*5, about 0.083 at 60 fps, so the
    /// fade slows as it nears the end. The loop stops above 0.95 and then snaps to fully opaque.
    /// </summary>
    IEnumerator gotoBlack () {

        while (BlackBack.color.a < 0.95f)
        {
            Color newC = new Color(0, 0, 0, 1);
            BlackBack.color = Color.Lerp(BlackBack.color, newC, Time.deltaTime * 5);
            yield return null;
        }
        BlackBack.color = new Color(0, 0, 0, 1);
    }

    /// <summary>
    /// Uses the same easing toward transparent. It stops below 0.05 and snaps to zero alpha.
    /// </summary>
    IEnumerator gotoWhite()
    {

        while (BlackBack.color.a > 0.05f)
        {
            Color newC = new Color(0, 0, 0, 0);
            BlackBack.color = Color.Lerp(BlackBack.color, newC, Time.deltaTime * 5);
            yield return null;
        }
        BlackBack.color = new Color(0, 0, 0, 0);
    }



    /// <summary>
    /// Hides the start-screen buttons, including the back button, without animation.
    /// </summary>
    public void HideStartBtns()
    {
        Btn_Play._SetActiveRecursively(false);
        Btn_GameName._SetActiveRecursively(false);
        Board_BestScore._SetActiveRecursively(false);
        Btn_GoBack._SetActiveRecursively(false);
    }

    public void ShowBackBtn()
    {
        StartCoroutine(BackBtnRotateShow());
    }
    public void HideBackBtn()
    {
        StartCoroutine(BackBtnRotateHide());
    }

    public void ShowGameBtns()
    {
        Btn_Pause.SetActive(true);
        Btn_Level.SetActive(true);
    }


    public void PauseGame()
    {
        StartCoroutine(PauseRotate());
    }


    /// <summary>
    /// Sets the back button to z 450, then swings it toward z 335 over 0.2 s of unscaled time.
    /// Lerp's t is CTime/0.3, so it reaches only about 0.67 by the end, and it lerps from the
    /// current rotation each frame. The final assignment snaps the button to the exact angle.
    /// </summary>
    IEnumerator BackBtnRotateShow()
    {
        float CTime = 0;

		BtnBackT.transform.localRotation = Quaternion.Euler(0,270,450);
        Btn_GoBack._SetActiveRecursively(true);
        while(CTime<0.2f){
            BtnBackT.transform.localRotation = Quaternion.Lerp(BtnBackT.transform.localRotation, Quaternion.Euler(0,270,335), CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
		BtnBackT.transform.localRotation = Quaternion.Euler(0, 270, 335); 
    }

    /// <summary>
    /// Reverses the swing. The button is hidden only after the 0.2 s turn, and it is left at z 450
    /// so BackBtnRotateShow can start from there.
    /// </summary>
    IEnumerator BackBtnRotateHide()
    {
        float CTime = 0;
		BtnBackT.transform.localRotation = Quaternion.Euler(0, 270, 335);  
        while (CTime < 0.2f)
        {
            BtnBackT.transform.localRotation = Quaternion.Lerp(BtnBackT.transform.localRotation, Quaternion.Euler(0, 270, 450), CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
        Btn_GoBack._SetActiveRecursively(false);
		BtnBackT.transform.localRotation = Quaternion.Euler(0, 270, 450);
    }


    /// <summary>
    /// Flips in two stages. First the pause button turns away to z 450. Then the continue button is
    /// shown, the pause button is deactivated, and continue turns in to z 335. Both transforms end
    /// at z 335.
    /// </summary>
    IEnumerator PauseRotate()
    {
        float CTime = 0;
		BtnPauseT.transform.localRotation = Quaternion.Euler(0,270,335); 
		BtnContinueT.transform.localRotation = Quaternion.Euler(0, 270, 450); 
        while(CTime<0.2f){
			BtnPauseT.transform.localRotation = Quaternion.Lerp(BtnPauseT.transform.localRotation,Quaternion.Euler(0,270,450),CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
        CTime = 0;
        Btn_Continue._SetActiveRecursively(true);
        Btn_Pause.SetActive(false);
        while (CTime < 0.2f)
        {
			BtnContinueT.transform.localRotation = Quaternion.Lerp(BtnContinueT.transform.localRotation, Quaternion.Euler(0, 270, 335), CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
       	
		BtnPauseT.transform.localRotation = Quaternion.Euler(0,270,335); 
		BtnContinueT.transform.localRotation = Quaternion.Euler(0, 270, 335); 
    }

    public void ContinueGame()
    {
        StartCoroutine(ContinueRotate());
    }


    /// <summary>
    /// Mirrors PauseRotate. Continue turns away, then pause is reactivated and turns back in, and
    /// both finish at z 335.
    /// </summary>
    IEnumerator ContinueRotate()
    {
        float CTime = 0;
        BtnPauseT.transform.localRotation = Quaternion.Euler(0, 270, 450);
        BtnContinueT.transform.localRotation = Quaternion.Euler(0, 270, 335);
        while (CTime < 0.2f)
        {
            BtnContinueT.transform.localRotation = Quaternion.Lerp(BtnContinueT.transform.localRotation, Quaternion.Euler(0, 270, 450), CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
        CTime = 0;
        Btn_Pause.SetActive(true);
        Btn_Continue._SetActiveRecursively(false);
        while (CTime < 0.2f)
        {
            BtnPauseT.transform.localRotation = Quaternion.Lerp(BtnPauseT.transform.localRotation, Quaternion.Euler(0, 270, 335), CTime / 0.3f);
			CTime += Time.unscaledDeltaTime;
            yield return null;
        }
        
		BtnPauseT.transform.localRotation = Quaternion.Euler(0, 270, 335); 
		BtnContinueT.transform.localRotation = Quaternion.Euler(0, 270, 335); 
    }

}
