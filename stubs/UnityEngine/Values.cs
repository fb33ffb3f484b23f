// Stand-in for the Unity engine: values, time, input, the application and PlayerPrefs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		/// <summary>
		/// Prints x and y only; Unity's text also includes z.
		/// </summary>
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	// Keeps the Euler angles; nothing here needs more of a rotation.
	public struct Quaternion
	{
		internal Vector3 euler;

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { euler = new Vector3(x, y, z) }; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }

		// Both ends can come out, also when min is above max.
		public static float Range(float min, float max) { return min + (max - min) * random.Next(1000001) / 1000000f; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
	}

	// deltaTime and timeSinceLevelLoad are scaled by timeScale; Engine.Frame sets them.
	public static class Time
	{
		public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum KeyCode { G }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public enum SystemLanguage { English, Japanese, Vietnamese, Unknown }

	public static class Application
	{
		// The machine's UI language, as "Japanese (Japan)" gives Japanese.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				return System.Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0], out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(int index) { Engine.level = index; }
		/// <summary>
		/// A name not in the build list gives -1 and makes the next Engine.Frame throw, where Unity
		/// logs an error and loads nothing.
		/// </summary>
		public static void LoadLevel(string name) { Engine.level = Engine.buildList.FindIndex(s => s.Key == name); }
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }
	}

	// Kept in PlayerPrefs.txt in the working folder, a key and its value a line.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		static string Get(string key) { string value; return prefs.TryGetValue(key, out value) ? value : "0"; }

		static void Set(string key, string value)
		{
			prefs[key] = value;
			// Writes the file on every Set; Unity keeps changes in memory until PlayerPrefs.Save
			// or quit.
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key) { return int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void DeleteAll()
		{
			prefs.Clear();
			File.Delete(file);
		}
	}
}
