/*
 * Base for components that react to shapeshifts. It subscribes to ShapeshiftMessage while enabled,
 * unsubscribes when disabled, and forwards each received message to the subclass's OnShapeshift.
 */
using UnityEngine;

namespace Bubble.Shapeshifting {
    public abstract class Shapeshifty : MonoBehaviour {
        private void OnEnable() {
            Messaging.MessageBus.Subscribe<ShapeshiftMessage>(OnShapeshiftMessage);
        }

        private void OnDisable() {
            Messaging.MessageBus.Unsubscribe<ShapeshiftMessage>(OnShapeshiftMessage);
        }

        private void OnShapeshiftMessage(ShapeshiftMessage message) {
            OnShapeshift();
        }

        protected abstract void OnShapeshift();
    }
}
