/*
 * Scores a fixed target around its spawn position. CheckHitPoint returns the distance from a hit
 * point to that center. Hit plays a wood sound, adds the score to the game total and shows a score
 * popup 20 units above the center.
 */
using Assets.Scripts;
using UnityEngine;

public class StaticTarget : MonoBehaviour {
    private xmAudioCtrl m_audioCtrl;
	public Vector3 centerPosition;
	public int score;
    private Vector3 popupOffset = new Vector3(0, 20, 0);

    void Awake()
	{
        centerPosition = transform.position;
    }
	public float CheckHitPoint (Vector3 hitPoint)
	{
	    return Vector3.Distance (hitPoint, centerPosition);
	}
    public void Hit(Vector3 hitPoint)
    {
        if (m_audioCtrl == null)
        {
            m_audioCtrl = GameManager.Instance.m_audioCtrl;
        }

        // The integer form of Random.Range excludes its upper bound, so this picks HitWood_1 or
        // HitWood_2.
        m_audioCtrl.PlaySoundWithVol("HitWood_" + Random.Range(1, 3), 1f);
        GameManger_garnodex.m_Instance.AddScore(score);
        AddScoreManager.m_Instance.AddScore(score, centerPosition + popupOffset);
    }
}
