// A plain stand-in for the Unity engine: the host's frame loop, time, input, quitting and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// What the host calls: load a level, run frames, draw gizmos, start anew.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		internal static bool loading;

		/// <summary>
		/// Runs the builder as a scene load: the objects it makes wake only once it is done.
		/// </summary>
		public static void Load(Action build)
		{
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (var root in roots.ToList())
			{
				if (root.activeInHierarchy)
				{
					root.Propagate(true);
				}
			}
		}

		/// <summary>
		/// One frame: Start, FixedUpdate, the physics step, Update, coroutines, then a pending scene load.
		/// </summary>
		public static void Step()
		{
			var behaviours = All<MonoBehaviour>().ToList();
			foreach (var behaviour in behaviours.Where(b => b.live && !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start", null);
			}
			Run(behaviours, "FixedUpdate");
			Physics.Simulate();
			Run(behaviours, "Update");
			foreach (var routine in routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (Time.time >= routine.resumeAt - 0.001f)
				{
					routines.Remove(routine);
					Resume(routine);
				}
			}
			Input.EndFrame();
			Time.frameCount++;
			SceneManager.EndFrame();
		}

		/// <summary>
		/// One gizmo pass, as the editor draws it with every object selected.
		/// </summary>
		public static void DrawGizmos()
		{
			var behaviours = All<MonoBehaviour>().ToList();
			Run(behaviours, "OnDrawGizmos");
			Run(behaviours, "OnDrawGizmosSelected");
		}

		/// <summary>
		/// Destroys every object, kept ones too, and clears input, time, scenes and the quit request.
		/// </summary>
		public static void Reset()
		{
			DestroyScene(true);
			routines.Clear();
			Input.held.Clear();
			Input.EndFrame();
			Time.frameCount = 0;
			SceneManager.builders.Clear();
			SceneManager.activeIndex = 0;
			SceneManager.pending = null;
			Application.quitRequested = false;
			Physics.touching.Clear();
		}

		internal static void DestroyScene(bool all)
		{
			foreach (var root in roots.ToList())
			{
				if (all || !root.kept)
				{
					root.Destroy();
				}
			}
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			return roots.ToList().SelectMany(root => root.ActiveTree());
		}

		internal static IEnumerable<T> All<T>()
		{
			return ActiveObjects().SelectMany(o => o.components.OfType<T>());
		}

		/// <summary>
		/// Steps the routine to its next yield; null waits one frame, WaitForSeconds its time.
		/// </summary>
		internal static void Resume(Routine routine)
		{
			if (routine.steps.MoveNext())
			{
				var wait = routine.steps.Current is WaitForSeconds seconds ? seconds.seconds : Time.deltaTime;
				routine.resumeAt = Time.time + wait;
				routines.Add(routine);
			}
		}

		private static void Run(List<MonoBehaviour> behaviours, string message)
		{
			foreach (var behaviour in behaviours)
			{
				if (behaviour.live)
				{
					behaviour.Send(message, null);
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }

		public static int frameCount { get; internal set; }

		public static float time { get { return frameCount * deltaTime; } }
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host: the buttons and axes held now, a button counting as held when not zero.
		/// </summary>
		public static readonly Dictionary<string, float> held = new Dictionary<string, float>();
		private static HashSet<string> heldLastFrame = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			return held.TryGetValue(axisName, out var value) ? value : 0;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return GetAxis(buttonName) != 0 && !heldLastFrame.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return GetAxis(buttonName) == 0 && heldLastFrame.Contains(buttonName);
		}

		internal static void EndFrame()
		{
			heldLastFrame = held.Where(pair => pair.Value != 0).Select(pair => pair.Key).ToHashSet();
		}
	}

	public static class Application
	{
		public static bool quitRequested { get; internal set; }

		public static void Quit()
		{
			quitRequested = true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>
		/// Set by the host: the builder of each level, by build index.
		/// </summary>
		public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static int activeIndex;
		internal static int? pending;

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = activeIndex };
		}

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			if (!builders.ContainsKey(sceneBuildIndex))
			{
				Console.WriteLine("Error: scene " + sceneBuildIndex + " couldn't be loaded: it has no builder");
				return;
			}
			pending = sceneBuildIndex;
		}

		/// <summary>
		/// Destroys every root object that is not kept, then builds the pending level.
		/// </summary>
		internal static void EndFrame()
		{
			if (pending is int index)
			{
				pending = null;
				Engine.DestroyScene(false);
				activeIndex = index;
				Console.WriteLine("Loaded scene " + index);
				Engine.Load(builders[index]);
			}
		}
	}
}
