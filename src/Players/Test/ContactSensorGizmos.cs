/*
 * Editor aid: a wire sphere drawn around this object's sphere collider while it is selected, green
 * after a trigger enters and red after one exits.
 */
using UnityEngine;

namespace Bubble.Players.Test {
    public class ContactSensorGizmos : MonoBehaviour {
        /// <summary>
        /// Default Color is fully transparent, so the sphere stays invisible until the first
        /// trigger event.
        /// </summary>
        private Color color;

        private void OnTriggerEnter(Collider other) {
            color = Color.green;
        }

        private void OnTriggerExit(Collider other) {
            color = Color.red;
        }

        private void OnDrawGizmosSelected() {
            var sphere = GetComponent<SphereCollider>();

            if(!sphere) {
                return;
            }

            Gizmos.color = color;
            // The 1.1 scale draws the sphere just outside the collider's own outline.
            Gizmos.DrawWireSphere(transform.position + sphere.center, sphere.radius * 1.1f);
        }
    }
}
