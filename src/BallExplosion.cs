/*
 * Applies a blast's effect to each collider that enters its trigger, with the effect chosen by the
 * collider's tag.
 */
using UnityEngine;

public class BallExplosion : MonoBehaviour 
{
	TargetBase targetBase;

	void OnTriggerEnter(Collider ote){
		if(ote.tag.Equals("Target") || ote.tag.Equals("balloon")){
			targetBase = ote.GetComponent<TargetBase>();
			// Targets that are not in the Active state are skipped.
			if(targetBase.targetStatus == TargetBase.TargetStatus.Active){
				targetBase.BeHit(false);
			}
		}
        if (ote.tag.Equals("bottle"))
        {
            // attDir points from the bottle to the blast, so its negation pushes the bottle away.
            // The push grows with distance because the vector is not normalized.
            Vector3 attDir = transform.position - ote.transform.position;
            ote.GetComponent<Rigidbody>().AddForce(-attDir * 5000);
            targetBase = ote.GetComponent<TargetBase>();
            if(targetBase.targetStatus == TargetBase.TargetStatus.Active)
            {
                targetBase.BeHit(false);
            }
        }

        if (ote.tag.Equals("paperBox"))
        {
            Vector3 hitDir = transform.position - ote.transform.position;
            ote.GetComponent<Rigidbody>().AddForce(-hitDir * Random.Range(999, 1000));
        }

        if (ote.tag.Equals("GKBoard"))
        {
            targetBase = ote.GetComponent<TargetBase>();
            if (targetBase.targetStatus == TargetBase.TargetStatus.Active)
            {
                // GKBoard targets get Hit with the blast position instead of BeHit.
                targetBase.Hit(transform.position);
            }
        }
	}
}
