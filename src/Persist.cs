/*
 * Keeps this GameObject and its children alive across scene loads.
 */
using UnityEngine;

namespace Bubble
{
	public class Persist : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
