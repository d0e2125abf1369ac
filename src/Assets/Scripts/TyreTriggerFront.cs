/*
 * Sets hasPassedFront on any Football-tagged collider entering this trigger, which TyreTriggerBack
 * requires before boosting.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class TyreTriggerFront :MonoBehaviour
    {
        void OnTriggerEnter(Collider ote)
        {
            if (ote.tag.Equals("Football"))
            {
                ote.GetComponent<FootBallMove>().hasPassedFront = true;
            }
        }
    }
}
