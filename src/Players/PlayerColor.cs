/*
 * When Wire is broadcast, gives the first child renderer found the material of the Player under
 * the same Root.
 */
using UnityEngine;
using Bubble.Nesting;

namespace Bubble.Players
{
	public class PlayerColor : MonoBehaviour
	{
		private Player player;

		private void Wire()
		{
			var root = GetComponentInParent<Root>();
			player = root.GetComponentInChildren<Player>();
			var view = GetComponentInChildren<Renderer>();
			view.material = player.playerMaterial;
		}
	}
}
