// Stand-in for the Unity engine: a plain scene of game objects and components, enough for the
// game's scripts to run without Unity. Object and GameObject; the rest of the engine API that the
// scripts call is in the other files of this folder.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A scene of game objects held in one static list, with Unity-like null checks, destruction,
	/// copying, component lookup and Awake calls.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return (object)this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal virtual void OnDestroyed()
		{
			destroyed = true;
		}

		/// <summary>
		/// Destruction happens at once here, unlike Unity, which destroys the object after the
		/// current frame's update.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!IsNull(o))
			{
				o.OnDestroyed();
			}
		}

		public static Object Instantiate(Object original)
		{
			// Only game objects can be copied in this stub, and any other object fails the cast;
			// Unity can also instantiate a component.
			GameObject copy = GameObject.Copy((GameObject)original);
			copy.Awaken();
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = GameObject.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awaken();
			return copy;
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.InScene())
			{
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		/// <summary>
		/// In the scene: not destroyed, and active with all its parents.
		/// </summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return !destroyed && active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		internal static List<GameObject> InScene()
		{
			return all.FindAll(go => go.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					found.Add((T)c);
				}
			}
			// Inactive children are collected too, unlike Unity, whose GetComponentsInChildren
			// skips them by default.
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found);
			}
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
			{
				Awaken();
			}
			return component;
		}

		/// <summary>
		/// Awake is deferred while an object is inactive, and runs once it becomes active.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			Awaken();
		}

		internal void Awaken()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
			{
				if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					behaviour.Send("Awake");
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return InScene().Find(go => go.tag == tag);
		}

		internal override void OnDestroyed()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.OnDestroyed();
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			transform.parent = null;
			all.Remove(this);
			destroyed = true;
		}

		/// <summary>
		/// Copies the object with its children and components. Public fields are copied, and those
		/// that point inside the copied tree are pointed at the copy, as Unity does.
		/// </summary>
		private GameObject Clone(Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name, where Unity appends "(Clone)".
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components.GetRange(1, components.Count - 1))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
			{
				Transform childCopy = child.gameObject.Clone(map).transform;
				childCopy.parent = copy.transform;
				childCopy.localPosition = child.localPosition;
			}
			return copy;
		}

		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = original.Clone(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform)
				{
					continue;
				}
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsNotSerialized)
					{
						continue;
					}
					object value = f.GetValue(pair.Key);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
					{
						value = mapped;
					}
					f.SetValue(pair.Value, value);
				}
			}
			return copy;
		}
	}
}
