// Stand-in for the Unity engine (UnityEngine): values, time, randomness, logging, saved settings,
// resources, audio (no sound: a clip played is logged by name), and plain components for the
// camera, renderers, 2D colliders and animations. Not the engine.
using System;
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// Zero comes back only when the length is exactly 0 in this stub, while Unity's normalized
		/// also gives zero for lengths below a tiny epsilon.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
	}

	public static class Time
	{
		/// <summary>
		/// The frame's time step times timeScale, so a time scale of 0 freezes what uses it.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// Built on NextDouble, this never reaches 1, unlike Unity's Random.value, whose range
		/// includes 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}

	/// <summary>
	/// Kept in a file, written on every change, so settings and totals last between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}

		static void Set(string key, string value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		static string Get(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : null;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Get(key) == null ? defaultValue : float.Parse(Get(key), CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Get(key) == null ? defaultValue : int.Parse(Get(key), CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}
	}

	public static class Application
	{
		/// <summary>
		/// This stub only logs the address, where Unity would open it in the browser or the
		/// platform's handler.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("[Application] opening " + url);
		}
	}

	/// <summary>
	/// Text files from the Resources folder beside the program.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// Only a TextAsset read from a .txt file can load here, and any other type gives null,
		/// whereas Unity's Resources.Load loads any asset type from the Resources folders.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return systemTypeInstance == typeof(TextAsset) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool playOnAwake = true;
		public bool loop;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying)
				Debug.Log("[sound] playing " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				Debug.Log("[sound] " + clip.name + " at volume " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null)
				Debug.Log("[sound] " + clip.name + " at " + position);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// This stub animates nothing and always returns true, while Unity's Play returns false
		/// when there is no animation to play.
		/// </summary>
		public bool Play()
		{
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		internal Collision2D(Vector3 normal)
		{
			contacts = new[] { new ContactPoint2D { normal = normal } };
		}

		public ContactPoint2D[] contacts { get; private set; }
	}
}
