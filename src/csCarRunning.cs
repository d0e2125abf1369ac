/*
 * Spins four wheel transforms around their local x axis at m_Speed degrees per second, and ramps
 * that speed on request. Start zeroes the speed, so the wheels stay still until StartCar is
 * called. StartCar cancels any earlier ramp and restarts from zero.
 */
using UnityEngine;
using System.Collections;

public class csCarRunning : MonoBehaviour
{
    public Transform LFT, LRT;
    public Transform RFT, RRT;
    public float m_Speed = -15;

	// Use this for initialization
	void Start ()
    {
        m_Speed = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
        LFT.transform.Rotate(Vector3.left, m_Speed * Time.deltaTime, Space.Self);
        LRT.transform.Rotate(Vector3.left, m_Speed * Time.deltaTime, Space.Self);
        RFT.transform.Rotate(Vector3.left, m_Speed * Time.deltaTime, Space.Self);
        RRT.transform.Rotate(Vector3.left, m_Speed * Time.deltaTime, Space.Self);
    }

    public void StartCar(float givenSpeed)
    {
        StopAllCoroutines();
        StartCoroutine(StartCarI(givenSpeed));
    }

    IEnumerator StartCarI(float givenSpeed)
    {
        m_Speed = 0;
        while(m_Speed != givenSpeed)
        {
            // Each frame closes a fraction deltaTime*20 of the gap to the target, about a third at
            // 60 fps.
            m_Speed = Mathf.Lerp(m_Speed, givenSpeed , Time.deltaTime * 20);
            yield return null;
        }
    }

}
