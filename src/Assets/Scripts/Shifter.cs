/*
 * Moves the point transform back and forth along its local Y axis. Start sends it from zero
 * towards +distance when direction is left, or -distance otherwise, over time seconds. After that,
 * each Reverse swaps the end points and flips direction, and each later leg takes 2 * time. Update
 * lerps between the current end points using timer / targetTime.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class Shifter:MonoBehaviour
    {
        public enum shifterDirection
        {
            none,
            left,
            right
        }

        public float distance;
        public float time;
        public shifterDirection direction;
        public Transform point;

        private float timer;
        private int stage;
        private float targetTime;
        private Vector3 originalPosition;
        private Vector3 targetPosition;

        private void Start()
        {
            stage = 1;
            timer = 0f;
            targetTime = time;
            originalPosition = Vector3.zero;
            if (direction == shifterDirection.left)
            {
                targetPosition = new Vector3(0,distance , 0);
            }
            else
            {
                targetPosition = new Vector3(0, -distance, 0);
            }
        }

        /// <summary>
        /// The old target becomes the new start. The new target is the opposite side, so every leg
        /// after the first spans 2 * distance.
        /// </summary>
        private void Reverse()
        {
            originalPosition = targetPosition;
            if (direction == shifterDirection.left)
            {
                direction = shifterDirection.right;
                targetPosition = new Vector3(0, -distance, 0);
                
            }
            else
            {
                direction = shifterDirection.left;
                targetPosition = new Vector3(0, distance, 0);
            }
        }

        private void Update()
        {
            timer += Time.deltaTime;
            if (timer > targetTime)
            {
                if (stage == 1)
                {
                    // Doubling the time keeps the speed of the first half-leg. For example, with
                    // distance 1 and time 2 the point goes 0 to 1 in 2 s, then 1 to -1 in 4 s,
                    // then back in 4 s. Stages 2 and 3 alternate and do the same work.
                    targetTime = 2 * time;
                    Reverse();
                    stage = 2;
                }
                else if (stage == 2)
                {
                    targetTime = 2 * time;
                    Reverse();
                    stage = 3;
                }
                else if (stage == 3)
                {
                    targetTime = 2 * time;
                    Reverse();
                    stage = 2;
                }

                timer = 0;
            }
            // The timer is reset to 0 rather than reduced by targetTime, so any overshoot past the
            // end of a leg is dropped.
            point.localPosition = Vector3.Lerp(originalPosition, targetPosition,timer/targetTime);
        }
    }
}
