/*
 * Delegate signature for handlers receiving a message of type T, where T derives from Message.
 */
namespace Bubble.Messaging {
    public delegate void OnMessageReceived<T>(T message) where T : Message;
}
