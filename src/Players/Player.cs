/*
 * Holds which player this is and picks the matching material; in Wire it sets the FormToggle to
 * start in its secondary form only for the second player.
 */
using UnityEngine;
using Bubble.Shapeshifting;

namespace Bubble.Players
{
	public class Player : MonoBehaviour
	{
		// Set in prefab
		public Material firstPlayerMaterial;
		public Material secondPlayerMaterial;

		public PlayerIdentity playerIdentity;

		public Material playerMaterial
		{
			get
			{
				return playerIdentity == PlayerIdentity.SecondPlayer ? secondPlayerMaterial : firstPlayerMaterial;
			}
		}

		private void Wire()
		{
			var formToggle = GetComponentInChildren<FormToggle>();
			formToggle.startWithSecondaryForm = playerIdentity == PlayerIdentity.SecondPlayer;
		}
	}
}
