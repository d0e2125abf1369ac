/*
 * Turns Oculus touchpad gestures and the timing of Escape (back button) presses into game actions.
 * Touchpad events are forwarded to static Action hooks that other code assigns. The hooks start as
 * DoNothing, so calling one that has not been assigned does nothing. Each frame,
 * HandleBackButtonState sorts Escape presses into a double tap, a short press or a long press
 * using counters and a start time. Update then calls Pause in game or Back in the UI, or opens the
 * platform global menu on a long press.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{ 
    public SelectManager m_selectManager;
    private enum eBackButtonAction
    {
        NONE,
        DOUBLE_TAP,
        SHORT_PRESS,
        LONG_PRESS
    };

    private int downCount;
    private int upCount;
    /// <summary>
    /// Set by a long press so that the still-held key is ignored until it is released, rather than
    /// starting a new sequence.
    /// </summary>
    private bool waitForUp;

    private float doubleTapDelay = 0.25f;
    private float shortPressDelay = 0.25f;
    private float longPressDelay = 0.75f;
    /// <summary>
    /// Start time of the current press sequence, or -1 when none is pending. The release branch
    /// also uses it as a flag.
    /// </summary>
    private float initialDownTime = -1f;

    public static System.Action SingleTap = DoNothing;
    public static System.Action LeftSwipe = DoNothing;
    public static System.Action RightSwipe = DoNothing;
    public static System.Action UpSwipe = DoNothing;
    public static System.Action DownSwipe = DoNothing;

    public static System.Action Pause = DoNothing;
    public static System.Action Back = DoNothing;

    void Start()
    {
        OVRTouchpad.Create();
        OVRTouchpad.TouchHandler += HandleTouchHandler;
    }

    void OnDestroy()
    {
        // TouchHandler is static: a destroyed controller must not keep handling taps.
        OVRTouchpad.TouchHandler -= HandleTouchHandler;
    }

    public static void DoNothing()
    {
    }

    /// <summary>
    /// Calls the hook that matches the gesture; touch types other than the five handled gestures
    /// are ignored.
    /// </summary>
    void HandleTouchHandler(object sender, System.EventArgs e)
    {
        OVRTouchpad.TouchArgs touchArgs = (OVRTouchpad.TouchArgs)e;
        switch (touchArgs.TouchType)
        {
            case (OVRTouchpad.TouchEvent.SingleTap):
                {
                    SingleTap();
                    break;
                }

            case (OVRTouchpad.TouchEvent.Left):
                {
                    LeftSwipe();
                    break;
                }

            case (OVRTouchpad.TouchEvent.Right):
                {
                    RightSwipe();
                    break;
                }

            case (OVRTouchpad.TouchEvent.Up):
                {
                    UpSwipe();
                    break;
                }

            case (OVRTouchpad.TouchEvent.Down):
                {
                    DownSwipe();
                    break;
                }

            default:
                break;
        }
    }

    private void Update()
    {
        eBackButtonAction action = HandleBackButtonState();
        if(action == eBackButtonAction.DOUBLE_TAP)
        {
        }
        else if (action == eBackButtonAction.SHORT_PRESS)
        {
            // In the Pause or End state, a short press does nothing.
            if(GameData_mc.g_gameState == GameData_mc.GameState.InGame)
            {
                Pause();
            }
            else if (GameData_mc.g_gameState == GameData_mc.GameState.InUI)
            {
                Back();
            }

        }
        else if (action == eBackButtonAction.LONG_PRESS)
        {
            OVRManager.PlatformUIGlobalMenu();
        }
    }

    /// <summary>
    /// Clears the sequence so the next press starts fresh. Only a long press sets waitForUp,
    /// because the key is still down when it fires.
    /// </summary>
    private eBackButtonAction ResetAndSendAction(eBackButtonAction action)
    {
        downCount = 0;
        upCount = 0;
        initialDownTime = -1f;

        waitForUp = false;
        if(action == eBackButtonAction.LONG_PRESS)
        {
            waitForUp = true;
        }

        return action;
    }

    /// <summary>
    /// Example with the 0.25 s and 0.75 s delays: two taps both released within 0.25 s of the first
    /// give downCount 2 and upCount 2, so the result is DOUBLE_TAP. Holding the key past 0.75 s
    /// gives LONG_PRESS while it is still held.
    /// </summary>
    private eBackButtonAction HandleBackButtonState()
    {
        if(waitForUp)
        {
            if( Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(KeyCode.Escape) )
            {
                return eBackButtonAction.NONE;
            }
            else
            {
                waitForUp = false;
            }
        }

        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            downCount ++;
            if (downCount == 1)
            {
                initialDownTime = Time.realtimeSinceStartup;
            }
        }
        else if(downCount > 0)
        {
            if( Input.GetKey(KeyCode.Escape) )
            {
                // While the key is held, this keeps downCount ahead of upCount so the coming
                // release is counted once.
                if (downCount <= upCount)
                {
                    downCount ++;
                }

                float elapsedTime = Time.realtimeSinceStartup - initialDownTime;

                if (elapsedTime> longPressDelay)
                {
                    return ResetAndSendAction(eBackButtonAction.LONG_PRESS);
                }
            }
            else //released key
            {
                // This branch runs on every frame after a release while downCount is positive. So
                // a single tap released at 0.1 s waits, and it becomes SHORT_PRESS on the first
                // frame past 0.25 s if no second press came.
                bool isInitialDown = initialDownTime >= 0f;
                if (isInitialDown)
                {
                    if (upCount < downCount)
                    {
                        upCount++;
                    }

                    float elapsedTime = Time.realtimeSinceStartup - initialDownTime;

                    if ( elapsedTime < doubleTapDelay )
                    {
                        if ( downCount == 2 && upCount == 2 )
                        {
                            return ResetAndSendAction(eBackButtonAction.DOUBLE_TAP);
                        }
                    }
                    else if ( elapsedTime > shortPressDelay )
                    {
                        if ( downCount == 1 && upCount == 1 )
                        {
                            return ResetAndSendAction(eBackButtonAction.SHORT_PRESS);
                        }
                    }
                    else if ( elapsedTime < longPressDelay )
                    {
                        return ResetAndSendAction(eBackButtonAction.NONE);
                    }
                }
            }
        }
        return eBackButtonAction.NONE;
    }
}
