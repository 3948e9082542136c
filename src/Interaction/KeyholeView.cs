/*
 * Shows this renderer only while the Doorway under the same Root reports the assigned player
 * inside; any identity other than FirstPlayer reads the second player's flag.
 */
using UnityEngine;

using Bubble.Nesting;
using Bubble.Players;

namespace Bubble.Interaction
{
	public class KeyholeView : MonoBehaviour
	{
		public PlayerIdentity playerIdentity;

		private Doorway doorway;
		private Renderer view;
		private bool visible;

		private void Awake()
		{
			var root = GetComponentInParent<Root>();
			doorway = root.GetComponentInChildren<Doorway>();
			view = GetComponent<Renderer>();
			SetVisible(false);
		}

		private void Update()
		{
			var isVisible =
				playerIdentity == PlayerIdentity.FirstPlayer
				? doorway.firstPlayerIn
				: doorway.secondPlayerIn;

			// The renderer is only touched when visibility changes.
			if (isVisible != visible)
			{
				SetVisible(isVisible);
			}
		}

		private void SetVisible(bool isVisible)
		{
			visible = isVisible;
			view.enabled = visible;
		}
	}
}
