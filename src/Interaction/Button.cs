/*
 * Forwards state and switching to another Switchable, so a button stands in for the device it
 * drives; the gizmo draws the link.
 */
using UnityEngine;

namespace Bubble.Interaction
{
	public class Button : Switchable
	{
		public Switchable switchable;

		public override bool switched { get { return switchable.switched; } }

		public override void Switch(bool active)
		{
			switchable.Switch(active);
		}

		private void OnDrawGizmos()
		{
			if (!switchable) { return; }
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, switchable.transform.position);
		}
	}
}
