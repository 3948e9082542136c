/*
 * Publishes a ShapeshiftMessage on a press of the configured button, then ignores the button for
 * coolDown seconds.
 */
using UnityEngine;

namespace Bubble.Shapeshifting {
    public class ShapeshiftController : MonoBehaviour {
        private float coolingDown;

        public string shapeshiftButton = "Shapeshift";

        public float coolDown = 1;

        private void Update() {
            // The countdown can pass below zero, and the button is checked again on the next
            // frame. Example: with coolDown = 1 at 60 frames per second, about 60 frames skip the
            // check.
            if(coolingDown > 0) {
                coolingDown -= Time.deltaTime;
            }
            else {
                CheckPressed();
            }
        }

        private void CheckPressed() {
            if(Input.GetButtonDown(shapeshiftButton)) {
                Shapeshift();
            }
        }

        private void Shapeshift() {
            Messaging.MessageBus.Publish(new ShapeshiftMessage());
            coolingDown = coolDown;
        }
    }
}
