/*
 * Sets the Root rigidbody's vertical velocity to jumpSpeed when the jump button is pressed while
 * the ground sensor reports contact. A LevelEndMessage turns input off for the rest of this
 * object's life.
 */
using UnityEngine;
using Bubble.Nesting;
using Bubble.Messaging;
using Bubble.Interaction;

namespace Bubble.Players
{
	public class PlayerJumpControl : MonoBehaviour
	{
		private Rigidbody body;
		private ContactSensor groundSensor;

		public string jumpButton = "Jump";
		public float jumpSpeed = 16;

		private bool allowInput = true;

		private void Wire()
		{
			var root = GetComponentInParent<Root>();
			body = root.GetComponentInChildren<Rigidbody>();
			groundSensor = root.GetComponentInChildren<ContactSensor>();
		}

		private void OnEnable()
		{
			MessageBus.Subscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnDisable()
		{
			MessageBus.Unsubscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnLevelEnd(LevelEndMessage message)
		{
			allowInput = false;
		}

		private void Update()
		{
			// GetButtonDown is true only in the frame of the press, so holding the button does not
			// repeat jumps.
			var jumpInputDown = allowInput && Input.GetButtonDown(jumpButton);

			if (jumpInputDown && groundSensor.hasContact)
			{
				Jump();
			}
		}

		private void Jump()
		{
			var velocity = body.velocity;
			// Replacing rather than adding to y gives the same jump height whether the body was
			// falling or rising, and horizontal velocity is kept.
			velocity.y = jumpSpeed;
			body.velocity = velocity;
		}
	}
}
