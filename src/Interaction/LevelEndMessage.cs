/*
 * Carries no data; publishing it marks the level as complete.
 */
using Bubble.Messaging;

namespace Bubble.Interaction
{
	public class LevelEndMessage : Message
	{
		// No data
	}
}
