/*
 * Keeps the score and aim displays pinned a fixed height above their anchor transforms every
 * frame, and animates the Y scale of two scaler transforms as a percentage rises or falls over
 * time, with Y scale = 180 + 170 * percent. The grow and shrink coroutines share one isScaleUp
 * flag, so starting a shrink ends any running grow on its next check, and the reverse. Keys P, Q
 * and O trigger the animations by hand.
 */
using UnityEngine;
using System.Collections;
using weldarex;

public class BoardPosTracker : MonoBehaviour {

    public float BoardUpperOffset = 20f;

    public Transform ScoreTrans, AimTrans;
    public float YPosUpper = 350f, YPosLower = 180f;

    public Transform RightScorePos, RightAimPos;

    public Transform AimScaler, ScoreScaler;

    /// <summary>
    /// Set in Awake to the latest instance, giving other code a static way to reach it.
    /// </summary>
    public static BoardPosTracker instance;

    float ScalingPercent;

    float AimScalerPercent, ScoreScalerPercent;
    /// <summary>
    /// Shared by both scalers: true while growing, false while shrinking; each loop exits once the
    /// flag no longer matches its direction.
    /// </summary>
    bool isScaleUp;

    public void Awake()
    {
        instance = this;
    }

    public void Update()
    {
        // Re-applied every frame, so the displays follow their anchors if those move.
        ScoreTrans.position = RightScorePos.position + Vector3.up*BoardUpperOffset;
        AimTrans.position = RightAimPos.position + Vector3.up * BoardUpperOffset;
     
        if (Input.GetKeyDown(KeyCode.P))
        {
            AimScaleToPoint(0.3f);
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            ScoreScaleToPoint(0.5f);
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            ScaleToOriPos(0);
        }

    }

    public void AimScaleToPoint(float percent)
    {
        StartCoroutine(AimScaleToPos(percent));
    }

    public void ScoreScaleToPoint(float percent)
    {
        StartCoroutine(ScoreScaleToPos(percent));
    }

    public void ScaleToOriPos(int Type)
    {
        StartCoroutine(ScaleToOriPlace(Type));
    }

    IEnumerator ScoreScaleToPos(float scalepercent)
    {
        // Caps the score target at 1, a Y scale of 350; the aim version has no cap.
        isScaleUp = true;
        if (scalepercent > 1f)
        {
            scalepercent = 1f;
        }
        while (this.ScoreScalerPercent < scalepercent && isScaleUp)
        {
            // Rises by deltaTime per frame, so 0 to 0.5 takes about half a second and can stop
            // slightly past the target, e.g. 0.51 gives 180 + 170 * 0.51 = 266.7.
            ScoreScalerPercent += Time.deltaTime;
            ScoreScaler.localScale = new Vector3(ScoreScaler.localScale.x,180+170*ScoreScalerPercent,ScoreScaler.localScale.z);
            yield return null;
        }
    }

    IEnumerator AimScaleToPos(float scalepercent)
    {
        isScaleUp = true;
        while (this.AimScalerPercent < scalepercent && isScaleUp)
        {
            AimScalerPercent += Time.deltaTime;
            AimScaler.localScale = new Vector3(AimScaler.localScale.x, 180 + 170 * AimScalerPercent, AimScaler.localScale.z);
            yield return null;
        }
    }

    IEnumerator ScaleToOriPlace(int Scaler)
    {
        isScaleUp = false;
        // Type 0 shrinks the score scaler; any other value shrinks the aim scaler.
        if (Scaler == 0)
        {
            while (this.ScoreScalerPercent > 0f && !isScaleUp)
            {
                // The last frame can step just below 0, leaving the scale slightly under 180.
                ScoreScalerPercent -= Time.deltaTime;
                ScoreScaler.localScale = new Vector3(ScoreScaler.localScale.x, 180 + 170 * ScoreScalerPercent, ScoreScaler.localScale.z);
                yield return null;
            }
        }
        else
        {
            while (this.AimScalerPercent > 0f && !isScaleUp)
            {
                AimScalerPercent -= Time.deltaTime;
                AimScaler.localScale = new Vector3(AimScaler.localScale.x, 180 + 170 * AimScalerPercent, AimScaler.localScale.z);
                yield return null;
            }
        }
    }

}
