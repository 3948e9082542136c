using UnityEngine;
using Xunit;

using Bubble.Interaction;
using Bubble.Messaging;
using Bubble.Shapeshifting;

namespace Bubble.Tests
{
	public class MessagingTests
	{
		public MessagingTests()
		{
			// A fresh engine for each test, so no subscriber from another test is heard.
			Engine.Reset();
		}

		[Fact]
		public void PublishReachesEachSubscriberOfItsTypeUntilItUnsubscribes()
		{
			var heard = 0;
			OnMessageReceived<LevelEndMessage> handler = message => heard++;
			MessageBus.Subscribe(handler);
			MessageBus.Publish(new LevelEndMessage());
			MessageBus.Unsubscribe(handler);
			MessageBus.Publish(new LevelEndMessage());

			Assert.Equal(1, heard);
		}

		[Fact]
		public void AHandlerOfTheBaseTypeHearsNothingOfASubclass()
		{
			var heard = 0;
			// Delivery goes by exact type, so a handler of Message misses a ShapeshiftMessage.
			OnMessageReceived<Message> handler = message => heard++;
			MessageBus.Subscribe(handler);
			MessageBus.Publish(new ShapeshiftMessage());
			MessageBus.Unsubscribe(handler);

			Assert.Equal(0, heard);
		}
	}
}
