/*
 * A target that starts disabled, activates two seconds after start, and on a collision while
 * active reports the hit, disables itself, plays a wood sound and gets pushed.
 */
using UnityEngine;

public class Bottle : TargetBase {

	Vector3 dir = new Vector3 (0, 1, 1);

	// Use this for initialization
	void Start () {
		targetStatus = TargetStatus.Disabled;
		Invoke ("Reactivate", 2f);
	}

	void OnCollisionEnter(Collision Other)
	{
		if (targetStatus == TargetStatus.Active) {
			base.BeHit (false);
			targetStatus = TargetStatus.Disabled;
			// Integer Random.Range excludes its upper bound, so the clip suffix is 1 or 2.
			m_audioCtrl.PlaySoundWithVol ("HitWood_" + Random.Range (1, 3).ToString (), 1f);
			GetComponent<Rigidbody> ().AddForce (dir * 10f);
		}
	}

	public override void BeHit(bool isBoosted)
	{
		base.BeHit (false);
		targetStatus = TargetStatus.Disabled;
		m_audioCtrl.PlaySoundWithVol ("HitWood_" + Random.Range (1, 3).ToString (), 1f);
	}

	public  override void Reactivate()
	{
		base.Reactivate ();
	}
		
}
