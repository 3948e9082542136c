using UnityEngine;

namespace Bubble.Nesting
{
	/// <summary>
	/// Marker component with no behaviour; its presence alone is what matters.
	/// </summary>
	public class Collision : MonoBehaviour
	{

		// Nothing for now
	}
}
