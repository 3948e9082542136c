using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

using Bubble.Example;
using Bubble.Fans;
using Bubble.Interaction;
using Bubble.Messaging;

namespace Bubble.Tests
{
	public class LevelTests : LevelTest
	{
		[Fact]
		public void AFanOnLiftsTheBubbleShowsWindAndSpinsUpThenDown()
		{
			var wind = Levels.fan.transform.GetChild(0).GetComponent<ParticleSystem>();
			var sound = Levels.fan.GetComponent<AudioSource>();
			Levels.fan.Switch(true);
			Play(50);

			// The second player's bubble starts at y 0.5 over the fan, so this needs a real lift.
			Assert.True(Body(1).transform.position.y > 1);
			Assert.True(wind.gameObject.activeSelf);
			Assert.Equal(0.6f, wind.startLifetime, 3);
			Assert.Equal(1, sound.volume, 3);

			Levels.fan.Switch(false);
			Play(25);
			Assert.False(wind.gameObject.activeSelf);
			Assert.Equal(0.5f, sound.volume, 2);
		}

		[Fact]
		public void AFanLiftsNothingWhenOffAndNothingOffThePlayerLayer()
		{
			Play(50);
			// With the fan off the bubble stays where it started.
			Assert.Equal(0.5f, Body(1).transform.position.y, 2);

			Levels.fan.Switch(true);
			// The first player's creature now stands over the running fan and must stay on the
			// floor.
			Place(Body(0), -8, 0.5f);
			Place(Body(1), -12, 0.5f);
			Play(50);
			Assert.Equal(0.5f, Body(0).transform.position.y, 2);
		}

		[Fact]
		public void TheCreatureHittingTheButtonSwitchesTheFan()
		{
			// Running left from x -12 carries the creature into the contact at x -16 to -15.
			Play(50, ("Horizontal", -1));

			var contact = GameObject.Find("Contact").GetComponent<ButtonContact>();
			Assert.True(Levels.fan.on);
			Assert.Same(contact.onMaterial, contact.GetComponent<Renderer>().material);
			Assert.Same(contact.onGlow, contact.transform.GetChild(0).GetComponent<Renderer>().material);
		}

		[Fact]
		public void AButtonContactInsideTheCooldownDoesNothing()
		{
			// The 1-wide creature spans x -15.05 to -14.05, overlapping the contact by 0.05.
			Place(Body(0), -14.55f, 0.5f);
			Play(1);
			Place(Body(0), -13, 0.5f);
			Play(1);
			// A second touch two frames after the first falls inside the cooldown, so the fan
			// stays on.
			Place(Body(0), -14.55f, 0.5f);
			Play(1);
			Assert.True(Levels.fan.on);

			Place(Body(0), -13, 0.5f);
			Play(50);
			Place(Body(0), -14.55f, 0.5f);
			Play(1);
			Assert.False(Levels.fan.on);
		}

		[Fact]
		public void ABodyFallingOntoTheBouncyPadGoesUpAndKeepsItsSideways()
		{
			// Falling at 8 and moving sideways at 1, the body overlaps the pad, whose top is at y
			// 0.5.
			Place(Body(0), 12, 0.9f, 1, -8);
			Play(1);

			Assert.Equal(15, Body(0).velocity.y);
			Assert.Equal(1, Body(0).velocity.x);
		}

		[Fact]
		public void TheBouncyPadPushesASideBodyAwayAndSkipsTheInteractableLayer()
		{
			var ball = new GameObject("Ball");
			ball.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
			var body = ball.AddComponent<Rigidbody>();
			body.useGravity = false;
			// The 0.4 ball spans x 10.65 to 11.05, overlapping the pad's left edge at x 11 while
			// moving right at 4.
			Place(body, 10.85f, 0.25f, 4);
			var block = GameObject.Find("PushBlock").GetComponent<Rigidbody>();
			Place(block, 12, 0.9f, 0, -8);
			Play(1);

			Assert.Equal(-3, body.velocity.x, 3);
			Assert.Equal(0, body.velocity.y, 3);
			Assert.True(block.velocity.y < 0);
		}

		[Fact]
		public void PushBlockVolumeFollowsHorizontalSpeedUpToFullAndIsSilentInTheAir()
		{
			var block = GameObject.Find("PushBlock");
			var body = block.GetComponent<Rigidbody>();
			var sound = block.GetComponent<AudioSource>();
			Place(body, 12, 0.5f, 2.5f);
			Play(1);
			// Volume is horizontal speed over 5, capped at 1, and 0 once the block is lifted to y
			// 5.
			Assert.Equal(body.velocity.x / 5, sound.volume, 3);

			Place(body, 12, 0.5f, 10);
			Play(1);
			Assert.Equal(1, sound.volume);

			Place(body, 12, 5, 2.5f);
			Play(1);
			Assert.Equal(0, sound.volume);
		}

