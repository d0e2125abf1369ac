/*
 * A scoring target whose hit is settled only once, through the Scored flag. InitShootTarget places
 * it and sets its score, and MoveMeth may start a horizontal or vertical movement coroutine. A
 * football collision calls AddForceAtPoint, which scores, enables physics, pushes the target and
 * destroys it after 5 s; Bucket targets also add a ball. ExplodeThisTarget scores instead by
 * releasing its particle, damaging GameManager's CarEnemy by the score and destroying the target
 * at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShootTarget : MonoBehaviour {

	public enum TargetType
	{
		Bomb,
		Target,
		Bucket,
	}

	public TargetType m_TargetType = TargetType.Target;

	int thisScore = 0;

	int sizeType = 1;

	Text m_Text;
	int posNum;

	Rigidbody m_rig;

	public bool Scored = false;

	GameObject MyParticle;

	public xmAudioCtrl m_audioCtrl;

	void Awake()
	{
		m_rig = GetComponent<Rigidbody>();
		m_audioCtrl = GetComponent<xmAudioCtrl>();
		m_Text = GetComponentInChildren<Text>();
		// The true argument includes inactive children, so the particle is found even while it
		// starts hidden.
		MyParticle = GetComponentInChildren<ParticleSystem>(true).gameObject;
	}

	public void InitShootTarget(Vector3 Pos, int Score, int size, int PosNum)
	{
		transform.position = Pos;
		thisScore = Score;
		// Only Target-type objects show the score text and take the size; other types keep
		// sizeType 1.
		if (m_TargetType.Equals(TargetType.Target))
		{
			m_Text.text = Score.ToString();
			sizeType = size;
		}

		posNum = PosNum;
	}

	void OnCollisionEnter(Collision Other)
	{
		if (Other.collider.tag.Equals("Ground") && !Scored)
		{
			// Reaching the ground stops the movement loops; a shot target keeps GetShot's
			// delayed destroy.
			StopAllCoroutines();
		}
		if (Other.collider.tag.Equals("Football"))
		{
			AddForceAtPoint(Other.rigidbody.velocity, Other.transform.position);
		}
	}

	public void AddForceAtPoint(Vector3 force, Vector3 point)
	{
		if (!Scored)
		{
			Scored = true;

			this.OpenGravity();
			m_rig.AddForceAtPosition(force, point);
			GameManager.Instance.AddScore(thisScore);
			// Stopping the movement loops before GetShot starts lets the target fall freely under
			// physics.
			this.StopAllCoroutines();
			this.StartCoroutine(GetShot());
			m_audioCtrl.PlaySound("GetHit");
			if (m_TargetType.Equals(TargetType.Bucket))
			{
				GameManager.Instance.HitAndAddABall();
			}
		}
	}

	public void ExplodeThisTarget()
	{
		if (!Scored)
		{
			Scored = true;
			GameManager.Instance.AddScore(thisScore);

			// Reparenting the particle before Destroy keeps it alive after this object is gone.
			MyParticle.transform.parent = transform.parent;
			MyParticle._SetActiveRecursively(true);
			m_audioCtrl.PlaySound("GetHit");
			GameManager.Instance.CarEnemy.ReduceHealth(thisScore);
			Destroy(this.gameObject);
		}
	}

	public void OpenGravity()
	{
		GetComponent<Rigidbody>().isKinematic = false;
	}

	IEnumerator GetShot()
	{
		yield return new WaitForSeconds(5);
		Destroy(this.gameObject);
	}

	public void MoveMeth(int method)
	{
		switch(method)
		{
			case 0:
				StartCoroutine(MoveHor());
				break;
			case 1:
				StartCoroutine(MoveVer());
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
		}
	}

	IEnumerator MoveHor()
	{
		bool Left = true;
		// posNum picks one of four columns: 1..4 map to 0..3, so column 0 moves between x -44 and
		// -37, and column 1 between -19 and -12.
		int LineInt = (posNum - 1) % 4;

		float X = -16 + 25 * LineInt - 28;
		while(true)
		{
			// Crossing either edge snaps the target back onto that edge and flips its direction.
			if (transform.position.x < X)
			{
				Left = false;
				transform.position = new Vector3(X, transform.position.y, transform.position.z);
			}
			if (transform.position.x > X + 7)
			{
				Left = true;
				transform.position = new Vector3(X + 7, transform.position.y, transform.position.z);
			}

			if (Left)
			{
				transform.Translate(-Vector3.left * 8 * Time.deltaTime);
			}
			else
			{
				transform.Translate(-Vector3.right * 8 * Time.deltaTime);
			}
			
			yield return null;
		}

	}

	IEnumerator MoveVer()
	{
		// The start height is the centre of a ±7 band that is further limited to 8..27, and those
		// checks run later, so they win; a start of 10 gives 8..17.
		float YPos = transform.position.y;
		bool Up = true;
		while(true)
		{
			if (transform.position.y < YPos - 7)
			{
				Up = false;
				transform.position = new Vector3(transform.position.x, YPos - 7, transform.position.z);
			}
			if (transform.position.y> YPos + 7)
			{
				Up = true;
				transform.position = new Vector3(transform.position.x, YPos + 7, transform.position.z);
			}

			if (transform.position.y < 8)
			{
				Up = false;
				transform.position = new Vector3(transform.position.x, 8, transform.position.z);
			}

			if (transform.position.y > 27)
			{
				Up = true;
				transform.position = new Vector3(transform.position.x, 27, transform.position.z);
			}

			if (Up)
			{
				transform.Translate(Vector3.forward * 8 * Time.deltaTime);
			}
			else
			{
				transform.Translate(Vector3.back * 8 * Time.deltaTime);
			}
			
			yield return null;
		}
		
	}

}
