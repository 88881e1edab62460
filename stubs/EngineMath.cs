// Stand-in for the game engine (its 4.x scripting API): vectors, maths, random numbers, time,
// input, screen, application, logging and saved preferences. Only what the game's scripts, the
// start and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized
		{
			get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random mRandom = new System.Random(0);

		/// <summary>Seeds the generator; the host sets it for a repeatable run.</summary>
		public static int seed { set { mRandom = new System.Random(value); } }

		public static int Range(int min, int max)
		{
			return max <= min ? min : mRandom.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)mRandom.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> mKeysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		/// <summary>The phone's tilt; the host sets it.</summary>
		public static Vector3 acceleration { get; set; }

		public static bool GetKeyDown(KeyCode key) { return mKeysDown.Contains(key); }

		/// <summary>The host presses a key for the next frame only.</summary>
		public static void PressKey(KeyCode key) { mKeysDown.Add(key); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size. Unity reports the real screen's pixels.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>Set by Quit; the host stops its loop when it sees it.</summary>
		public static bool isQuitRequested { get; internal set; }

		public static void Quit() { isQuitRequested = true; }
	}

	/// <summary>Log lines are dropped: the start prints what the screens show instead.</summary>
	public static class Debug
	{
		public static void Log(object message) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// Saved preferences: kept in memory, and written to a file after each change once the host
	/// has named one with UseFile, so that the next run sees them.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> mValues = new Dictionary<string, string>();
		static string mFile;

		public static void UseFile(string path)
		{
			mFile = path;
			mValues.Clear();
			if (path != null && File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
						mValues[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return mValues.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string v;
			return mValues.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static void DeleteAll()
		{
			mValues.Clear();
			Save();
		}

		public static void Save()
		{
			if (mFile == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in mValues)
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(mFile, lines);
		}

		static void Set(string key, string value)
		{
			mValues[key] = value;
			Save();
		}
	}
}
