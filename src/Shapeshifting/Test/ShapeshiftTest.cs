/*
 * Test subclass that logs a line on each shapeshift message received.
 */
using UnityEngine;

namespace Bubble.Shapeshifting.Test {
    public class ShapeshiftTest : Shapeshifty {
        protected override void OnShapeshift() {
            print("Shapeshifting!");
        }
    }
}
