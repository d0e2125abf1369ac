/*
 * A Football-tagged collider entering this trigger is passed to GameManager.EndAndShoot.
 */
using UnityEngine;

public class HeadCollider : MonoBehaviour {

	void OnTriggerEnter(Collider Other)
	{
		if (Other.tag.Equals("Football"))
		{
			GameManager.Instance.EndAndShoot(Other.gameObject);
		}
	}
}
