using UnityEngine;

// This script is used to render the camera output to a global texture
// That texture can then be used by shaders

namespace Bubble.Effects
{
	public class RenderToGlobalTexture : MonoBehaviour
	{
		public string textureName = "_ScreenEffect";

		private RenderTexture texture;

		private void Awake()
		{
			// Screen-sized with a 16-bit depth buffer, matching the screen at Awake.
			texture = new RenderTexture(Screen.width, Screen.height, 16);
			var camera = GetComponent<Camera>();
			// The camera now draws into the texture, not the screen.
			camera.targetTexture = texture;
			Shader.SetGlobalTexture(textureName, texture);
		}

		private void OnDestroy()
		{
			// Free the texture with the camera, so each level load doesn't leave one behind.
			Destroy(texture);
		}
	}
}
