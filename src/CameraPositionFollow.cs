/*
 * Parents this object under m_targetT in Awake, then snaps its world position onto the target in
 * Start and whenever UpdatePos is called.
 */
using UnityEngine;
/// <summary>
/// 跟踪线上的某一个点
/// </summary>
public class CameraPositionFollow : MonoBehaviour
{
	public Transform m_targetT;
	Transform thisT;
	
	void Awake()
	{
		thisT = transform;
		thisT.SetParent(m_targetT);
	}
	
	void Start()
	{	
		UpdatePos();
	}
	//更新哦现象位置:和目标点重合
	public void UpdatePos()
	{
		thisT.position = m_targetT.position;
	}
}
