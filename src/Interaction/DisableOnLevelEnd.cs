/*
 * Deactivates its GameObject when a LevelEndMessage is published; deactivating also runs
 * OnDisable, which unsubscribes the handler.
 */
using UnityEngine;

using Bubble.Messaging;

namespace Bubble.Interaction
{
	public class DisableOnLevelEnd : MonoBehaviour
	{
		private void OnEnable()
		{
			MessageBus.Subscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnDisable()
		{
			MessageBus.Unsubscribe<LevelEndMessage>(OnLevelEnd);
		}

		private void OnLevelEnd(LevelEndMessage message)
		{
			gameObject.SetActive(false);
		}
	}
}
