/*
 * While enabled, makes the Root's rigidbody weightless, light and heavily damped; disabling
 * restores gravity and the mass and drag saved in Wire. OnEnable runs before Wire has found the
 * body, so Wire applies the bubble settings itself.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Players
{
	public class KinematicBubble : MonoBehaviour
	{
		public float bubbleMass = 0.1f;
		public float bubbleDrag = 10;

		private Rigidbody body;

		private float baseMass;
		private float baseDrag;

		private void Wire()
		{
			var root = GetComponentInParent<Root>();
			body = root.GetComponentInChildren<Rigidbody>();

			baseMass = body.mass;
			baseDrag = body.drag;

			OnEnable();
		}

		private void OnEnable()
		{
			if (body)
			{
				body.useGravity = false;
				body.mass = bubbleMass;
				body.drag = bubbleDrag;
			}
		}

		private void OnDisable()
		{
			if (body)
			{
				body.useGravity = true;
				body.mass = baseMass;
				body.drag = baseDrag;
			}
		}
	}
}
