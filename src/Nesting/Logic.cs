using UnityEngine;

namespace Bubble.Nesting
{
	/// <summary>
	/// Marker component with no behaviour; its presence alone is what matters.
	/// </summary>
	public class Logic : MonoBehaviour
	{

		// Nothing for now
	}
}
