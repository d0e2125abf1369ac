/*
 * Keeps a shadow under the ball on a fixed ground height, and shrinks it as the ball rises.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class SoccerShadow:MonoBehaviour
    {
        private Transform thisT;
        public Transform ball;
        private float scale;

        private void Awake()
        {
            thisT = transform;
            // Detaching from the parent stops the parent's movement and rotation from carrying the
            // shadow.
            thisT.SetParent(null);
        }

        private void Update()
        {
            thisT.position = new Vector3(ball.position.x, -2.26f, ball.position.z);
            // For example, a ball height of 50 gives scale 0.5. Heights of 90 or more are clamped
            // to 0.1.
            scale = 1-ball.position.y / 100;
            if (scale < 0.1f)
            {
                scale = 0.1f;
            }
            thisT.localScale = new Vector3(scale,scale,scale);
        }
    }
}
