/*
 * Scrolls a material's texture horizontally to make a moving road. The offset shifts by speed
 * every frame, not every second. Speed starts at zero, and StartRoad eases it toward a target.
 */
using UnityEngine;
using System.Collections;

public class csRoadMoving : MonoBehaviour 
{
    public Material m_Mat;
    public float speed = 5;
	// Use this for initialization
	void Start () 
    {
        speed = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_Mat.mainTextureOffset = new Vector2(m_Mat.mainTextureOffset.x - speed, m_Mat.mainTextureOffset.y);
	}

    public void StartRoad(float givenSpeed)
    {
        StopAllCoroutines();
        StartCoroutine(StartRoadI(givenSpeed));
    }

    IEnumerator StartRoadI(float givenSpeed)
    {
        speed = 0;
        while (speed != givenSpeed)
        {
            // Each frame closes about 0.0005 of the gap at 60 fps, so the ramp takes tens of
            // seconds.
            speed = Mathf.Lerp(speed, givenSpeed, Time.deltaTime * 0.03f);
            yield return null;
        }
    }
}
