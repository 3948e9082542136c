/*
 * Spins this propeller about its local up axis, ramping speed toward fanSpeed while the Root's Fan
 * is on and toward zero when off, with the fan sound's volume proportional to speed.
 */
using UnityEngine;

namespace Bubble.Fans
{
	public class PropellorSpin : MonoBehaviour
	{
		private AudioSource sound;
		private Fan fan;
		private float speed;

		public float fanSpeed = 90f;
		public float acceleration = 90f;

		private void Awake()
		{
			var root = GetComponentInParent<Nesting.Root>();
			fan = root.GetComponentInChildren<Fan>();
			sound = root.GetComponentInChildren<AudioSource>();
		}

		private void Update()
		{
			// Acceleration
			var speedChange = fan.on ? Time.deltaTime : -Time.deltaTime;
			speedChange *= acceleration;
			speed += speedChange;
			// With the defaults, speed goes from 0 to 90 in one second.
			speed = Mathf.Clamp(speed, 0, fanSpeed);

			// Volume
			sound.volume = speed / fanSpeed;

			// Rotate
			transform.Rotate(-Vector3.up * speed * Time.deltaTime);
		}
	}
}
