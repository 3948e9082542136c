/*
 * A switchable fan that, while on, box-casts along its local up axis for height units and
 * accelerates each rigidbody it hits on the Player layer every physics step. The child particle
 * system is the visible wind: Awake sizes it to reach height, and Update keeps it active only
 * while on.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Fans
{
	public class Fan : Interaction.Switchable
	{
		public bool on;
		public float height;

		private GameObject wind;
		public float fanPropulsion = 10;
		/// <summary>
		/// Reused hit buffer, so the cast reports at most 16 hits per step.
		/// </summary>
		private RaycastHit[] hits = new RaycastHit[16];

		private void OnDrawGizmos()
		{
			Gizmos.color = on ? Color.yellow : Color.yellow * 0.5f;
			Gizmos.DrawLine(transform.position, transform.position + transform.up * height);
		}

		public override bool switched { get { return on; } }

		public override void Switch(bool active)
		{
			on = active;
		}

		private void Awake()
		{
			var particles = GetComponentInChildren<ParticleSystem>();
			particles.startSpeed = fanPropulsion;
			// Lifetime is distance over speed, so height 5 at speed 10 gives 0.5 seconds of
			// travel.
			particles.startLifetime = height / particles.startSpeed;

			wind = particles.gameObject;
			wind.SetActive(on);
		}

		private void Update()
		{
			if (wind.activeSelf != on)
			{
				wind.SetActive(on);
			}
		}

		private void FixedUpdate()
		{
			if (!on) { return; }

			var pivot = transform.position + transform.up * 0.25f;
			var halfExtents = new Vector3(0.5f, 0.5f, 0.95f);

			// The mask sets only the Player layer bit, so other objects in the column are not
			// pushed.
			var count = Physics.BoxCastNonAlloc(
				pivot, halfExtents, transform.up,
				hits, Quaternion.identity,
				height, 1 << Layer.Player);

			for (int i = 0; i < count; i++)
			{
				PropelObject(hits[i]);
			}
		}

		private void PropelObject(RaycastHit hit)
		{
			var body = hit.rigidbody;
			if (body)
			{
				// Acceleration mode ignores mass, so every propelled body gains the same speed
				// change.
				body.AddForce(transform.up * fanPropulsion, ForceMode.Acceleration);
			}
		}
	}
}
