// Stand-in for the Unity engine: values, settings, input, time and chance.
using System.Collections.Generic;

namespace UnityEngine {

	public record struct Vector2(float x, float y) {

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	/// <summary>
	/// Equality here is exact, unlike Unity, where == on Vector3 treats vectors that differ by a
	/// tiny amount as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion { public static Quaternion identity; }

	public record struct Color(float r, float g, float b, float a) {

		public static Color cyan => new Color(0, 1, 1, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {

		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) ? (string)v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Input {

		internal static bool tapped;

		public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
	}

	public static class Time { public static float deltaTime { get; internal set; } }

	public static class Random {

		static System.Random random = new System.Random();

		/// <summary>
		/// The float Range here can never return max, unlike Unity, where max is included.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application {

		// There is no store app here: the address is printed.
		public static void OpenURL(string url) => System.Console.WriteLine("opens " + url);
	}
}
