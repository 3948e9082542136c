/*
 * Tracks which of the two players is inside this trigger. OnTriggerStay sets per-step detection
 * flags, and FixedUpdate copies them into the public flags, plays the sound when a player newly
 * enters, then clears them. bothPlayersIn latches true once both are in together and is not reset
 * here.
 */
using UnityEngine;

using Bubble.Nesting;
using Bubble.Players;

namespace Bubble.Interaction
{
	public class Doorway : MonoBehaviour
	{
		public bool firstPlayerIn { get; private set; }
		public bool secondPlayerIn { get; private set; }

		public bool bothPlayersIn { get; private set; }

		private bool firstPlayerDetected;
		private bool secondPlayerDetected;

		private AudioSource sound;

		private void Awake()
		{
			sound = GetComponentInChildren<AudioSource>();
		}

		private void FixedUpdate()
		{
			// Sound plays only on the step a player goes from not detected to detected.
			if (firstPlayerDetected && !firstPlayerIn)
			{
				sound.Play();
			}
			firstPlayerIn = firstPlayerDetected;

			if (secondPlayerDetected && !secondPlayerIn)
			{
				sound.Play();
			}
			secondPlayerIn = secondPlayerDetected;

			if (firstPlayerIn && secondPlayerIn)
			{
				bothPlayersIn = true;
			}

			// Clearing here means a player who leaves stops being reported, because OnTriggerStay
			// no longer sets the flag.
			firstPlayerDetected = false;
			secondPlayerDetected = false;
		}

		private void OnTriggerStay(Collider other)
		{
			var identity = GetPlayerIdentity(other);
			if (identity == PlayerIdentity.FirstPlayer)
			{
				firstPlayerDetected = true;
			}
			else if (identity == PlayerIdentity.SecondPlayer)
			{
				secondPlayerDetected = true;
			}
		}

		/// <summary>
		/// A collider counts as a player only if its Root has a Player child; otherwise it is
		/// Invalid and ignored.
		/// </summary>
		private PlayerIdentity GetPlayerIdentity(Collider other)
		{
			var root = other.GetComponentInParent<Root>();
			if (!root)
			{
				return PlayerIdentity.Invalid;
			}

			var player = root.GetComponentInChildren<Player>();
			if (player)
			{
				return player.playerIdentity;
			}
			return PlayerIdentity.Invalid;
		}
	}
}
