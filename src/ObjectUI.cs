/*
 * Makes a world object act as a menu button when the ball hits it. A collision from a collider
 * tagged "Football" reverses the ball's velocity and then runs the action for this object's
 * UIType, with Used guarding against repeat hits.
 */
using UnityEngine;
using System.Collections;

using weldarex;

public class ObjectUI : MonoBehaviour {

    public UIType m_UIType;
    public bool Used;

    public enum UIType
    {
        Play,
        Pause,
        Continue,
        BestScore,
        CourtGame,
        RoadWar,
        Credits
    }

    public void OnCollisionEnter(Collision Other)
    {
        // Ignored while Used is set; the velocity is reversed for every type, including those with
        // no action.
        if (Other.collider.tag.Equals("Football") && !Used)
        {
            Other.rigidbody.velocity *= -1;
            switch (m_UIType)
            {
                case UIType.Play:
                    UIManager.Instance.StartGame();
                    // Left set, so this object never reacts again in this scene.
                    Used = true;
                    break;
                case UIType.Pause:

                    break;
                case UIType.Continue:

                    break;
                case UIType.BestScore:
                    UIManager.Instance.HitBestScore();
                    // Locks hits for two seconds, so repeated contacts in that window do nothing.
                    StartCoroutine(LockHit());
                    break;
                case UIType.CourtGame:
                    StartCoroutine(StartGame(2));
                    Used = true;
                    break;
                case UIType.RoadWar:
                    StartCoroutine(StartGame(3));
                    Used = true;
                    break;
                case UIType.Credits:

                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator LockHit()
    {
        Used = true;
        yield return new WaitForSeconds(2f);
        Used = false;
    }

    IEnumerator StartGame(int GameType)
    {
        UIManager.Instance.GotoBlack();
        yield return new WaitForSeconds(1f);
        // Loads by build index: 2 for CourtGame, 3 for RoadWar.
        Application.LoadLevel(GameType);
    }

}
