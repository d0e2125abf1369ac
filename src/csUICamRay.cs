/*
 * Drives gaze selection for a menu. Each frame it casts a ray along this transform's forward axis,
 * places a cursor image at the hit point, and fills a ring while the gaze stays on a button
 * collider, matched by name. AddTime advances the fill and runs the button's action once the fill
 * reaches 1. After that, m_ButtonLocked blocks further fills until the gaze reaches a non-button
 * collider or nothing. In game, the script also follows m_Target and tracks a rotation lock flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class csUICamRay : MonoBehaviour 
{
    public static csUICamRay m_Instance;
    Ray aray;
    RaycastHit ahit;
    float RangeTop = 1.87f;
    float RangeBottom = -1.82f;
    float RangeLeft = -1.23f;
    float RangeRight = 1.10f;
    public Image m_TargetImg;
    public Image m_TargetImgNode;
    /// <summary>
    /// Fill progress from 0 to 1, shared by all buttons. It resets whenever the hit collider
    /// changes.
    /// </summary>
    float FillTime = 0;
    /// <summary>
    /// Once set, AddTime ignores further gaze. It is cleared only when the gaze lands on a
    /// non-button collider or on nothing.
    /// </summary>
    private bool m_ButtonLocked = false;
    Collider m_FillCollider;
    public Transform thisT;

    public bool m_UseMouseLook = true;
    public bool m_UseOneCam = true;

    public Camera m_CamLeft;
    public Camera m_CamRight;
    public Camera m_NormalCam;

    public bool m_IsInGame;
    public Transform m_Target;
    public Camera spaceDockCam;

    float m_RangeSeedX = 0.21f;
    float m_RangeSeedY = 0.21f;
    float m_CancelRangeSeed = 0.15f;

    private bool m_IsLockedInput;
    void Awake()
    {
        m_Instance = this;
        thisT = transform;
        // Find with a leading slash only matches a root object named SpaceDock. If it is absent,
        // Find returns null and the GetComponent call throws.
        spaceDockCam = GameObject.Find("/SpaceDock/SpaceDockCamera").GetComponent<Camera>();
    }

    IEnumerator Start()
    {
        UpdateBoostButtonIcons();
        yield return new WaitForSeconds(2);
        // The camera choice waits two seconds. Without mouse look only the normal camera is
        // disabled, and the left and right cameras are left as they were.
        if (m_UseMouseLook)
        {
            if (m_UseOneCam)
            {
                m_CamLeft.enabled = false;
                m_CamRight.enabled = false;
                m_NormalCam.enabled = true;
                
            }
            GetComponent<MouseLook>().enabled = true;
        }
        else
        {
            m_NormalCam.enabled = false;
        }
    }

    
    float TimeCheck;
    bool m_IsLockedRotate;
    void Update()
    {

        // Ray normalizes its direction, and Raycast with no distance has no length limit, so the
        // 500 scale does not cap the range.
        aray = new Ray(thisT.position, transform.forward * 500);
        if (Physics.Raycast(aray, out ahit))
        {
            // This collider hides both cursor images and skips button handling, so the fill and
            // lock stay as they were.
            if (ahit.collider.name == "NoShowCusor")
            {
                m_TargetImg.enabled = false;
                m_TargetImgNode.enabled = false;
            }
            else
            {
                if (!m_IsInGame)
                {
                    // Outside the game, the cursor sits one unit back from the hit point toward
                    // the ray origin, so it draws in front of the surface.
                    m_TargetImg.transform.position = ahit.point - thisT.forward;
                }

                if (!m_TargetImg.enabled)
                {
                    m_TargetImg.enabled = true;
                    m_TargetImgNode.enabled = true;
                }

                // A button the gaze moves onto starts its fill from zero.
                if (ahit.collider != m_FillCollider)
                {
                    m_FillCollider = ahit.collider;
                    FillTime = 0;
                }

                // Each button branch passes AddTime the action to run when the fill completes.
                if (ahit.collider.name == "Button_Start")
                {
                    AddTime(BtnStart);
                }
                else if (ahit.collider.name == "Btn_Character1")
                {
                    // Hero buttons lock after firing, so a steady gaze does not refill them.
                    AddTime(() =>
                    {
                        SelectHero(0);
                        m_ButtonLocked = true;
                    });
                }
                else if (ahit.collider.name == "Btn_Character2")
                {
                    AddTime(() =>
                    {
                        SelectHero(1);
                        m_ButtonLocked = true;
                    });
                }
                else if (ahit.collider.name == "Btn_Character3")
                {
                    AddTime(()=>
                        {
                            SelectHero(2);
                        m_ButtonLocked = true;
                    });
                }
                else if (ahit.collider.name == "Btn_Character4")
                {
                    AddTime(() =>
                    {
                        SelectHero(3);
                        m_ButtonLocked = true;
                    });
                }
                else if (ahit.collider.name == "Btn_Character5")
                {
                    AddTime(() =>
                    {
                        SelectHero(4);
                        m_ButtonLocked = true;
                    });
                }
                else if (ahit.collider.name == "Btn_Prepareback")
                {
                    // Both back buttons open the Menu page through PrepareBack, which also locks.
                    AddTime(() =>
                    {
                        PrepareBack(); 
                    });
                    
                }
                else if (ahit.collider.name == "Btn_EndBack")
                {
                    AddTime(() =>
                    {
                        PrepareBack();
                    });
                    
                }
                else if (ahit.collider.name == "Button_StartGame")
                {
                    AddTime(() =>
                    {
                        BtnStartGame();
                    });

                }
                else if (ahit.collider.name == "Btn_Item1")
                {
                    AddTime(() =>
                    {
                        BtnSelectItem(0);
                        m_ButtonLocked = true;
                        FillTime = 0;
                    });
                }
                else if (ahit.collider.name == "Btn_Item2")
                {
                    AddTime(() =>
                    {
                        BtnSelectItem(1);
                        m_ButtonLocked = true;
                        FillTime = 0;
                    });
                }
                else if (ahit.collider.name == "Btn_Item3")
                {
                    AddTime(() =>
                    {
                        BtnSelectItem(2);
                        m_ButtonLocked = true;
                        FillTime = 0;
                    });
                }
                else if (ahit.collider.name == "Btn_Item4")
                {
                    AddTime(() =>
                    {
                        BtnSelectItem(3);
                        m_ButtonLocked = true;
                        FillTime = 0;
                    });
                }
                else if (ahit.collider.name == "Btn_Item5")
                {
                    AddTime(() =>
                    {
                        BtnSelectItem(4);
                        m_ButtonLocked = true;
                        FillTime = 0;
                    });
                }
                else if (FillTime > 0 || m_TargetImgNode.fillAmount > 0 || m_ButtonLocked)
                {
                    FillTime = 0;
                    m_TargetImgNode.fillAmount = 0;
                    m_ButtonLocked = false;
                }
            }
        }
        else
        {
            // When the ray hits nothing, the fill and the lock are reset, as on a background.
            if (FillTime > 0 || m_TargetImgNode.fillAmount > 0 || m_ButtonLocked)
            {
                FillTime = 0;
                m_TargetImgNode.fillAmount = 0;
                m_ButtonLocked = false;
            }
        }

        #region Space dock touching
        // The camera follows m_Target only while the target's x and y are both inside (-2, 2).
        // Each frame it moves 10% of the way toward a point 0.3 above the target, keeping its own
        // z.
        if (m_IsInGame)
        {
            if (m_Target.position.x < 2 && m_Target.position.x > -2 && m_Target.position.y > -2 && m_Target.position.y < 2)
            {
                thisT.position = Vector3.Lerp(thisT.position, new Vector3(m_Target.position.x, m_Target.position.y + 0.3f, thisT.position.z), 0.1f);
            }

            // The lock sets when local z is between 30 and 100 degrees and clears only below 30. A
            // tilt the other way reads near 360, so it neither sets nor clears the lock.
            if (!m_IsLockedRotate)
            {
                if (thisT.localEulerAngles.z > 30 && thisT.localEulerAngles.z < 100)
                {
                    m_IsLockedRotate = true;
                }
            }
            else
            {
                if (thisT.localEulerAngles.z < 30)
                {
                    m_IsLockedRotate = false;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Switches to the in-game camera and turns on the follow logic in Update.
    /// </summary>
    void BtnStartGame()
    {
        MainMenuUIManager.m_Instance.OpenInGameCam();
        m_IsInGame = true;
    }
    void BtnSelectItem(int index)
    {
        m_ButtonLocked = true;
    }

    /// <summary>
    /// Opens the Prepare page and clears the fill. m_ButtonLocked ends up false, so the next button
    /// can start filling at once.
    /// </summary>
    public void BtnStart()
    {
        MainMenuUIManager.m_Instance.OpenPage(MenuType.Prepare);
        m_ButtonLocked = true;
        FillTime = 0;
        m_TargetImgNode.fillAmount = 0;
        m_ButtonLocked = false;
    }

    public void SelectHero(int index)
    {
        m_ButtonLocked = true;
    }

    void PrepareBack()
    {
        MainMenuUIManager.m_Instance.OpenPage(MenuType.Menu);
        m_ButtonLocked = true;
    }

    /// <summary>
    /// Does nothing while locked. Otherwise the fill grows by 0.8 per unscaled second, so a button
    /// fires after 1.25 s of steady gaze. After act runs, FillTime returns to 0, but fillAmount
    /// keeps its full value until the next call or reset.
    /// </summary>
    public void AddTime(UnityEngine.Events.UnityAction act)
    {
        if (!m_ButtonLocked)
        {
            if (FillTime < 1)
            {
                // Unscaled time keeps the fill running whatever Time.timeScale is.
                FillTime += Time.unscaledDeltaTime * 0.8f;
            }
            m_TargetImgNode.fillAmount = FillTime;

            if (FillTime >= 1)
            {
                act();
                FillTime = 0;
            }
        }
    }

    void UpdateBoostButtonIcons()
    {
    }
}
