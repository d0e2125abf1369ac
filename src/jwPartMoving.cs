/*
 * Moves a dropped car part. DropPart detaches it, sets a backward speed and a spin, and destroys
 * it after 5 s. Update eases the speed and moves the part along x and upward at half that rate.
 */
using UnityEngine;
using System.Collections;

public class jwPartMoving : MonoBehaviour {

	public float Speed;
	public float ShouldSpeed;
	public float RotateSpeed;

	float nowSpeed;

	xmAudioCtrl m_audioCtrl;

	Rigidbody thisR;

	public float RangDistance = 60;

	void Awake()
	{
		thisR = GetComponent<Rigidbody>();
		m_audioCtrl = GetComponent<xmAudioCtrl>();
	}

	// Update is called once per frame
	void Update () {
        if (nowSpeed != Speed)
        {
			nowSpeed = Mathf.Lerp(nowSpeed, Speed, Time.deltaTime * 5);
		}

		if(RotateSpeed != 0)
		{
			// The spin falls by 1 per second from 10, so it is still about half strength when the
			// part is destroyed at 5 s.
			RotateSpeed -= Time.deltaTime;
			transform.Rotate(Vector3.forward, RotateSpeed * 60 * Time.deltaTime);
		}

		this.transform.position = this.transform.position + new Vector3(1, 0.5f, 0) * nowSpeed  * Time.deltaTime * 70f;
	}

	public void DropPart()
	{
		// Unparenting first keeps the part from moving with the car it fell off.
		this.transform.parent = null;
		this.SetSpeed(-GameManager.Instance.CarMoveSpeed);
		this.RotatePart(10);
		this.StartCoroutine(DestroyPart());
	}

	void RotatePart(float rotatespeed)
	{
		this.RotateSpeed = rotatespeed;
	}

	void SetSpeed(float speed)
	{
		this.Speed = speed;
	}

	IEnumerator DestroyPart()
	{
		yield return new WaitForSeconds(5f);
		Destroy(this.gameObject);
	}
}
