/*
 * Holds bomb positions and caches the sibling jwPartMoving component in Awake.
 */
using UnityEngine;
public class CarPart : MonoBehaviour
{
	public Transform[] BombPos;
	public jwPartMoving m_jwPartMove;
	
	void Awake()
	{
		
		m_jwPartMove = GetComponent<jwPartMoving>();
	}
}
