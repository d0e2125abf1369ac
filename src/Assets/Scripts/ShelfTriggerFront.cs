/*
 * Sets the linked shelf's hasPassedFront when a Football-tagged collider enters this trigger.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class ShelfTriggerFront : MonoBehaviour
    {
        public Shelf shelf;

        private void OnTriggerEnter(Collider ote)
        {
            if (ote.tag.Equals("Football") && !shelf.hasPassedFront)
            {
                shelf.hasPassedFront = true;
            }
            // This runs for every entering collider, not only footballs, and each entry queues its
            // own reset.
            Invoke("ResetShelf", 3f);
        }

        private void ResetShelf()
        {
            shelf.hasPassedFront = false;
        }
    }
}
