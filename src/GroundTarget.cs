/*
 * A ground target that drops when hit and rises again gap seconds later through the invoked
 * Reactivate, which plays the up animation.
 */
using UnityEngine;

public class GroundTarget : TargetBase {

	// Use this for initialization
	void Start () {
		targetStatus = TargetStatus.Active;
	}

	public override void BeHit(bool isBoosted)
	{
		base.BeHit(isBoosted);

		targetStatus = TargetStatus.Disabled;

		//After the hit
		m_audioCtrl.PlaySoundWithVol("HitMetal_"+UnityEngine.Random.Range(1,3).ToString(), 1f);
		root.Play("GroundTargetDown");   

		Invoke("Reactivate", gap);
	}

	public override void Reactivate()
	{
		base.Reactivate();
		root.Play("GroundTargetUp"); 
	}
		
}
