/*
 * Physics layer indices used for masks and layer checks; they must match the project's layer
 * setup.
 */
using UnityEngine;

namespace Bubble.Nesting
{
	public static class Layer
	{
		public const int Button = 8;
		public const int Player = 9;
		public const int Interactable = 10;
	}
}
