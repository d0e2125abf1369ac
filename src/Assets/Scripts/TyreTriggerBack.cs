/*
 * Sets isBoosted on a Football-tagged ball entering this trigger, but only if its FootBallMove
 * already has hasPassedFront set.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class TyreTriggerBack:MonoBehaviour
    {
        private void OnTriggerEnter(Collider ote)
        {
            if (ote.tag.Equals("Football") && ote.GetComponent<FootBallMove>().hasPassedFront)
            {
                ote.GetComponent<FootBallMove>().isBoosted = true;
            }
        }
    }
}
