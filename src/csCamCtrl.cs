/*
 * Once the first frame has rendered, turns on mouse look if UseMouseLook is set. If the static
 * UseSingleCam flag is set, it swaps the left and right cameras for the normal camera.
 */
using UnityEngine;
using System.Collections;

public class csCamCtrl : MonoBehaviour
{
    public static bool UseMouseLook = true;
    public Camera LeftCam;
    public Camera RightCam;
    public Camera NormalCam;

    public static bool UseSingleCam;
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        if (UseMouseLook)
        {
            GetComponent<MouseLook>().enabled = true;
        }
        if (UseSingleCam)
        {
            LeftCam.enabled = false;
            RightCam.enabled = false;
            NormalCam.enabled = true;
        }
    }
    void Update()
    {
        
    }
}
