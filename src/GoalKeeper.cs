/*
 * A breakable goalkeeper target: a hit hides its board, shows six fragment pieces and bursts them
 * outward from the hit point, then plays the GKDown animation one second later. The fragments
 * start hidden in Start. A hit within 15 units of centerPosition bursts fragments 1 to 5, while a
 * farther hit detaches fragment 1 to this object's parent instead of bursting it.
 */
using UnityEngine;

public class GoalKeeper : TargetBase {

	public GameObject board;
	public Transform centerPosition;
	public GKFragment[] gkFragments;

	// Use this for initialization
	void Start () {
		targetStatus = TargetStatus.Active;

		// Indexes 0 to 5 are used directly, so gkFragments needs at least six entries.
		GameObjectExtension._SetActiveRecursively(gkFragments[0].gameObject, false);
		GameObjectExtension._SetActiveRecursively(gkFragments[1].gameObject, false);
		GameObjectExtension._SetActiveRecursively(gkFragments[2].gameObject, false);
		GameObjectExtension._SetActiveRecursively(gkFragments[3].gameObject, false);
		GameObjectExtension._SetActiveRecursively(gkFragments[4].gameObject, false);
		GameObjectExtension._SetActiveRecursively(gkFragments[5].gameObject, false);
	}

	public override void BeHit(bool isBoosted)
	{
		// The boost flag is dropped here, so the base handling always sees an unboosted hit.
		base.BeHit(false);

		m_audioCtrl.PlaySoundWithVol("HitMetal_"+UnityEngine.Random.Range(1,3).ToString(), 1f);
	}

	public float CheckHitPoint(Vector3 hitPoint)
	{
		return Vector3.Distance(hitPoint, centerPosition.position);
	}

	public override void Hit(Vector3 hitPoint)
	{
		base.Hit (hitPoint);
		targetStatus = TargetStatus.Disabled;
		m_audioCtrl.PlaySoundWithVol("HitMetal_"+UnityEngine.Random.Range(1,3).ToString(), 1f);
		GameObjectExtension._SetActiveRecursively(board, false);
		float hitDistance = CheckHitPoint(hitPoint);

		//active all fragments
		GameObjectExtension._SetActiveRecursively(gkFragments[0].gameObject, true);
		GameObjectExtension._SetActiveRecursively(gkFragments[1].gameObject, true);
		GameObjectExtension._SetActiveRecursively(gkFragments[2].gameObject, true);
		GameObjectExtension._SetActiveRecursively(gkFragments[3].gameObject, true);
		GameObjectExtension._SetActiveRecursively(gkFragments[4].gameObject, true);
		GameObjectExtension._SetActiveRecursively(gkFragments[5].gameObject, true);

		//Decide explode type 
		if(hitDistance < 15)
		{
			gkFragments[1].Explode(hitPoint);
			gkFragments[2].Explode(hitPoint);
			gkFragments[3].Explode(hitPoint);
			gkFragments[4].Explode(hitPoint);
		    	gkFragments[5].Explode(hitPoint);
		}
		else
		{
			gkFragments[1].transform.SetParent(transform.parent);
			gkFragments[2].Explode(hitPoint);
			gkFragments[3].Explode(hitPoint);
			gkFragments[4].Explode(hitPoint);
			gkFragments[5].Explode(hitPoint);

		}

		Invoke("BoardDown", 1f);
	}

	public override void Reactivate()
	{
		base.Reactivate();
	}	
	
	void BoardDown()
	{
		root.Play("GKDown"); 
	}
}
