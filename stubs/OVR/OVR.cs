// Stand-in for the headset SDK's touchpad (OVRTouchpad) and system menus (OVRManager): the host
// raises touchpad events; system-menu calls are logged.
using System;
using UnityEngine;

public static class OVRTouchpad
{
    public enum TouchEvent { SingleTap, DoubleTap, Left, Right, Up, Down }

    public class TouchArgs : EventArgs
    {
        public TouchEvent TouchType;
    }

    public static event EventHandler TouchHandler;

    public static void Create() { }

    /// <summary>Host: the player touches the pad.</summary>
    public static void Raise(TouchEvent touch)
    {
        TouchHandler?.Invoke(null, new TouchArgs { TouchType = touch });
    }

    /// <summary>Host: forget every handler (a fresh start).</summary>
    public static void Reset() { TouchHandler = null; }
}

public class OVRManager : MonoBehaviour
{
    public static void PlatformUIConfirmQuit() { Debug.Log("OVRManager: confirm-quit dialog asked for"); }
    public static void PlatformUIGlobalMenu() { Debug.Log("OVRManager: global menu asked for"); }
}
