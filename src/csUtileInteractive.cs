/*
 * Sits on each login-panel control and on-screen key and turns pointer events into calls on
 * csUtilsPanelLogin or csUtilsPanelInput, chosen by m_Type. Hover shows m_SelectImg for the user
 * name field and exit button and sets Zoomed for other types. A left-button press runs the
 * control's action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class csUtileInteractive : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public InteractiveType m_Type;
    public csUtilsPanelLogin m_LoginManager;
    public csUtilsPanelInput m_InputManager;
    public float OnHoverZ = -10f;
    RectTransform m_RectT;
    public float restZ;

    bool Zoomed;

    Text m_Text;
    public Image m_SelectImg;

    void Awake()
    {
        m_RectT = transform as RectTransform;
        // Only character keys cache their child Text, so the label sent is the current one after
        // any case change by csUtilsPanelInput.ChangeChar.
        if (m_Type == InteractiveType.KeyboardCharBtn)
        { m_Text = transform.GetComponentInChildren<Text>(); }
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region IPointerEnterHandler, IPointerExitHandler
    public void OnPointerEnter(PointerEventData eventData)
    {
        // The password field has no hover highlight and falls to the Zoomed branch.
        if (m_Type == InteractiveType.UserNameInputField || m_Type == InteractiveType.ExitBtn)
        {
            m_SelectImg.enabled = true;
        }
        else
        {
            Zoomed = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (m_Type == InteractiveType.UserNameInputField || m_Type == InteractiveType.ExitBtn)
        {
            m_SelectImg.enabled = false;
        }
        else
        {
            Zoomed = false;
        }
    }
    #endregion

    #region IPointerDownHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses from other mouse buttons are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            switch (m_Type)
            {
                case InteractiveType.UserNameInputField:
                    m_LoginManager.SelectUserNameInputField();
                    break;
                case InteractiveType.PasswardInputField:
                    m_LoginManager.SelectPasswordInputField();
                    break;
                case InteractiveType.LoginBtn:
                    m_LoginManager.LoginAction();
                    break;
                case InteractiveType.ExitBtn:
                    // Quits the application directly rather than going through the login manager.
                    Application.Quit();
                    break;


                case InteractiveType.KeyboardCharBtn:
                    m_LoginManager.InputChar(m_Text.text);
                    break;
                case InteractiveType.KeyboardDelBtn:
                    m_LoginManager.DeleteChar();
                    break;
                case InteractiveType.KeyboardDoneBtn:
                    m_LoginManager.DoneAction();
                    break;
                case InteractiveType.KeyboardSpaceBtn:
                    // Sends a single blank character.
                    m_LoginManager.InputChar(" ");
                    break;
                case InteractiveType.KeyboardULBtn:
                    // The case toggle is the only key handled by the input panel rather than the
                    // login manager.
                    m_InputManager.ChangeChar();
                    break;

                default:
                    break;
            }
        }
    }
    #endregion
}
