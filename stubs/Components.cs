// STAND-IN FOR UNITY: CAMERA, COLLIDERS, RENDERERS, PHYSICS BODIES, SOUND, ANIMATION AND EFFECTS, WRITTEN FROM THE SCRIPTS' CALLS
// NOTHING IS RENDERED, SIMULATED OR HEARD: WHAT NEEDS A DEVICE IS ONLY RECORDED IN Host.Log
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	//ORTHOGRAPHIC FROM ITS TRANSFORM, orthographicSize HALF THE HEIGHT OF ITS RECT ON THE SCREEN
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		private Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		private float PixelsPerUnit { get { return PixelRect.height / (2 * orthographicSize); } }

		/// <summary>
		/// Always orthographic here; Unity's cameras default to perspective, where a point's screen
		/// position also depends on its depth.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			Vector2 c = PixelRect.center;
			return new Vector3(c.x + Vector3.Dot(d, transform.right) * PixelsPerUnit, c.y + Vector3.Dot(d, transform.up) * PixelsPerUnit, Vector3.Dot(d, transform.forward));
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector2 c = PixelRect.center;
			return transform.position + transform.right * ((position.x - c.x) / PixelsPerUnit) + transform.up * ((position.y - c.y) / PixelsPerUnit) + transform.forward * position.z;
		}

		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			Rect p = PixelRect;
			return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			Rect p = PixelRect;
			return ScreenToWorldPoint(new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z));
		}

		public Ray ScreenPointToRay (Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward); }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// A unit cube taken from the transform whatever the collider, unlike Unity, which gives
		/// the bounds of the collider's real shape.
		/// </summary>
		public Bounds bounds { get { return transform.UnitCubeBounds(); } }
	}

	public class Collision
	{
		public Collision (Collider other)
		{
			collider = other;
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Renderer : Component
	{
		private Material own;

		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return transform.UnitCubeBounds(); } }

		public Material material
		{
			get { return own ?? (own = new Material()); }
			set { own = value; }
		}

		internal override Component CloneFor (GameObject g)
		{
			var r = (Renderer)base.CloneFor(g);
			r.own = own?.Copy();
			return r;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		private readonly System.Collections.Generic.Dictionary<string, Vector2> offsets = new System.Collections.Generic.Dictionary<string, Vector2>();

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset (string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0); }

		internal Material Copy ()
		{
			var m = new Material { color = color, mainTexture = mainTexture, name = name };
			foreach (var pair in offsets)
			{
				m.offsets[pair.Key] = pair.Value;
			}
			return m;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	//NO SIMULATION: KEEPS WHAT IS SET
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle { get; set; }
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float rpm { get; set; }

		//ITS TRANSFORM'S POSE TURNED BY THE STEER ANGLE
		public void GetWorldPose (out Vector3 pos, out Quaternion quat)
		{
			// Unity also adds suspension travel and the wheel's spin to this pose; the stub
			// ignores both.
			pos = transform.position;
			quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Host.Record("Play " + name);
		}

		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip, float volumeScale = 1) { Host.Record("PlayOneShot " + name + " " + clip?.name); }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; } = new AnimationClip();

		/// <summary>
		/// Always returns true and plays nothing, unlike Unity, which returns false when there is
		/// no animation to play.
		/// </summary>
		public bool Play ()
		{
			Host.Record("Animation " + name);
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawCube (Vector3 center, Vector3 size) { Host.Record("DrawCube " + center + " " + size); }
		public static void DrawLine (Vector3 from, Vector3 to) { Host.Record("DrawLine " + from + " " + to); }
	}
}
