// STAND-IN FOR UNITY: INPUT, TIME, SCREEN, PHYSICS RAYS, PREFS, JSON, APPLICATION, SCENES AND ATTRIBUTES, WRITTEN FROM THE SCRIPTS' CALLS
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		A = 97,
		B = 98
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	//THE TOUCHES AND KEYS OF THE CURRENT FRAME
	public static class Input
	{
		public static int touchCount { get { return Host.Touches.Length; } }
		public static Touch GetTouch (int index) { return Host.Touches[index]; }
		public static bool GetKey (KeyCode key) { return Host.Held.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return Host.Released.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.Step; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.Width; } }
		public static int height { get { return Host.Height; } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds (float seconds)
		{
			Seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute (string header)
		{
			this.header = header;
		}

		public int order { get; set; }
	}

	public static class Physics
	{
		//NEAREST ENABLED COLLIDER OF AN ACTIVE OBJECT WHOSE BOX THE RAY MEETS
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			foreach (GameObject g in Host.Objects.Where(o => o.activeInHierarchy).ToArray())
			{
				foreach (Collider c in g.Components.OfType<Collider>().Where(c => c.enabled && !c.Destroyed))
				{
					// Each collider is tested here only as its axis-aligned world bounds box,
					// unlike Unity, which casts against the collider's own shape, so a rotated box
					// or a sphere is hit anywhere inside its bounding box.
					float enter = Enter(ray, c.bounds);
					if (enter >= 0 && enter <= best)
					{
						best = enter;
						hitInfo = new RaycastHit { collider = c, distance = enter, point = ray.origin + ray.direction * enter };
					}
				}
			}
			return hitInfo.collider != null;
		}

		private static float Enter (Ray ray, Bounds box)
		{
			float near = float.MinValue;
			float far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i];
				float d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < box.min[i] || o > box.max[i])
					{
						return -1;
					}
					continue;
				}
				float t1 = (box.min[i] - o) / d;
				float t2 = (box.max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	//KEPT IN persistentDataPath, READ BACK BY A LATER RUN
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (string[] line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
						{
							prefs[line[0]] = line[1] == "i" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
						}
					}
				}
				return prefs;
			}
		}

		internal static void Forget () { prefs = null; }

		public static int GetInt (string key, int defaultValue) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt (string key, int value) { Prefs[key] = value; }
		public static void SetFloat (string key, float value) { Prefs[key] = value; }
		public static bool HasKey (string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll () { Prefs.Clear(); }

		public static void Save ()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	//PUBLIC FIELDS ONLY; BROKEN TEXT THROWS ArgumentException
	public static class JsonUtility
	{
		/// <summary>
		/// IncludeFields adds public fields to the public properties System.Text.Json already
		/// handles, so public properties are written and read here too, unlike Unity's JsonUtility,
		/// which takes serializable fields only.
		/// </summary>
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }

		public static T FromJson<T> (string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, Options);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Host.DataPath; } }
		/// <summary>
		/// OpenURL and Quit only add a line to the host's log here, while a Unity player opens the
		/// address or closes the application.
		/// </summary>
		public static void OpenURL (string url) { Host.Record("OpenURL " + url); }
		public static void Quit () { Host.Record("Quit"); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	//THE LOAD HAPPENS AT THE END OF THE FRAME
	public static class SceneManager
	{
		public static Scene GetActiveScene () { return Host.ActiveScene; }
		public static void LoadScene (int sceneBuildIndex) { Host.Pending = sceneBuildIndex; }
		public static void LoadScene (string sceneName) { Host.Pending = Host.IndexOf(sceneName); }
	}
}
