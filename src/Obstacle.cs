/*
 * A fixed obstacle: hits play a quiet wood sound with the boost flag dropped, and Reactivate does
 * nothing.
 */
using UnityEngine;

public class Obstacle : TargetBase {

	// Use this for initialization
	void Start () {
		targetStatus = TargetStatus.Active;
	}

	public override void BeHit(bool isBoosted)
	{
		base.BeHit(false);

		m_audioCtrl.PlaySoundWithVol("HitWood_"+UnityEngine.Random.Range(1,4).ToString(), 0.4f);
	}

	public override void Reactivate()
	{
		//is fixed
	}
}
