/*
 * An empty message, published by ShapeshiftController on each accepted button press.
 */
using Bubble.Messaging;

namespace Bubble.Shapeshifting {
    public class ShapeshiftMessage : Message { }
}
