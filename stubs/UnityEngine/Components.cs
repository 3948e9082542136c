// A plain stand-in for the Unity engine: sound, rendering and editor state kept as set, with no output device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		public float volume = 1;

		/// <summary>
		/// Prints a line naming its object.
		/// </summary>
		public void Play()
		{
			Console.WriteLine("Sound: " + gameObject.name);
		}
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public Color color;
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public float GetFloat(string name) { return floats.GetValueOrDefault(name); }
		public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
		public float startLifetime;
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
		public readonly int width;
		public readonly int height;
		public readonly int depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public class Camera : Component
	{
		public RenderTexture targetTexture;
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 1920 by 1080 here; in Unity it is the size of the actual window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Shader
	{
		private static readonly Dictionary<string, Texture> globals = new Dictionary<string, Texture>();

		public static void SetGlobalTexture(string name, Texture value) { globals[name] = value; }
		public static Texture GetGlobalTexture(string name) { return globals.GetValueOrDefault(name); }
	}

	/// <summary>
	/// Prints what it would draw.
	/// </summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Console.WriteLine("Gizmo line " + from + " to " + to + " " + color);
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
			Console.WriteLine("Gizmo wire cube at " + center + " size " + size + " " + color);
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Console.WriteLine("Gizmo wire sphere at " + center + " radius " + radius + " " + color);
		}
	}
}
