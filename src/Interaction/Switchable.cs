/*
 * Base for anything with an on or off state; Toggle flips it through the subclass's Switch.
 */
using UnityEngine;

namespace Bubble.Interaction
{
	public abstract class Switchable : MonoBehaviour
	{
		public abstract bool switched { get; }

		public abstract void Switch(bool active);

		public void Toggle()
		{
			Switch(!switched);
		}
	}
}
