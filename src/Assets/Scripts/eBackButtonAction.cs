/*
 * Names the back-button gestures: NONE alongside three kinds of press.
 */
namespace Assets.Scripts
{
    public enum eBackButtonAction
    {
        NONE,
        DOUBLE_TAP,
        SHORT_PRESS,
        LONG_PRESS
    }
}
