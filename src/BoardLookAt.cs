/*
 * Caches its own transform and the game camera's transform from GameManager when it starts.
 */
using UnityEngine;

using weldarex;

public class BoardLookAt : MonoBehaviour {

    Transform thisT, CamT;
    void Start()
    {
        CamT = GameManager.Instance.GameCam.transform;
        thisT = transform;
    }

    void Update()
    {
    }
}
