/*
 * Drives the in-game pause menu for a camera-aimed UI. Each frame, HandleBackButtonState turns
 * Escape presses into none, a short press, a double tap or a long press. A short press toggles
 * Pause and Resume unless the game-end panel is active. While paused, a ray from this transform
 * selects the UIButton it hits, and mouse button 0 runs that button's Resume, Restart or MainMenu
 * action. Pause stops time with timeScale 0, and Resume, Restart and MainMenu set it back to 1.25.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class UICameraManager:MonoBehaviour
    {
        /// <summary>
        /// The first instance is set in Awake. UIButton writes selectedButton through it.
        /// </summary>
        public static UICameraManager m_Instance;
        public bool isPaused;
        public GameObject target;
        public GameObject pausePanel;
        public GameObject gameEndPanel;
        private Transform thisT;
        public UIButton selectedButton;
        private xmAudioCtrl m_audioCtrl;

        public Transform screen;

        void Awake()
        {
            if (m_Instance == null)
            {
                m_Instance = this;
            }

			thisT = transform;
            // Looks up the game-end panel by name among the parent's children in Awake, so Start
            // can hide it and Update can check whether it is active.
            gameEndPanel = thisT.parent.FindChildByName("GameEndPanel").gameObject;
        }
        void Start()
        {
            // Starts unpaused with nothing selected and with the target, game-end and pause panels
            // hidden.
            selectedButton = null;
            isPaused = false;
            target._SetActiveRecursively(false);
            gameEndPanel._SetActiveRecursively(false);
            pausePanel._SetActiveRecursively(false);
        }

        /// <summary>
        /// Sets isPaused so the aiming ray and clicks work on the end panel, but leaves timeScale
        /// unchanged.
        /// </summary>
        public void GameEnd()
        {
            gameEndPanel._SetActiveRecursively(true);
            isPaused = true;
            target._SetActiveRecursively(true);
        }
        private void Pause()
        {
            // The audio controller is fetched lazily on first use, here and in the other menu
            // actions.
            if (m_audioCtrl == null)
            {
                m_audioCtrl = GameManager.Instance.m_audioCtrl;
            }
            m_audioCtrl.PlaySoundWithVol("UIclick", 1f);
            isPaused = true;
            Time.timeScale = 0;
			target._SetActiveRecursively(true);
            pausePanel._SetActiveRecursively(true);
            // The screen moves to z 0.2 while paused, and Resume moves it back to -0.2.
            screen.localPosition = new Vector3(0, 0, 0.2f);
        }
        private void Resume()
        {
            if (m_audioCtrl == null)
            {
                m_audioCtrl = GameManager.Instance.m_audioCtrl;
            }
            m_audioCtrl.PlaySoundWithVol("UIclick", 1f);
            isPaused = false;

			Time.timeScale = 1.25f;
			target._SetActiveRecursively(false);
            pausePanel._SetActiveRecursively(false);
            screen.localPosition = new Vector3(0, 0,-0.2f);
        }

        private void Restart()
        {
            // Clears the extraScore and extraBall keys before reloading.
            PlayerPrefs.SetInt("extraScore", 0);
            PlayerPrefs.SetInt("extraBall_1", 0);
            PlayerPrefs.SetInt("extraBall_2", 0);
            if (m_audioCtrl == null)
            {
                m_audioCtrl = GameManager.Instance.m_audioCtrl;
            }
            m_audioCtrl.PlaySoundWithVol("UIclick", 1f);
            Cover.m_Instance.Restart();
            // Invoke runs on scaled time, so timeScale must be nonzero again after a pause or
            // FinalRestart would never run. At 1.25, the 0.2 s delay passes in 0.16 real seconds.
            Time.timeScale = 1.25f;
            Invoke("FinalRestart", 0.2f);
        }

        private void FinalRestart()
        {
            Application.LoadLevel("Loading");
        }

        private void MainMenu()
        {
            if (m_audioCtrl == null)
            {
                m_audioCtrl = GameManager.Instance.m_audioCtrl;
            }
            m_audioCtrl.PlaySoundWithVol("UIclick", 1f);
            Time.timeScale = 1.25f;
            // Starts the fade in GameManger_garnodex from zero instead of loading a scene here.
            GameManger_garnodex.m_Instance.fadeTimer = 0;
            GameManger_garnodex.m_Instance.isFading = true;
            pausePanel._SetActiveRecursively(false);
        }

        /// <summary>
        /// Clears every counter and the start time after any decision. After a long press it also
        /// sets waitForUp, so the key that is still held yields NONE until it is released.
        /// </summary>
        private eBackButtonAction ResetAndSendAction(eBackButtonAction action)
        {
            downCount = 0;
            upCount = 0;
            initialDownTime = -1f;
            waitForUp = false;

            if (action == eBackButtonAction.LONG_PRESS)
                waitForUp = true;

            return action;
        }

        private int downCount = 0;
        private int upCount = 0;
        private bool waitForUp = false;

        /// <summary>
        /// Delays are in seconds, measured from the first press on realtimeSinceStartup, so they
        /// keep counting while Pause has set timeScale to 0.
        /// </summary>
        private float doubleTapDelay = 0.25f;
        private float shortPressDelay = 0.25f;
        private float longPressDelay = 0.75f;
        private float initialDownTime = -1f;
        /// <summary>
        /// For a quick single tap, the press sets downCount to 1 and the release sets upCount to 1.
        /// The first frame more than 0.25 s after the press then returns SHORT_PRESS. A press,
        /// release, press and release all within 0.25 s reach 2 and 2 and return DOUBLE_TAP.
        /// Holding the key for more than 0.75 s returns LONG_PRESS.
        /// </summary>
        private eBackButtonAction HandleBackButtonState()
        {
            if (waitForUp)
            {
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Escape))
                {
                    return eBackButtonAction.NONE;
                }
                else
                {
                    waitForUp = false;
                }
            }


            // Find out when back button was initially pressed.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                downCount++;
                if (downCount == 1)
                {
                    initialDownTime = Time.realtimeSinceStartup;
                }
            }
            else if (downCount > 0)
            {
                // Detect for long press.
                if (Input.GetKey(KeyCode.Escape))
                {
                    // Counts a held key that was not yet counted as down, so downCount never
                    // trails upCount while the key is held.
                    if (downCount <= upCount)
                    {
                        downCount++;
                    }

                    float delta = Time.realtimeSinceStartup - initialDownTime;
                    if (delta > longPressDelay)
                    {
                        return ResetAndSendAction(eBackButtonAction.LONG_PRESS);
                    }
                }
                else
                {
                    // initialDownTime is -1 after a reset, so a release is only evaluated once a
                    // press has been timed.
                    bool bInit = initialDownTime >= 0.0f;
                    if (bInit)
                    {
                        if (upCount < downCount)
                        {
                            upCount++;
                        }

                        float delta = Time.realtimeSinceStartup - initialDownTime;
                        // Within 0.25 s after a single tap the counts are 1 and 1, so nothing is
                        // returned yet and later frames decide.
                        if (delta < doubleTapDelay)
                        {
                            if (downCount == 2 && upCount == 2)
                            {
                                return ResetAndSendAction(eBackButtonAction.DOUBLE_TAP);
                            }
                        }
                        else if (delta > shortPressDelay)
                        {
                            if (downCount == 1 && upCount == 1)
                            {
                                return ResetAndSendAction(eBackButtonAction.SHORT_PRESS);
                            }
                            // A second release too late for a double tap counts as nothing.
                            return ResetAndSendAction(eBackButtonAction.NONE);
                        }
                        else if (delta < longPressDelay)
                        {
                            return ResetAndSendAction(eBackButtonAction.NONE);
                        }
                    }
                }
            }
            return eBackButtonAction.NONE;
        }

        void Update()
        {
            eBackButtonAction backButtonAction = HandleBackButtonState();
            // Only a short press toggles pause; double taps and long presses are ignored here, and
            // so is every press while the game-end panel is shown.
            if (backButtonAction == eBackButtonAction.SHORT_PRESS && !gameEndPanel.activeSelf)
            {
                if (!isPaused)
                {
                    Pause();
                }
                else
                {
                    Resume();
                }
            }

            if (!isPaused)
                return;
            // The ray and the Raycast distance both reach 500 units along this transform's forward
            // direction.
            Ray ray = new Ray(thisT.position, thisT.forward * 500);
            RaycastHit result;

            if (Physics.Raycast(ray, out result, 500))
            {
                if (result.collider.CompareTag("UIButton"))
                {
                    // A new button is selected only when none is selected. The ray must hit a
                    // UIPanel collider to clear the selection before another button can be chosen.
                    if (selectedButton == null)
                    {
                        result.collider.GetComponent<UIButton>().Select();
                    }
                }
                if (result.collider.CompareTag("UIPanel"))
                {
                    if (selectedButton != null)
                    {
                      
                        selectedButton.Unselect();
                    }
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (selectedButton != null)
                {
                    // A button of type NONE matches no case and does nothing.
                    switch (selectedButton.buttonType)
                    {
                        case UIButton.UIButtonType.Resume:
                            Resume();
                            break;
                        case UIButton.UIButtonType.Restart :
                            Restart();
                            break;
                        case UIButton.UIButtonType.MainMenu:
                            MainMenu();
                            break;
                    }

                }
            }
        }
    }
}
