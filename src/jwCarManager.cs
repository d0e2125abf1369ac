/*
 * Builds a car from named child parts and takes it apart as it loses health. Awake finds the four
 * CarPart children and hides box, frame and turret. InitCar then registers frame and main body
 * plus the box or turret by type, so it runs after Awake. GetBombPos gathers bomb points from the
 * registered parts, and ReduceHealth drops parts at thresholds and finally starts the explosion.
 * The explosion stops and launches the car, asks GameManager for the next car and destroys this
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class jwCarManager : MonoBehaviour {

	public enum PartType
	{
		Box,
		Frame,
		MainBody,
		Turret
	}

	public enum CarType
	{
		NakedCar,
		BoxCar,
		TurretCar,
	}

	public jwCarMoving m_CarMoving;

    public csCarRunning m_CarWheel;

    public Dictionary<PartType, CarPart> m_CarParts = new Dictionary<PartType, CarPart>();

    CarPart PartFrame;

    CarPart PartBox;

    CarPart PartTurret;

    CarPart MainBody;

	Rigidbody thisR;

	xmAudioCtrl m_audioCtrl;
	public CarType m_CarType = CarType.BoxCar;

	public float HP = 2000;

	void Awake()
	{
		thisR = GetComponent<Rigidbody>();
		m_audioCtrl = GetComponent<xmAudioCtrl>();

		m_CarMoving = GetComponent<jwCarMoving>();

		m_CarWheel = GetComponent<csCarRunning>();

		PartFrame = this.transform.GetChildComponent<CarPart>("CarPartFrame");

		PartBox = this.transform.GetChildComponent<CarPart>("CarPartBox");

		PartTurret = this.transform.GetChildComponent<CarPart>("CarPartTurret");

		MainBody = this.transform.GetChildComponent<CarPart>("CarPartMainBody");

		PartBox.gameObject._SetActiveRecursively(false);
		PartFrame.gameObject._SetActiveRecursively(false);
		PartTurret.gameObject._SetActiveRecursively(false);

		HP = 2000;
	}

	public void InitCar(int mType)
	{
		// Dictionary.Add throws on a duplicate key, so InitCar can register its parts only once
		// per car.
		m_CarParts.Add(PartType.Frame, PartFrame);
		m_CarParts.Add(PartType.MainBody, MainBody);

		PartFrame.gameObject._SetActiveRecursively(true);

		// mType is compared with CarType values: 0 naked, 1 box, 2 turret; any other value
		// registers only frame and main body.
		switch (mType)
		{
			case (int)CarType.NakedCar:

			break;

			case (int)CarType.BoxCar:
				PartBox.gameObject._SetActiveRecursively(true);
				m_CarParts.Add(PartType.Box, PartBox);
			break;

			case (int)CarType.TurretCar:
				PartTurret.gameObject._SetActiveRecursively(true);
				m_CarParts.Add(PartType.Turret, PartTurret);
			break;
		}
	}

	public List<Transform> GetBombPos()
	{
		List<Transform> BombPosArray = new List<Transform>();

		// Only parts still registered contribute, so the points of dropped parts leave the list.
		foreach (CarPart point in m_CarParts.Values)
		{
			foreach(Transform pos in point.BombPos)
			{
				BombPosArray.Add(pos);
			}
		}
		return BombPosArray;
	}

	public void ReduceHealth(int reduceNum)
	{
		if (HP > 0)
		{
			// Below 1000 the box or turret drops, below 500 the frame drops, and at 0 or below the
			// car explodes. For example, 2000 minus a 1200 hit leaves 800 and drops only the box.
			HP -= reduceNum;

			if (HP < 1000)
			{
				// The box is dropped before the turret. CarPartDrop removes the key before its
				// first yield, so a later hit under 1000 cannot drop the same part again.
				if (m_CarParts.ContainsKey(PartType.Box))
				{
					StartCoroutine(CarPartDrop(PartType.Box));
				}
				else if (m_CarParts.ContainsKey(PartType.Turret))
				{
					StartCoroutine(CarPartDrop(PartType.Turret));
				}
			}

			// A single hit taking 2000 straight to 400 drops both the box and the frame in the
			// same call.
			if (HP < 500 && m_CarParts.ContainsKey(PartType.Frame))
			{
				StartCoroutine(CarPartDrop(PartType.Frame));
			}

			if (HP <= 0)
			{
				// HP is now 0 or below, so the HP > 0 check ignores later hits and the explosion
				// starts only once.
				StartCoroutine(CarExplode());
				GameManager.Instance.StopBall();
			}
		}
	}

	public void ShakeCar()
	{
		StartCoroutine(CarShake());
	}

	IEnumerator CarShake()
	{
		yield return new WaitForSeconds(1f);
	}

	IEnumerator CarExplode()
	{
		// Five explosion sounds play half a second apart, about 2.5 s, before the car is stopped
		// and launched.
		for (int i = 0; i < 5;i++)
		{
			yield return new WaitForSeconds(0.5f);
			m_audioCtrl.PlaySound("Explode");
		}

		this.m_CarMoving.StopCar();
		thisR.isKinematic = false;
		this.thisR.useGravity = true;
		// An upward velocity change of 120 with gravity on, plus the spin from RotateCar(5),
		// throws the car before it is removed 2 s later.
		thisR.AddForce(Vector3.up * 120, ForceMode.VelocityChange);
		this.m_CarMoving.RotateCar(5);


		yield return new WaitForSeconds(2f);
		GameManager.Instance.NextCar();
		Destroy(this.gameObject);
	}

	IEnumerator CarPartDrop(PartType d_Part)
	{
		// Calls DropPart on the part's mover, then unregisters the part.
		this.m_CarParts[d_Part].m_jwPartMove.DropPart();
		this.m_CarParts.Remove(d_Part);
		yield return new WaitForSeconds(1f);
	}

	IEnumerator CarDead()
	{
		yield return new WaitForSeconds(1f);
	}
}
