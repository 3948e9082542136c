using UnityEngine;
using Xunit;

using Bubble.Example;
using Bubble.Nesting;
using Bubble.Players;

namespace Bubble.Tests
{
	public class PlayerTests : LevelTest
	{
		[Fact]
		public void CompositePrefabBuildsTheEntityUnderItsRootThenWiresIt()
		{
			// Child 0 of the composite is the root clone; its children follow the order of
			// childPrefabs.
			var root = Levels.players[0].transform.GetChild(0);

			Assert.NotNull(root.GetComponent<Root>());
			Assert.Equal("Logic(Clone)", root.GetChild(0).gameObject.name);
			Assert.Equal("GroundSensor(Clone)", root.GetChild(1).gameObject.name);
			Assert.Equal("View(Clone)", root.GetChild(2).gameObject.name);
			// PlayerColor, in the view, found the Player, in the logic, through the Root.
			Assert.Same(Part<Player>(0).firstPlayerMaterial, Part<Renderer>(0).material);
		}

		[Fact]
		public void TheSecondPlayerHasItsOwnMaterialAndStartsAsAFloatingBubble()
		{
			Play(1);

			Assert.Same(Part<Player>(1).secondPlayerMaterial, Part<Renderer>(1).material);
			Assert.False(IsBubble(0));
			Assert.True(IsBubble(1));
			Assert.True(Body(0).useGravity);
			Assert.False(Body(1).useGravity);
		}

		[Fact]
		public void RunningAcceleratesToTheCapAnimatesAndFacesThenFrictionStops()
		{
			var animator = Part<Animator>(0);
			Place(Body(0), -6, 0.5f);
			Play(100, ("Horizontal", 1));

			// Speed on the ground caps near 7; RunningSpeed is half of it.
			Assert.InRange(Body(0).velocity.x, 7, 7.2f);
			Assert.True(animator.GetBool("Running"));
			Assert.Equal(Body(0).velocity.x / 2, animator.GetFloat("RunningSpeed"), 1);
			Assert.True((animator.transform.rotation * Vector3.forward).x > 0.99f);

			// Without input, 60 frames of friction bring it to a stop.
			Play(60);
			Assert.Equal(0, Body(0).velocity.x);
			Play(3, ("Horizontal", -1));
			Assert.True((animator.transform.rotation * Vector3.forward).x < -0.99f);
		}

		[Fact]
		public void LandingPlaysTheSoundAndClearsHorizontalSpeedAtOnce()
		{
			Play(1);
			// Dropped from y 1.5 while moving sideways at 5; landing must clear that speed.
			Place(Body(0), -12, 1.5f, 5);
			var printed = Output(() => Play(30));

			Assert.Contains("Sound: Logic(Clone)", printed);
			Assert.True(Part<ContactSensor>(0).hasContact);
			Assert.Equal(0, Body(0).velocity.x);
		}

		[Fact]
		public void InTheAirTheLowerSpeedCapHolds()
		{
			Place(Body(0), -12, 15);
			Play(75, ("Horizontal", 1));

			Assert.False(Part<ContactSensor>(0).hasContact);
			// In the air, speed caps near 5 rather than 7.
			Assert.InRange(Body(0).velocity.x, 4.9f, 5.1f);
		}

		[Fact]
		public void EachPlayerJumpsWithItsOwnButtonFromTheGround()
		{
			// One frame first, so the sensor has found the ground before the jump.
			Play(1);
			Play(1, ("Jump", 1));
			Assert.Equal(16, Body(0).velocity.y);

			Play(1, ("Jump2", 1));
			Assert.Equal(16, Body(1).velocity.y);
		}

		[Fact]
		public void NoJumpWhileAirborne()
		{
			Play(1);
			Place(Body(0), -12, 5);
			Play(1, ("Jump", 1));

			Assert.True(Body(0).velocity.y < 0);
		}

		[Fact]
		public void AShapeshiftSwapsEveryPlayersFormAndBody()
		{
			Play(1);
			var printed = Output(() => Play(1, ("Shapeshift", 1)));

			Assert.Contains("Shapeshifting!", printed);
			Assert.True(IsBubble(0));
			Assert.False(IsBubble(1));
			Assert.False(Body(0).useGravity);
			// The bubble has no gravity, mass 0.1 and drag 10; the creature has gravity, mass 1
			// and drag 0.
			Assert.Equal(0.1f, Body(0).mass);
			Assert.Equal(10, Body(0).drag);
			Assert.True(Body(1).useGravity);
			Assert.Equal(1, Body(1).mass);
			Assert.Equal(0, Body(1).drag);
		}

		[Fact]
		public void APressInsideTheCooldownDoesNothing()
		{
			Play(1);
			Play(1, ("Shapeshift", 1));
			Play(1);
			// One frame after the last shapeshift, this press falls inside the cooldown.
			Play(1, ("Shapeshift", 1));
			Assert.True(IsBubble(0));

			Play(50);
			Play(1, ("Shapeshift", 1));
			Assert.False(IsBubble(0));
		}

		[Fact]
		public void TheBubbleWobblesAndBoingsWhenItEntersATrigger()
		{
			Play(10);
			var bubble = Part<BubbleAnimation>(1);
			Assert.NotEqual(1, bubble.transform.localScale.x);

			// x 6 lies inside the doorway trigger.
			Place(Body(1), 6, 0.5f);
			var printed = Output(() => Play(1));
			Assert.Contains("Sound: Bubble", printed);
			Assert.True(bubble.boing > 0);
		}
	}
}
