using System;
using System.IO;
using UnityEngine;
using Xunit;

using Bubble.Example;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bubble.Tests
{
	/// <summary>
	/// Starts each test on a new level 0, built by the example as the game runs it.
	/// </summary>
	public abstract class LevelTest
	{
		protected LevelTest()
		{
			Engine.Reset();
			Engine.Load(Levels.Build);
		}

		/// <summary>
		/// Holds the named buttons and axes for that many frames.
		/// </summary>
		protected static void Play(int frames, params (string name, float value)[] held)
		{
			Input.held.Clear();
			foreach (var (name, value) in held)
			{
				Input.held[name] = value;
			}
			for (var i = 0; i < frames; i++)
			{
				Engine.Step();
			}
		}

		/// <summary>
		/// What the action prints.
		/// </summary>
		protected static string Output(Action action)
		{
			var printed = new StringWriter();
			var console = Console.Out;
			Console.SetOut(printed);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return printed.ToString();
		}

		/// <summary>
		/// The first T in the player's entity; 0 is the first player, 1 the second.
		/// </summary>
		protected static T Part<T>(int player)
		{
			return Levels.players[player].transform.GetComponentInChildren<T>();
		}

		protected static Rigidbody Body(int player)
		{
			return Part<Rigidbody>(player);
		}

		protected static void Place(Rigidbody body, float x, float y, float speedX = 0, float speedY = 0)
		{
			body.transform.position = new Vector3(x, y, 0);
			body.velocity = new Vector3(speedX, speedY, 0);
		}

		protected static bool IsBubble(int player)
		{
			return Part<Shapeshifting.FormToggle>(player).transform.GetChild(1).gameObject.activeSelf;
		}
	}
}
