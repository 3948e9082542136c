/*
 * On any trigger entry, triggers the boing on the Root's BubbleAnimation and plays this object's
 * sound; both references are set only when Wire is broadcast.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Players
{
	public class BubbleBoing : MonoBehaviour
	{
		private BubbleAnimation anim;
		private AudioSource sound;

		private void Wire()
		{
			var root = GetComponentInParent<Root>();
			anim = root.GetComponentInChildren<BubbleAnimation>();
			sound = GetComponentInChildren<AudioSource>();
		}

		private void OnTriggerEnter()
		{
			anim.Boing();
			sound.Play();
		}
	}
}
