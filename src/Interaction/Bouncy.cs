/*
 * A trigger that bounces entering rigidbodies, except those on the Interactable layer. Bodies on
 * the up side of this object's centre are launched upward at bounceSpeed; others are pushed
 * straight away from the centre.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Interaction
{
	public class Bouncy : MonoBehaviour
	{
		public float bounceSpeed = 15;
		public float awayBounciness = 0.75f;

		Vector3 bounceDirection
		{
			get { return transform.up; }
		}

		private void OnTriggerEnter(Collider other)
		{
			var body = other.attachedRigidbody;
			var isInteractable = other.gameObject.layer == Layer.Interactable;
			if (body && !isInteractable)
			{
				BounceObject(body);
			}
		}

		private void BounceObject(Rigidbody body)
		{
			var relative = body.transform.position - transform.position;
			var normal = relative.normalized;
			var dot = Vector3.Dot(bounceDirection, normal);
			// A dot of exactly 0, level with the centre, takes the away branch.
			if (dot > 0)
			{
				BounceUp(body);
			}
			else
			{
				BounceAway(body, normal);
			}
		}

		private void BounceUp(Rigidbody body)
		{
			var velocity = body.velocity;
			// Removing the up component first makes the exit speed along up exactly bounceSpeed
			// however fast the body arrived, while sideways velocity is kept.
			velocity -= Vector3.Project(velocity, bounceDirection);
			velocity += bounceDirection * bounceSpeed;
			body.velocity = velocity;
		}

		private void BounceAway(Rigidbody body, Vector3 normal)
		{
			var incoming = body.velocity.magnitude;
			// At the default 0.75, a body arriving at 8 leaves at 6.
			body.velocity = normal * incoming * awayBounciness;
		}
	}
}
