/*
 * Lists the control roles csUtileInteractive dispatches on, and holds the watermark text set at
 * login.
 */
using UnityEngine;

public enum InteractiveType
{
    UserNameInputField,
    PasswardInputField,
    LoginBtn,
    ExitBtn,

    KeyboardCharBtn,
    KeyboardDelBtn,
    KeyboardDoneBtn,
    KeyboardULBtn,
    KeyboardSpaceBtn,
}

public class csUtilsSettings
{
    public static string m_Watermark = string.Empty;
}
