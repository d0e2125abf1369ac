/*
 * A Football-tagged body hitting this collider has ReduceForce called on its FootBallMove.
 */
using UnityEngine;

public class NetCollider : MonoBehaviour {

	void OnCollisionEnter(Collision Other)
	{
		if (Other.collider.tag.Equals("Football"))
		{
			Other.collider.GetComponent<FootBallMove>().ReduceForce();
		}
	}
}
