/*
 * Runs gaze selection: each frame it casts a ray forward from this transform against the UI layer
 * and feeds the result to the shared InteractablePanel. Looking at a known button sets the panel's
 * SeeType and charges its fill, looking at anything tagged "RayUI" resets the fill to an empty
 * visible circle, and looking at nothing hides it. Which buttons count depends on UIManager's
 * current menu: Pause, Continue and Back in the game and pause menus, only Back on the best score
 * menu. UIManager must exist by Start, where the panel is fetched.
 */
using UnityEngine;
using UnityEngine.UI;


using weldarex;

public class CamerUICheck : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance so other code can reach it, for example to set BreakRay.
    /// </summary>
    public static CamerUICheck instance;
    Ray ray;
    RaycastHit myHit;
    LayerMask layerMask;
    InteractablePanel PanelInact;

    Transform ThisT;

    /// <summary>
    /// When true, no ray is cast and the panel is cleared every frame.
    /// </summary>
    public bool BreakRay;
    private void Awake()
    {
        // Bitmask with only the "UI" layer's bit set, so the raycast ignores every other layer.
        layerMask = 1 << LayerMask.NameToLayer("UI");
        ThisT = transform;
        instance = this;
    }

    private void Start()
    {
        PanelInact = UIManager.Instance.interactableP;
    }

    void Update()
    {

        if (BreakRay) {
            // Clears any partial fill so a pending selection cannot complete while the ray is off.
            PanelInact.RemoveTime();
            return;
        }
        if (UIManager.Instance.m_MenuType == OldMenuType.Game ||
            UIManager.Instance.m_MenuType == OldMenuType.Pause)
        {
            ray = new Ray(ThisT.position, ThisT.forward);
            // Unlimited range along this transform's forward direction; only UI-layer colliders
            // can be hit.
            if (Physics.Raycast(ray, out myHit, float.PositiveInfinity, layerMask))
            {
                if (myHit.collider.name.Equals("BtnPause"))
                {
                    // SeeType is set before charging so the click that completes acts on the
                    // button now being looked at.
                    if (PanelInact.SeeType != SelectType.Pause)
                    {
                        PanelInact.SeeType = SelectType.Pause;
                    }
                    PanelInact.AddTime();
                }

                if (myHit.collider.name.Equals("BtnContinue"))
                {
                    if (PanelInact.SeeType != SelectType.Continue)
                    {
                        PanelInact.SeeType = SelectType.Continue;
                    }
                    PanelInact.AddTime();
                }

                if (myHit.collider.name.Equals("BtnBack"))
                {
                    if (PanelInact.SeeType != SelectType.Back)
                    {
                        PanelInact.SeeType = SelectType.Back;
                    }
                    PanelInact.AddTime();
                }

                // Checked apart from the name tests, so a hit tagged "RayUI" shows the circle and
                // restarts the fill from 0 that frame.
                if (myHit.collider.tag.Equals("RayUI"))
                {
                    if (PanelInact.SeeType != SelectType.None)
                    {
                        PanelInact.SeeType = SelectType.None;
                    }
                    PanelInact.ShowCircle();
                }

            }
            else
            {
                if (PanelInact.SeeType != SelectType.None)
                {
                    PanelInact.SeeType = SelectType.None;
                }
                // Missing every UI collider drops all progress, so looking away resets the fill to
                // 0.
                PanelInact.RemoveTime();
            }
        }

        // This menu only offers Back, so other button names are ignored here.
        if (UIManager.Instance.m_MenuType == OldMenuType.BestScore)
        {
            ray = new Ray(ThisT.position, ThisT.forward);
            if (Physics.Raycast(ray, out myHit, float.PositiveInfinity, layerMask))
            {
                if (myHit.collider.name.Equals("BtnBack"))
                {
                    if (PanelInact.SeeType != SelectType.Back)
                    {
                        PanelInact.SeeType = SelectType.Back;
                    }
                    PanelInact.AddTime();
                }

                if (myHit.collider.tag.Equals("RayUI"))
                {
                    if (PanelInact.SeeType != SelectType.None)
                    {
                        PanelInact.SeeType = SelectType.None;
                    }
                    PanelInact.ShowCircle();
                }

            }
            else
            {
                if (PanelInact.SeeType != SelectType.None)
                {
                    PanelInact.SeeType = SelectType.None;
                }
                PanelInact.RemoveTime();
            }

        }
    }

}
