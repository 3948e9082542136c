using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bubble.Example
{
	/// <summary>
	/// The start: the host's part. Builds level 0, then feeds input read line by line to the engine
	/// stand-in and prints the state after each line.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			Run(Console.In);
		}

		/// <summary>
		/// A line FRAMES [NAME[=VALUE]]... holds those buttons and axes (1 when no value is given)
		/// for that many frames; a line starting with # is skipped. Stops at the end of input or on quit.
		/// </summary>
		public static void Run(TextReader input)
		{
			SceneManager.builders[0] = Levels.Build;
			SceneManager.builders[1] = Levels.Build;
			Engine.Load(Levels.Build);
			Engine.DrawGizmos();

			string line;
			while (!Application.quitRequested && (line = input.ReadLine()) != null)
			{
				var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith('#'))
				{
					continue;
				}
				Input.held.Clear();
				foreach (var word in words.Skip(1))
				{
					var pair = word.Split('=');
					Input.held[pair[0]] = pair.Length > 1 ? float.Parse(pair[1], CultureInfo.InvariantCulture) : 1;
				}
				for (var frames = int.Parse(words[0]); frames > 0 && !Application.quitRequested; frames--)
				{
					Engine.Step();
				}
				Console.WriteLine(Levels.State());
			}
			if (Application.quitRequested)
			{
				Console.WriteLine("Quit");
			}
		}
	}
}
