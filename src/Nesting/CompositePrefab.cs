/*
 * Builds an object at runtime: instantiates rootPrefab under this transform and each child prefab
 * under that instance, all with zeroed local transforms, then broadcasts Wire and then Init to
 * every descendant. Wire runs after every piece exists, so components can find siblings through
 * their Root before Init runs.
 */
using UnityEngine;

namespace Bubble.Nesting
{
	public class CompositePrefab : MonoBehaviour
	{
		public GameObject rootPrefab;
		public GameObject[] childPrefabs;

		void Awake()
		{
			var parent = AddChild(rootPrefab, transform);
			foreach (var child in childPrefabs)
			{
				AddChild(child, parent);
			}
			Initialize();
		}

		private Transform AddChild(GameObject prefab, Transform parent)
		{
			var instance = Instantiate(prefab);
			var instTransform = instance.transform;
			instTransform.SetParent(parent);

			instTransform.localPosition = Vector3.zero;
			instTransform.localRotation = Quaternion.identity;
			instTransform.localScale = Vector3.one;

			return instTransform;
		}

		void Initialize()
		{
			BroadcastMessage("Wire", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
		}
	}
}
