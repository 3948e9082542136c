using UnityEngine;

namespace Bubble.Nesting
{
	/// <summary>
	/// Marker for an entity's top; components climb to it, then search down.
	/// </summary>
	public class Root : MonoBehaviour
	{

		// Nothing for now
	}
}
