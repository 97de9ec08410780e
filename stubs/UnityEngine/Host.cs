// Stand-in for the Unity player loop, on the host's side: the scene and prefab registries, frames,
// the pointer, keys and typed text. No file of src/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> ();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Tuple<MonoBehaviour, IEnumerator>> coroutines = new List<Tuple<MonoBehaviour, IEnumerator>> ();
		static readonly Dictionary<GameObject, float> dying = new Dictionary<GameObject, float> ();
		static readonly HashSet<Component> started = new HashSet<Component> ();
		internal static string level;
		internal static KeyCode? key;
		internal static string typed = string.Empty;
		internal static Vector3 pointer;
		static bool pressed, released;
		static GameObject target;

		public static void Press (float x, float y)
		{
			Move (x, y);
			pressed = true;
		}

		public static void Move (float x, float y)
		{
			pointer = new Vector3 (x, y, 0);
		}

		public static void Release (float x, float y)
		{
			Move (x, y);
			released = true;
		}

		public static void Key (KeyCode code)
		{
			key = code;
		}

		public static void Type (string text)
		{
			typed = text;
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds;
			if (pressed) {
				target = Hit ();
				Send (target, "OnMouseDown");
			} else if (target != null) {
				Send (target, "OnMouseDrag");
			}
			if (released) {
				Send (target, "OnMouseUp");
				if (target != null && Hit () == target)
					Send (target, "OnMouseUpAsButton");
				target = null;
			}
			pressed = released = false;
			foreach (GameObject obj in objects.ToArray ())
				foreach (Component component in obj.components.ToArray ())
					if (component is MonoBehaviour behaviour && behaviour.enabled && obj.activeInHierarchy) {
						if (started.Add (behaviour))
							Send (behaviour, "Start");
						Send (behaviour, "Update");
					}
			// A yielded WWW blocks the frame for up to the frame's length, and a coroutine ends
			// here only once its object leaves the scene; Unity never blocks on it and also stops
			// the coroutines of a deactivated object.
			foreach (var routine in coroutines.ToArray ())
				if (!(routine.Item2.Current is WWW www) || www.Done (seconds))
					if (!objects.Contains (routine.Item1.gameObject) || !routine.Item2.MoveNext ())
						coroutines.Remove (routine);
			foreach (GameObject obj in dying.Keys.ToArray ())
				if ((dying [obj] -= seconds) < 0)
					Remove (obj);
			if (level != null) {
				foreach (GameObject obj in objects.ToArray ())
					if (!obj.keep && obj.transform.parent == null)
						Remove (obj);
				Console.WriteLine ("scene: " + level);
				string name = level;
				level = null;
				scenes [name] ();
			}
			key = null;
			typed = string.Empty;
		}

		public static void Quit ()
		{
			PlayerPrefs.Save ();
			PlayerPrefs.prefs = null;
		}

		internal static void Destroy (GameObject obj, float seconds)
		{
			dying [obj] = dying.TryGetValue (obj, out float left) ? Math.Min (left, seconds) : seconds;
		}

		static void Remove (GameObject obj)
		{
			dying.Remove (obj);
			objects.Remove (obj);
			started.ExceptWith (obj.components);
			obj.transform.parent = null;
			foreach (Transform child in obj.transform.children.ToArray ())
				Remove (child.gameObject);
		}

		static GameObject Hit ()
		{
			GameObject hit = null;
			foreach (GameObject obj in objects) {
				BoxCollider2D box = obj.GetComponent<BoxCollider2D> ();
				Vector3 at = obj.transform.position;
				if (box != null && box.enabled && obj.activeInHierarchy && Math.Abs (pointer.x - at.x) <= box.size.x / 2
				    && Math.Abs (pointer.y - at.y) <= box.size.y / 2 && (hit == null || at.z <= hit.transform.position.z))
					hit = obj;
			}
			return hit;
		}

		internal static void Send (GameObject obj, string message)
		{
			if (obj != null)
				foreach (Component component in obj.components.ToArray ())
					if (component is MonoBehaviour)
						Send (component, message);
		}

		internal static void Send (Component component, string message)
		{
			// An exception from a script leaves Frame and skips the rest of that frame; Unity logs
			// it and goes on with the other scripts.
			try {
				component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)?.Invoke (component, null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
