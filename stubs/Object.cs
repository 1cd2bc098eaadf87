// STAND-IN FOR UNITY: OBJECT, GAMEOBJECT, COMPONENT, BEHAVIOUR, MONOBEHAVIOUR AND TRANSFORM, WRITTEN FROM THE SCRIPTS' CALLS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool Destroyed;
		private string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		//A DESTROYED OBJECT COUNTS AS NULL
		private static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.Destroyed; }
		public static implicit operator bool (Object o) { return Alive(o); }
		public static bool operator == (Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && !Alive(this); }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { Host.Doom(obj, t); }

		//CLONES THE WHOLE OBJECT, FIELDS THAT POINT INSIDE IT POINT TO THE CLONE
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object clone in map.Values)
			{
				if (clone is MonoBehaviour)
				{
					Remap(clone, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Refresh(copy);
			return map[original];
		}

		private static GameObject CloneTree (GameObject g, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name);
			copy.tag = g.tag;
			copy.ActiveSelf = g.activeSelf;
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.Components)
			{
				if (!(c is Transform))
				{
					Component clone = c.CloneFor(copy);
					copy.Components.Add(clone);
					map[c] = clone;
				}
			}
			foreach (Transform child in g.transform.Children)
			{
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		private static void Remap (Object clone, Dictionary<Object, Object> map)
		{
			for (Type t = clone.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(clone);
					// ONLY FIELDS HOLDING A SINGLE OBJECT OR AN OBJECT[] ARE POINTED AT THE CLONE
					// HERE; UNITY ALSO REMAPS REFERENCES KEPT IN LIST FIELDS AND IN NESTED
					// SERIALIZABLE CLASSES
					if (value is Object o && map.TryGetValue(o, out Object mapped))
					{
						f.SetValue(clone, mapped);
					}
					else if (value is Object[] array)
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out Object m))
							{
								copy[i] = m;
							}
						}
						f.SetValue(clone, copy);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		internal bool ActiveSelf = true;
		private readonly Transform ownTransform;

		public GameObject () : this("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.Bind(this);
			Components.Add(ownTransform);
			Host.Objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return ActiveSelf && !Destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (ActiveSelf != value)
			{
				ActiveSelf = value;
				Host.Refresh(this);
			}
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			c.Bind(this);
			Components.Add(c);
			if (c is MonoBehaviour m)
			{
				m.Refresh();
			}
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) { return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.Destroyed); }
		public Component GetComponent (string type) { return Components.FirstOrDefault(c => c.GetType().Name == type && !c.Destroyed); }

		public void SendMessage (string methodName) { SendMessage(methodName, null); }

		//CALLS THE METHOD ON EVERY MONOBEHAVIOUR OF AN ACTIVE OBJECT
		public void SendMessage (string methodName, object value)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (MonoBehaviour m in Components.OfType<MonoBehaviour>().ToArray())
				{
					received |= m.Call(methodName, value);
				}
			}
			if (!received)
			{
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		private GameObject owner;

		internal void Bind (GameObject g) { owner = g; }

		internal virtual Component CloneFor (GameObject g)
		{
			// MEMBERWISECLONE COPIES EVERY FIELD, PRIVATE UNSERIALIZED ONES TOO, AND LEAVES THE
			// CLONE SHARING THE SAME LISTS AND NON-OBJECT ARRAYS AS THE ORIGINAL; UNITY'S
			// INSTANTIATE COPIES ONLY SERIALIZED FIELDS, GIVES THE CLONE ITS OWN ARRAYS AND LISTS,
			// AND LEAVES OTHER FIELDS AT THEIR INITIAL VALUES
			var c = (Component)MemberwiseClone();
			c.owner = g;
			return c;
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public Component GetComponent (Type type) { return owner.GetComponent(type); }
		public Component GetComponent (string type) { return owner.GetComponent(type); }
		public void SendMessage (string methodName) { owner.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour m)
				{
					m.Refresh();
				}
			}
		}
	}

	public sealed class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal bool Awoken;
		internal bool IsOn;
		internal bool Started;

		internal override Component CloneFor (GameObject g)
		{
			var m = (MonoBehaviour)base.CloneFor(g);
			m.Awoken = m.IsOn = m.Started = false;
			return m;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var r = new Routine(this, routine);
			Host.Advance(r);
			if (!r.Dead)
			{
				Host.Routines.Add(r);
			}
			// THIS COROUTINE IS EMPTY AND NOT TIED TO THE ROUTINE, UNLIKE UNITY'S, WHICH
			// STOPCOROUTINE CAN USE TO STOP THAT ROUTINE
			return new Coroutine();
		}

		//AWAKE ONCE WHEN FIRST ACTIVE, ONENABLE AND ONDISABLE AS IT TURNS ON AND OFF
		internal void Refresh ()
		{
			if (Host.Building)
			{
				return;
			}
			if (!Awoken && !Destroyed && gameObject.activeInHierarchy)
			{
				Awoken = true;
				Call("Awake", null);
			}
			bool live = !Destroyed && gameObject.activeInHierarchy;
			bool on = live && enabled && Awoken;
			if (on != IsOn)
			{
				IsOn = on;
				Call(on ? "OnEnable" : "OnDisable", null);
			}
			if (!live)
			{
				Host.Routines.ForEach(r => r.Dead |= r.Owner == this);
			}
		}

		//FINDS THE MESSAGE BY NAME, PUBLIC OR NOT; A COROUTINE MESSAGE IS STARTED
		internal bool Call (string methodName, object value)
		{
			MethodInfo method = Find(methodName, value == null ? 0 : 1) ?? (value == null ? Find(methodName, 1) : Find(methodName, 0));
			if (method == null)
			{
				return false;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			object result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			if (result is IEnumerator routine)
			{
				StartCoroutine(routine);
			}
			return true;
		}

		private MethodInfo Find (string methodName, int parameters)
		{
			var key = (GetType(), methodName, parameters);
			if (!Methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length == parameters);
				}
				Methods[key] = method;
			}
			return method;
		}
	}

	internal sealed class Routine
	{
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Body;
		internal bool Dead;
		internal int Frame;
		internal double Time = -1;

		internal Routine (MonoBehaviour owner, IEnumerator body)
		{
			Owner = owner;
			Body = body;
		}
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }
		private Quaternion localRotationValue = Quaternion.identity;
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = Quaternion.Normalize(value); } }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				Attach(value);
				position = p;
				rotation = r;
				Vector3 ps = value ? value.lossyScale : Vector3.one;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
				Host.Refresh(gameObject);
			}
		}

		internal void Attach (Transform newParent)
		{
			parentTransform?.Children.Remove(this);
			parentTransform = newParent;
			newParent?.Children.Add(this);
		}

		public Vector3 lossyScale { get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; } }

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set
			{
				if (!parentTransform)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 s = parentTransform.lossyScale;
				localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return Children.Count; } }

		public Transform GetChild (int index) { return Children[index]; }
		/// <summary>
		/// ONLY A DIRECT CHILD WITH EXACTLY THIS NAME MATCHES; UNITY ALSO TAKES A PATH SUCH AS
		/// "A/B" AND WALKS DOWN THE HIERARCHY
		/// </summary>
		public Transform Find (string n) { return Children.FirstOrDefault(c => c.name == n); }
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void LookAt (Transform target) { LookAt(target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		//THE BOX OF A UNIT CUBE UNDER THIS TRANSFORM
		internal Bounds UnitCubeBounds ()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
				min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
				max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
			}
			return new Bounds((min + max) / 2, max - min);
		}
	}
}
