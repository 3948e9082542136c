/*
 * Sets the sound's volume from horizontal speed, for example 2.5 against maxSpeed 5 gives 0.5, and
 * mutes it while vertical speed exceeds 0.05.
 */
using UnityEngine;

namespace Bubble.Interaction
{
	public class PushBlockAudio : MonoBehaviour
	{
		private AudioSource sound;
		private Rigidbody body;

		public float maxSpeed = 5;

		private void Awake()
		{
			sound = GetComponentInChildren<AudioSource>();
			body = GetComponentInChildren<Rigidbody>();
		}

		private void Update()
		{
			var volume = Mathf.Abs(body.velocity.x) / maxSpeed;
			volume = Mathf.Clamp01(volume);

			if (Mathf.Abs(body.velocity.y) > 0.05f)
			{
				volume = 0;
			}

			sound.volume = volume;
		}
	}
}
