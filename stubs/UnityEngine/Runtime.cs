// Stand-in for the Unity engine: time, input, platform, resources, saved preferences and the log,
// each set or read by the host (player/) where the engine would use the device. Only textures are
// loaded, as blank objects named by their path; the log is standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host: the buttons pressed in this frame.
		/// </summary>
		public static HashSet<string> buttonsDown = new HashSet<string>();

		/// <summary>
		/// Screen pixels from the bottom left.
		/// </summary>
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// No browser is here: the address is printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Set by the host: the folder that holds the resources.
		/// </summary>
		public static string folder;

		/// <summary>
		/// A texture named by the path where a file of that path, any extension, lies in the folder; else null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var directory = Path.Combine(folder, Path.GetDirectoryName(path));
			if (!Directory.Exists(directory) || Directory.GetFiles(directory, Path.GetFileName(path) + ".*").Length == 0)
				return null;
			return new Texture { name = path };
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var directory = Path.Combine(folder, path);
			if (!Directory.Exists(directory))
				return new Object[0];
			return Directory.GetFiles(directory).Select(f => new Texture { name = path + "/" + Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Set by the host: the text file that keeps the values between runs, a "key TAB value" line each.
		/// </summary>
		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				values = null;
			}
		}
		static string path;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (var line in File.ReadAllLines(file))
						values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
				}
			}
			return values;
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values().TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value));
		}
	}
}
