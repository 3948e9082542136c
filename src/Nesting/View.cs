using UnityEngine;

namespace Bubble.Nesting
{
	/// <summary>
	/// Marker component with no behaviour; its presence alone is what matters.
	/// </summary>
	public class View : MonoBehaviour
	{

		// Nothing for now
	}
}
