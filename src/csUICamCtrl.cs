using UnityEngine;
using System.Collections;

public class csUICamCtrl : MonoBehaviour
{
    public static bool UseSingleCam = false;
    public Camera LeftCam;
    public Camera RightCam;
    public Camera NormalCam;

    /// <summary>
    /// Waits 0.3 s before applying the single-camera switch.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.3f);
        if (UseSingleCam)
        {
            LeftCam.enabled = false;
            RightCam.enabled = false;
            NormalCam.enabled = true;
        }
    }
}
