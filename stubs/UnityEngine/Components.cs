// Stand-in for the Unity engine: the components that the scripts use (behaviours with Awake,
// Start, Update and coroutines; transforms; renderers; a perspective camera; GUI textures; box
// colliders for raycasts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public Camera camera
		{
			get { return gameObject.camera; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		internal override void OnDestroyed()
		{
			gameObject.components.Remove(this);
			destroyed = true;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		private readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		/// <summary>
		/// Calls a message method such as Awake or Update if the script has one.
		/// </summary>
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Resume(routine);
		}

		private void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				// Only a WaitForSeconds delays the next step here. Any other yielded value,
				// including a nested routine, resumes at the next step without waiting for it.
				// Unity, by contrast, waits for a yielded coroutine to finish.
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0f : wait.seconds)));
			}
		}

		internal void StepRoutines()
		{
			foreach (KeyValuePair<IEnumerator, float> routine in routines.ToArray())
			{
				if (routine.Value <= Time.time)
				{
					routines.Remove(routine);
					Resume(routine.Key);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// A plain field, not combined with the parent's rotation, unlike Unity, whose rotation is
		/// the world rotation through all parents.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// World position: the parents' positions added up (their rotation and scale are left out).
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.name == childName);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}

	/// <summary>
	/// An axis-aligned box around the object's position, in world units, that Physics.Raycast hits.
	/// </summary>
	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		private float TanHalfFov
		{
			get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); }
		}

		private float Aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			float x = (screenPoint.x / Screen.width * 2f - 1f) * TanHalfFov * Aspect;
			float y = (screenPoint.y / Screen.height * 2f - 1f) * TanHalfFov;
			Quaternion r = transform.rotation;
			return new Ray(transform.position, r * Vector3.forward + r * Vector3.right * x + r * Vector3.up * y);
		}

		public Vector3 WorldToScreenPoint(Vector3 worldPoint)
		{
			Vector3 d = worldPoint - transform.position;
			Quaternion r = transform.rotation;
			float z = Vector3.Dot(d, r * Vector3.forward);
			float x = Vector3.Dot(d, r * Vector3.right) / (z * TanHalfFov * Aspect);
			float y = Vector3.Dot(d, r * Vector3.up) / (z * TanHalfFov);
			return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, z);
		}
	}
}
