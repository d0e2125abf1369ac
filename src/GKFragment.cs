/*
 * Pushes this fragment away from a ball position with force growing with distance, then destroys
 * it after five seconds.
 */
using UnityEngine;

public class GKFragment : MonoBehaviour {

	public	Transform	fragment_1;

	public	void Explode (Vector3 ball) {
		Vector3 dir = fragment_1.position - ball;
		GetComponent<Rigidbody> ().AddForce (dir * Random.Range (14990, 15000));
				
		Invoke ("DestroySelf", 5f);
	}

	void DestroySelf() {
		Destroy(gameObject);
	}
}
