/*
 * Watches the Doorway under the same Root and publishes one LevelEndMessage the first frame both
 * players are in; the done flag stops repeats, since bothPlayersIn stays true.
 */
using UnityEngine;

using Bubble.Nesting;
using Bubble.Messaging;

namespace Bubble.Interaction
{
	public class VictoryChecker : MonoBehaviour
	{
		private Doorway doorway;

		private bool done;

		private void Awake()
		{
			var root = GetComponentInParent<Root>();
			doorway = root.GetComponentInChildren<Doorway>();
		}

		void Update()
		{
			if (done) { return; }

			if (doorway.bothPlayersIn)
			{
				Victory();
			}
		}

		private void Victory()
		{
			done = true;
			MessageBus.Publish<LevelEndMessage>(new LevelEndMessage());
		}
	}
}
