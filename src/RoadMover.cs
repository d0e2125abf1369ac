/*
 * Leapfrogs road pieces when the player passes, and carries colliding bodies along with this
 * piece.
 */
using UnityEngine;

public class RoadMover : MonoBehaviour {

	public Transform NextRoad;

	void OnTriggerEnter(Collider Other)
	{
		if (Other.tag.Equals("Player"))
		{
			MoveRoad();
		}
	}

	void MoveRoad()
	{
		// Places NextRoad 3674 units along x from this piece.
		NextRoad.position = transform.position + new Vector3(3674, 0, 0);
	}

	void OnCollisionEnter(Collision Other)
	{
		// Each non-Enemy body is adopted once; bodies already parented here are skipped, and the
		// rest get a push of 20 times the road speed along x.
		if (!Other.collider.tag.Equals("Enemy") && Other.transform.parent != this.transform)
		{
			float Speed = GameManager.Instance.RoadM.MoveSpeed;
			Other.rigidbody.AddForce(new Vector3(Speed * 20, 0, 0), ForceMode.VelocityChange);
			Other.transform.parent = this.transform;
		}
	}
}
