/*
 * In the editor, draws a grey 32 by 18 wire box at the world origin to mark the level area.
 */
using UnityEngine;

namespace Bubble
{
	public class LevelBoundsGizmo : MonoBehaviour
	{
		private static Vector3 LevelSize = new Vector3(32, 18, 1);

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.grey;
			Gizmos.DrawWireCube(Vector3.zero, LevelSize);
		}
	}
}
