/*
 * Base for hittable targets. BeHit adds score, plus extraPoint when boosted, to the game total,
 * and shows the base score 10 units above the target and the extra 20 units above. Hit adds the
 * plain score only. Reactivate marks the target Active.
 */
using Assets.Scripts;
using UnityEngine;

public class TargetBase : MonoBehaviour
{
    public enum TargetStatus
    {
        none,
        Active,
        Disabled
    }
    public Animator root;
    public TargetStatus targetStatus;
    public int score;
    public float gap;
    public xmAudioCtrl m_audioCtrl;
    private Vector3 popupOffset = new Vector3(0, 10, 0);
    /// <summary>
    /// For example, with score 10, extraPoint 5 and a boost, the total rises by 15 and popups show
    /// 10 and 5 at two heights.
    /// </summary>
    public virtual void BeHit(bool isBoosted)
    {
        if (isBoosted)
        {
            GameManger_garnodex.m_Instance.AddScore(score + GameManger_garnodex.m_Instance.extraPoint);
            AddScoreManager.m_Instance.AddScore(GameManger_garnodex.m_Instance.extraPoint, transform.position+popupOffset+popupOffset);
        }
        else
        {
            GameManger_garnodex.m_Instance.AddScore(score);
        }
        AddScoreManager.m_Instance.AddScore(score, transform.position + popupOffset);
        if (m_audioCtrl == null)
        {
            m_audioCtrl = GameManager.Instance.m_audioCtrl;
        }
    }

    public virtual void Hit(Vector3 hitPoint)
    {
        GameManger_garnodex.m_Instance.AddScore(score);
        if (m_audioCtrl == null)
        {
            m_audioCtrl = GameManager.Instance.m_audioCtrl;
        }
    }
    public virtual void Reactivate()
    {
        targetStatus = TargetStatus.Active;
    }
}
