/*
 * A target that hovers, then rises, and pops either when hit or when its lifetime runs out. Start
 * schedules both timers. DestroySelf plays the pop sound, spawns the explosion and removes the
 * object.
 */
using UnityEngine;

public class Balloon : TargetBase {

	public int destroyTime;

	Transform thisT;
	public float speed;
	public int hoverTime;

	bool isLifting;
	public GameObject explosionPrefab;
    public GameObject explosion;

	void Start(){
		isLifting = false;
		thisT = transform;
		targetStatus = TargetStatus.Active;
		// If hoverTime is not below destroyTime, the balloon pops before it ever starts to rise.
		Invoke("DestroySelf",destroyTime);
		Invoke("Lift",hoverTime);
	}

    public override void BeHit(bool isBoosted)
    {
		base.BeHit (false);
		DestroySelf();
	}

	void Lift(){
		isLifting = true;
	}

	void Update(){
		if (isLifting) {
			transform.position += Vector3.up * speed;
		}
	}

    public override void Reactivate()
    {
        base.Reactivate();
    }

    void DestroySelf()
    {
        // The audio controller is fetched from GameManager on first use.
        if (m_audioCtrl == null)
        {
            m_audioCtrl = GameManager.Instance.m_audioCtrl;
        }
        m_audioCtrl.PlaySoundWithVol("balloon", 1);
        this.explosion = Instantiate(explosionPrefab, thisT.position, thisT.rotation) as GameObject;
        Destroy(this.gameObject);
    }

}
