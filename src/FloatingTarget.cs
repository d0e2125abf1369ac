/*
 * A target that is active from start; when hit it plays a metal sound and sinks, then rises again
 * after gap seconds.
 */
using UnityEngine;

public class FloatingTarget : TargetBase {

	// Use this for initialization
	void Start () {
		targetStatus = TargetStatus.Active;
	}

	public override void BeHit(bool isBoosted)
	{
		base.BeHit (isBoosted);
		targetStatus = TargetStatus.Disabled;
		m_audioCtrl.PlaySoundWithVol ("HitMetal_" + Random.Range (1, 3).ToString (), 1f);
		root.Play ("FloatingTargetDown");	

		Invoke ("Reactivate", gap);
	}

	public override void Reactivate()
	{
		base.Reactivate ();
		root.Play ("FloatingTargetUp");
	}
}
