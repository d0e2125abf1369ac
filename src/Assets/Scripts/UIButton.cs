/*
 * Shows a pause-menu button in two looks. Its own Image is visible when unselected, and the child
 * Image named active is visible when selected. Select and Unselect swap the two alphas, change the
 * scale and set or clear UICameraManager's selectedButton. UICameraManager reads buttonType when
 * the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class UIButton:MonoBehaviour
    {
        public enum UIButtonType
        {
            NONE,
            Resume,
            Restart,
            MainMenu
        }

        public UIButtonType buttonType;
        private Transform thisT;
        private Image deactive;
        private Image active;

        private void Awake()
        {
            thisT = transform;
            deactive = GetComponent<Image>();
            // Requires a child named active that has an Image. It starts hidden so the button
            // first shows as unselected.
            active = thisT.FindChild("active").GetComponent<Image>();
            active.canvasRenderer.SetAlpha(0);
        }

        public void Select()
        {
            UICameraManager.m_Instance.selectedButton = this;
            thisT.localScale = new Vector3(1.1f,1.1f,1.1f);
            active.canvasRenderer.SetAlpha(1);
            deactive.canvasRenderer.SetAlpha(0);
        }

        public void Unselect()
        {
            // Clears the manager's selection whatever button it holds.
            UICameraManager.m_Instance.selectedButton = null;
            thisT.localScale = new Vector3(1f,1f, 1f);
            active.canvasRenderer.SetAlpha(0);
            deactive.canvasRenderer.SetAlpha(1);
        }
    }


    
}
