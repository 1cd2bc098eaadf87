// STAND-IN FOR THE UNITY PLAYER: NOT UNITY'S API. REGISTERS SCENES BUILT IN CODE, LOADS THEM AND RUNS FRAMES
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		private static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
		private static readonly List<(Object Target, double Time)> Doomed = new List<(Object, double)>();
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Routine> Routines = new List<Routine>();
		internal static Touch[] Touches = new Touch[0];
		internal static KeyCode[] Held = new KeyCode[0];
		internal static KeyCode[] Released = new KeyCode[0];
		internal static bool Building;
		internal static Scene ActiveScene;
		internal static int? Pending;
		internal static double Now;
		internal static int FrameCount;
		internal static int Width = 1280;
		internal static int Height = 720;
		internal static string DataPath = ".";

		//THE FRAME STEP, AS Time.deltaTime
		public static float Step = 0.02f;

		//WHAT A DEVICE WOULD HAVE DONE: SOUNDS, ANIMATIONS, URLS, QUIT, GIZMOS
		public static readonly List<string> Log = new List<string>();

		internal static void Record (string what) { Log.Add(what); }

		//THE LIVE OBJECTS OF THAT NAME, AS THE PLAYER HOLDS THEM
		public static GameObject[] Find (string name) { return Objects.Where(o => o.name == name).ToArray(); }

		//A NEW RUN: NO SCENES, NO OBJECTS, PREFS READ FROM persistentDataPath
		public static void Reset (string persistentDataPath, int screenWidth, int screenHeight)
		{
			Scenes.Clear();
			Unload();
			Log.Clear();
			Now = 0;
			FrameCount = 0;
			Pending = null;
			AudioListener.volume = 1;
			DataPath = persistentDataPath;
			PlayerPrefs.Forget();
			Width = screenWidth;
			Height = screenHeight;
		}

		//IN BUILD ORDER: THE FIRST IS INDEX 0
		public static void AddScene (string name, Action build) { Scenes.Add((name, build)); }

		internal static int IndexOf (string name) { return Scenes.FindIndex(s => s.Name == name); }

		//OBJECTS MADE WHILE BUILDING GET AWAKE AND ONENABLE WHEN THE BUILD IS DONE
		public static void Load (int buildIndex)
		{
			Unload();
			ActiveScene = new Scene { name = Scenes[buildIndex].Name, buildIndex = buildIndex };
			Building = true;
			try
			{
				Scenes[buildIndex].Build();
			}
			finally
			{
				Building = false;
			}
			foreach (GameObject g in Objects.Where(o => !o.transform.parent).ToArray())
			{
				Refresh(g);
			}
		}

		private static void Unload ()
		{
			Objects.ForEach(o => { o.Destroyed = true; o.Components.ForEach(c => c.Destroyed = true); });
			Objects.Clear();
			Routines.Clear();
			Doomed.Clear();
		}

		public static void Frame (params Touch[] touches) { Frame(null, null, touches); }

		//START, FIXEDUPDATE, UPDATE, DUE COROUTINES, DUE DESTROYS, THEN A SCENE LOAD
		public static void Frame (KeyCode[] held, KeyCode[] released, params Touch[] touches)
		{
			Touches = touches ?? new Touch[0];
			Held = held ?? new KeyCode[0];
			Released = released ?? new KeyCode[0];
			FrameCount++;
			// Game time advances by exactly Step each frame, whatever real time passes, unlike the
			// Unity player, where deltaTime follows the real frame time.
			Now = FrameCount * (double)Step;
			MonoBehaviour[] live = Objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).Where(m => m.IsOn).ToArray();
			foreach (MonoBehaviour m in live.Where(m => m.IsOn && !m.Started))
			{
				m.Started = true;
				m.Call("Start", null);
			}
			// FixedUpdate runs once per frame, before Update, with the same step; the Unity player
			// runs it zero or several times per frame on its own fixed timestep.
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour m in live.Where(m => m.IsOn && m.Started))
				{
					m.Call(message, null);
				}
			}
			foreach (Routine r in Routines.ToArray())
			{
				if (!r.Dead && FrameCount >= r.Frame && Now + 1e-6 >= r.Time)
				{
					Advance(r);
				}
			}
			Routines.RemoveAll(r => r.Dead);
			foreach (var d in Doomed.Where(d => Now + 1e-6 >= d.Time).ToArray())
			{
				Doomed.Remove(d);
				Kill(d.Target);
			}
			Touches = new Touch[0];
			if (Pending is int next)
			{
				Pending = null;
				if (next >= 0 && next < Scenes.Count)
				{
					Load(next);
				}
				else
				{
					Console.Error.WriteLine("Scene with build index " + next + " couldn't be loaded because it has not been added to the build settings");
				}
			}
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		//RUNS A COROUTINE TO ITS NEXT YIELD
		internal static void Advance (Routine r)
		{
			if (!r.Body.MoveNext())
			{
				r.Dead = true;
				return;
			}
			r.Time = r.Body.Current is WaitForSeconds w ? Now + w.Seconds : -1;
			r.Frame = FrameCount + 1;
		}

		internal static void Refresh (GameObject g)
		{
			foreach (MonoBehaviour m in g.Components.OfType<MonoBehaviour>().ToArray())
			{
				m.Refresh();
			}
			foreach (Transform child in g.transform.Children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Doom (Object target, float t) { Doomed.Add((target, Now + Math.Max(t, 0))); }

		private static void Kill (Object target)
		{
			if (!target)
			{
				return;
			}
			if (target is GameObject g)
			{
				g.transform.Attach(null);
				MarkTree(g);
				Refresh(g);
			}
			else if (target is Component c)
			{
				c.Destroyed = true;
				c.gameObject.Components.Remove(c);
				(c as MonoBehaviour)?.Refresh();
			}
		}

		private static void MarkTree (GameObject g)
		{
			g.Destroyed = true;
			g.Components.ForEach(c => c.Destroyed = true);
			Objects.Remove(g);
			g.transform.Children.ForEach(c => MarkTree(c.gameObject));
		}
	}
}
