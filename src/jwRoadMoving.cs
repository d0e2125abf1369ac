/*
 * Scrolls the road along -x at MoveSpeed × 70 units per second, easing MoveSpeed toward the value
 * given to StartMoving; RoadMover reads MoveSpeed to push bodies.
 */
using UnityEngine;

public class jwRoadMoving : MonoBehaviour {

    float Speed;
    public float MoveSpeed;

    public void StartMoving(float speed)
    {
        Speed = speed;
    }

	void Update () {

        if (MoveSpeed != Speed)
        {
            MoveSpeed = Mathf.Lerp(MoveSpeed, Speed, Time.deltaTime * 5);
        }

        this.transform.Translate(MoveSpeed * Vector3.left * 70 * Time.deltaTime);
	}

}