		[Fact]
		public void TheDoorwayTracksEachPlayerAndPublishesTheLevelEndOnce()
		{
			var ends = 0;
			OnMessageReceived<LevelEndMessage> handler = message => ends++;
			MessageBus.Subscribe(handler);
			// x 5 lies inside the doorway, which spans x 4 to 8.
			Place(Body(0), 5, 0.5f);
			var printed = Output(() => Play(2));

			Assert.Contains("Sound: Doorway", printed);
			Assert.True(Levels.doorway.firstPlayerIn);
			Assert.False(Levels.doorway.secondPlayerIn);
			Assert.True(GameObject.Find("FirstPlayerKeyhole").GetComponent<Renderer>().enabled);
			Assert.False(GameObject.Find("SecondPlayerKeyhole").GetComponent<Renderer>().enabled);

			Place(Body(1), 7, 0.5f);
			Play(10);
			MessageBus.Unsubscribe(handler);
			Assert.True(Levels.doorway.bothPlayersIn);
			// Both players stay in for 10 frames, yet the level end is published once.
			Assert.Equal(1, ends);
		}

		[Fact]
		public void AColliderWithoutARootInTheDoorwayCountsForNobody()
		{
			Place(GameObject.Find("PushBlock").GetComponent<Rigidbody>(), 6, 0.5f);
			Play(2);

			Assert.False(Levels.doorway.firstPlayerIn);
			Assert.False(Levels.doorway.secondPlayerIn);
		}

		[Fact]
		public void AtTheLevelEndInputStopsAndTheNextLevelLoadsAfterTwoSeconds()
		{
			// Gives scene 1 a builder, so the load has a level to build.
			SceneManager.builders[1] = Levels.Build;
			var text = GameObject.Find("Text").GetComponent<TextMesh>();
			Place(Body(0), 5, 0.5f);
			Place(Body(1), 7, 0.5f);
			var printed = Output(() => Play(3));

			Assert.Contains("Sound: LevelEndSound", printed);
			Assert.Null(GameObject.Find("Shapeshifter"));
			Play(20, ("Horizontal", 1), ("Jump", 1));
			Assert.Equal(0, Body(0).velocity.x);
			Assert.Equal(0, Body(0).velocity.y);

			// 100 frames after reaching the doorway the scene is still 0; it changes within the
			// next 30.
			Play(77);
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
			Play(30);
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			// The text belongs to the Director, which persists, so it survives the load.
			Assert.True(text);
			Assert.InRange(text.color.a, 0.1f, 0.5f);
		}

		[Fact]
		public void ReleasingCancelQuits()
		{
			// Holding Cancel does nothing; the quit comes on the frame it is released.
			Play(1, ("Cancel", 1));
			Assert.False(Application.quitRequested);
			Play(1);
			Assert.True(Application.quitRequested);
		}

		[Fact]
		public void TheCameraRendersIntoTheGlobalTexture()
		{
			var camera = GameObject.Find("Camera").GetComponent<Camera>();

			Assert.Same(Shader.GetGlobalTexture("_ScreenEffect"), camera.targetTexture);
			Assert.Equal(Screen.width, camera.targetTexture.width);
		}

		[Fact]
		public void GizmosDrawTheLevelBoundsFanColumnButtonLinkAndSensor()
		{
			var printed = Output(Engine.DrawGizmos);

			Assert.Contains("wire cube at (0.00, 0.00, 0.00) size (32.00, 18.00, 1.00)", printed);
			// Yellow (1, 0.92, 0.016, 1) times 0.5; the column rises from the fan at x -8 by its
			// height of 6.
			Assert.Contains("line (-8.00, 0.00, 0.00) to (-8.00, 6.00, 0.00) RGBA(0.500, 0.460, 0.008, 0.500)", printed);
			// Links the button at x -15.5 to the fan at x -8.
			Assert.Contains("line (-15.50, 0.00, 0.00) to (-8.00, 0.00, 0.00)", printed);
			Assert.Contains("wire sphere at (-12.00, 0.00, 0.00)", printed);
		}

		[Fact]
		public void TheExamplePlaysLevelZeroToItsEndThenQuits()
		{
			Engine.Reset();
			var printed = Output(() => Program.Run(File.OpenText(Path.Combine(System.AppContext.BaseDirectory, "level.txt"))));

			Assert.Contains("Sound: LevelEndSound", printed);
			Assert.Contains("Loaded scene 1", printed);
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.True(Application.quitRequested);
		}
	}
}
