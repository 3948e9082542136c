/*
 * Reports whether a non-trigger collider on a masked layer touches this trigger. A stay sets the
 * flag, and the exit of any such collider clears it, even if another still touches, until the next
 * stay.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Players
{
	public class ContactSensor : MonoBehaviour
	{
		public LayerMask mask;

		public bool hasContact { get; private set; }

		private bool ValidContact(Collider other)
		{
			if (other.isTrigger) { return false; }
			var layer = other.gameObject.layer;
			return (mask.value & (1 << layer)) > 0;
		}

		private void OnTriggerStay(Collider other)
		{
			if (ValidContact(other))
			{
				hasContact = true;
			}
		}

		private void OnTriggerExit(Collider other)
		{
			if (ValidContact(other))
			{
				hasContact = false;
			}
		}
	}
}
