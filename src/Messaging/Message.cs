namespace Bubble.Messaging
{
	/// <summary>
	/// Base class of every message on the bus; a subclass's type is what routes it.
	/// </summary>
	public abstract class Message
	{
	}
}
