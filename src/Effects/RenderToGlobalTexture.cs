using UnityEngine;

// This script is used to render the camera output to a global texture
// That texture can then be used by shaders

namespace Bubble.Effects
{
	public class RenderToGlobalTexture : MonoBehaviour
	{
		public string textureName = "_ScreenEffect";

		private void Awake()
		{
			// Screen-sized with a 16-bit depth buffer, matching the screen at Awake.
			var texture = new RenderTexture(Screen.width, Screen.height, 16);
			var camera = GetComponent<Camera>();
			// The camera now draws into the texture, not the screen.
			camera.targetTexture = texture;
			Shader.SetGlobalTexture(textureName, texture);
		}
	}
}
