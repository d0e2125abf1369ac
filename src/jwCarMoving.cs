/*
 * Drives a car along x at a speed eased toward the target Speed, with an optional spin that
 * decays. ToGameMode starts SpeedChaser, which plays the engine sound and then retargets Speed
 * every 1 or 2 seconds from the x gap between GameManager's enemy and player cars. StopCar sets a
 * backward speed and ends that loop.
 */
using UnityEngine;
using System.Collections;

public class jwCarMoving : MonoBehaviour {

	public enum CarType
	{
		Player,
		Enemy
	}

	public float Speed;
	public float ShouldSpeed;
	public float RotateSpeed;

	float nowSpeed;

	public CarType m_CType;

	xmAudioCtrl m_audioCtrl;

	public float RangDistance = 60;

	void Awake()
	{
		m_audioCtrl = GetComponent<xmAudioCtrl>();
	}

	// Update is called once per frame
	void Update () {
        if (nowSpeed != Speed)
        {
			// Lerp by 5 × deltaTime closes a share of the gap each frame; at 60 fps that is about
			// 8% of the remaining difference per frame.
			nowSpeed = Mathf.Lerp(nowSpeed, Speed, Time.deltaTime * 5);
		}

		if(RotateSpeed != 0)
		{
			// Spin drops by 1 per second and stops at zero. RotateCar(5) slows to a stop after
			// 5 s.
			RotateSpeed = Mathf.Max(RotateSpeed - Time.deltaTime, 0f);
			transform.Rotate(Vector3.left, RotateSpeed * 60 * Time.deltaTime);
		}

		// World x movement is nowSpeed × 70 units per second.
		this.transform.position = this.transform.position + new Vector3(1, 0, 0) * nowSpeed  * Time.deltaTime * 70f;
	}

	public void StartEngine()
	{
		m_audioCtrl.PlaySoundWithVol("CarStart", 1.0f);
	}

	public void RotateCar(float rotatespeed)
	{
		this.RotateSpeed = rotatespeed;
	}

	public void SetSpeed(float speed)
	{
		this.Speed = speed;
	}

	public void ToGameMode()
	{
		this.Speed = 0;
		StartCoroutine(SpeedChaser());
	}

	public void StopCar()
	{
		// The negated CarMoveSpeed reverses the motion, and StopAllCoroutines ends SpeedChaser so
		// that it cannot overwrite this speed.
		this.Speed = -GameManager.Instance.CarMoveSpeed;
		this.StopAllCoroutines();
	}

	IEnumerator SpeedChaser()
	{
		yield return new WaitForSeconds(0.5f);
		m_audioCtrl.PlaySoundWithVol("CarEngine", 1.0f, true);
		yield return new WaitForSeconds(2);
		while(true)
		{
			float Distance = GameManager.Instance.CarEnemy.transform.position.x - GameManager.Instance.CarPlayer.transform.position.x;
			// Within RangDistance, 60 by default, the speed jitters by ±0.3 around ShouldSpeed; an
			// enemy ahead by more slows by 0.5, and one behind speeds up by 0.5.
			if(Mathf.Abs(Distance) < RangDistance)
			{
				Speed = Random.Range(ShouldSpeed - 0.3f, ShouldSpeed + 0.3f);
			}
			else
			{
				if(Distance > RangDistance)//慢一点
				{
					Speed =  ShouldSpeed - 0.5f;
				}
				else//快一点
				{
					Speed = ShouldSpeed  + 0.5f;
				}
			}
			// The integer overload of Random.Range excludes its maximum, so the wait is 1 or 2
			// seconds.
			yield return new WaitForSeconds(Random.Range(1, 3));
		}
	}

}
