// The engine stand-in, not the game engine: the engine's names and signatures for exactly the members that src/
// and player/ call, doing for them what the engine does. EngineHost is its own class: the host's part (frames,
// keys, clock). No rendering, layout or art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Clones get no Awake call here, unlike Unity, which calls Awake on the components of an
		/// instantiated active object.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			GameObject tempCopy = ((GameObject)(Object)original).copy ();
			tempCopy.name = original.name + "(Clone)";
			return (T)(Object)tempCopy;
		}

		/// <summary>
		/// The object is removed at once here; Unity only destroys it after the current Update
		/// loop.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject tempObject = obj as GameObject;
			if (tempObject) {
				tempObject.transform.SetParent (null);
				EngineHost.roots.Remove (tempObject);
				tempObject.markDestroyed ();
			}
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			EngineHost.roots.Add (this);
		}

		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Awake runs even when the object is inactive, whereas Unity waits until the object is
		/// active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T tempComponent = new T ();
			tempComponent.gameObject = this;
			components.Add (tempComponent);
			EngineHost.call (tempComponent, "Awake");
			return tempComponent;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component tempComponent in components) {
				if (tempComponent is T) {
					return (T)tempComponent;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component {
			T[] tempFound = GetComponentsInChildren<T> ();
			return tempFound.Length > 0 ? tempFound[0] : null;
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component {
			List<T> tempFound = new List<T> ();
			collect (tempFound, includeInactive);
			return tempFound.ToArray ();
		}

		void collect<T> (List<T> found, bool includeInactive) where T : Component {
			if (!includeInactive && !active) {
				return;
			}
			foreach (Component tempComponent in components) {
				if (tempComponent is T) {
					found.Add ((T)tempComponent);
				}
			}
			foreach (Transform tempChild in transform.children) {
				tempChild.gameObject.collect (found, includeInactive);
			}
		}

		public static GameObject Find (string name) {
			foreach (GameObject tempObject in EngineHost.activeObjects ()) {
				if (tempObject.name == name) {
					return tempObject;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return EngineHost.activeObjects ().FindAll (o => o.tag == tag).ToArray ();
		}

		internal GameObject copy () {
			GameObject tempCopy = new GameObject (name);
			tempCopy.tag = tag;
			tempCopy.active = active;
			foreach (Component tempComponent in components) {
				Component tempClone = tempComponent.clone ();
				tempClone.gameObject = tempCopy;
				tempCopy.components.Add (tempClone);
			}
			foreach (Transform tempChild in transform.children) {
				tempChild.gameObject.copy ().transform.SetParent (tempCopy.transform);
			}
			return tempCopy;
		}

		internal void markDestroyed () {
			destroyed = true;
			foreach (Transform tempChild in transform.children) {
				tempChild.gameObject.markDestroyed ();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return gameObject.GetComponentInChildren<T> ();
		}

		internal virtual Component clone () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform p) {
			if (parent != null) {
				parent.children.Remove (this);
			}
			EngineHost.roots.Remove (gameObject);
			parent = p;
			if (p != null) {
				p.children.Add (this);
			} else if (!gameObject.destroyed) {
				EngineHost.roots.Add (gameObject);
			}
		}
	}

	public class Behaviour : Component {
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine tempCoroutine = new Coroutine { owner = this, routine = routine, resumeAt = EngineHost.time };
			EngineHost.coroutines.Add (tempCoroutine);
			return tempCoroutine;
		}

		public void StopAllCoroutines () {
			EngineHost.coroutines.RemoveAll (c => c.owner == this);
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Sprite : Object {
	}

	public static class Resources {
		/// <summary>
		/// This always returns null; Unity loads the asset found at path.
		/// </summary>
		public static T Load<T> (string path) where T : Object {
			return null;
		}
	}

	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return EngineHost.keysDown.Contains (key);
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1080;

		/// <summary>
		/// The width changes at once; Unity applies a new resolution only once the current frame
		/// has finished.
		/// </summary>
		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
		}
	}

	public static class Application {
		/// <summary>
		/// The URL is only printed, not opened as in Unity.
		/// </summary>
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this process, unlike Unity, which keeps them on disk.
		/// </summary>
		static Dictionary<string, string> values = new Dictionary<string, string> ();

		public static string GetString (string key) {
			return values.TryGetValue (key, out string tempValue) ? tempValue : string.Empty;
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return File.ReadAllText ("/etc/machine-id").Trim (); } }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Mathf {
		public static float Pow (float f, float p) {
			return (float)Math.Pow (f, p);
		}
	}

	// The host's part: runs frames on a fixed clock, presses keys, and starts a scene anew.
	public static class EngineHost {
		const float frameSeconds = 0.02f;
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<KeyCode> keysDown = new List<KeyCode> ();
		static List<KeyCode> keysPressed = new List<KeyCode> ();
		internal static float time;

		public static IEnumerable<GameObject> rootObjects { get { return roots.ToArray (); } }

		public static void pressKey (KeyCode key) {
			keysPressed.Add (key);
		}

		static void frame () {
			keysDown = keysPressed;
			keysPressed = new List<KeyCode> ();
			foreach (GameObject tempObject in activeObjects ()) {
				foreach (Component tempComponent in tempObject.components.ToArray ()) {
					MonoBehaviour tempBehaviour = tempComponent as MonoBehaviour;
					if (tempBehaviour != null && !tempBehaviour.started) {
						tempBehaviour.started = true;
						call (tempBehaviour, "Start");
					}
					if (tempBehaviour != null && !tempObject.destroyed) {
						call (tempBehaviour, "Update");
					}
				}
			}
			foreach (Coroutine tempCoroutine in coroutines.ToArray ()) {
				if (tempCoroutine.resumeAt > time || !coroutines.Contains (tempCoroutine)) {
					continue;
				}
				if (!tempCoroutine.owner.gameObject.activeInHierarchy || !tempCoroutine.routine.MoveNext ()) {
					coroutines.Remove (tempCoroutine);
				} else {
					WaitForSeconds tempWait = tempCoroutine.routine.Current as WaitForSeconds;
					tempCoroutine.resumeAt = time + (tempWait != null ? tempWait.seconds : 0f);
				}
			}
			keysDown = new List<KeyCode> ();
			time += frameSeconds;
		}

		// Runs one frame, then more until no coroutine waits.
		public static void runUntilIdle () {
			do {
				frame ();
			} while (coroutines.Count > 0);
		}

		// A new, empty scene: objects, coroutines, keys, clock and screen width as at the app's start; PlayerPrefs stay.
		public static void reset () {
			foreach (GameObject tempObject in roots.ToArray ()) {
				Object.Destroy (tempObject);
			}
			coroutines.Clear ();
			keysPressed.Clear ();
			Screen.SetResolution (1080, 1920, true);
			time = 0f;
		}

		internal static List<GameObject> activeObjects () {
			List<GameObject> tempFound = new List<GameObject> ();
			foreach (GameObject tempRoot in roots.ToArray ()) {
				addActive (tempRoot, tempFound);
			}
			return tempFound;
		}

		static void addActive (GameObject o, List<GameObject> found) {
			if (o.activeSelf) {
				found.Add (o);
				foreach (Transform tempChild in o.transform.children) {
					addActive (tempChild.gameObject, found);
				}
			}
		}

		internal static void call (Component target, string method) {
			System.Reflection.MethodInfo tempMethod = target.GetType ().GetMethod (method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (tempMethod != null) {
				tempMethod.Invoke (target, null);
			}
		}
	}
}
