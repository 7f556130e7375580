// Stand-in for the Unity engine: time, input, screen, random numbers, logging and raycasts, with
// the frame loop and input state that a host drives in Unity's place.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }

		/// <summary>
		/// Runs one frame: Start for scripts new to the scene, then Update, then the coroutines
		/// whose wait is over. Called by the host.
		/// </summary>
		public static void Frame(float seconds)
		{
			deltaTime = seconds;
			time += seconds;
			Object[] behaviours = Object.FindSceneObjectsOfType(typeof(MonoBehaviour));
			foreach (MonoBehaviour b in behaviours)
			{
				if (b && !b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b)
				{
					b.Send("Update");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				b.StepRoutines();
			}
			Input.EndFrame();
		}
	}

	public static class Input
	{
		private static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		private static float scroll;

		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButton(int button)
		{
			return held[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up[button];
		}

		public static float GetAxis(string axis)
		{
			return axis == "Mouse ScrollWheel" ? scroll : 0f;
		}

		/// <summary>
		/// Host input: presses or releases a button for the next frame.
		/// </summary>
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed != held[button])
			{
				(pressed ? down : up)[button] = true;
			}
			held[button] = pressed;
		}

		/// <summary>
		/// Host input: the scroll wheel's movement for the next frame.
		/// </summary>
		public static void SetScroll(float amount)
		{
			scroll = amount;
		}

		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			scroll = 0f;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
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
			Console.Error.WriteLine(message);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box collider in the scene that the ray enters.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Object o in Object.FindSceneObjectsOfType(typeof(BoxCollider)))
			{
				BoxCollider box = (BoxCollider)o;
				Vector3 min = box.transform.position - box.size / 2f, max = box.transform.position + box.size / 2f;
				float enter = 0f, exit = float.MaxValue;
				float[] o3 = { origin.x, origin.y, origin.z }, d3 = { direction.x, direction.y, direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++)
				{
					float t1 = (lo[i] - o3[i]) / d3[i], t2 = (hi[i] - o3[i]) / d3[i];
					if (float.IsNaN(t1) || float.IsNaN(t2))
					{
						continue;
					}
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.point = origin + direction * enter;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}
}
