// Stand-in for the Unity engine (not Unity's code): the scene, its objects and components, and the
// frame loop that runs the scripts' Start, Update, coroutines and OnGUI, found by name as Unity does.
// Engine is the host's side of it: levels, frames and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> log = new List<string>();
		static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static int frame;

		public static void Register (string name, Action build) {
			levels[name] = build;
		}

		public static void Load (string name) {
			if (!levels.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' is not registered");
				return;
			}
			foreach (GameObject go in scene.ToArray()) {
				go.Remove();
			}
			destroys.Clear();
			Application.loadedLevelName = name;
			levels[name]();
		}

		// Keeps an object out of the scene, to be copied by Instantiate only.
		public static void Prefab (GameObject go) {
			go.Remove();
		}

		// events: the host's UI and trigger events, delivered after the Start pass as Unity's event system does.
		public static void Frame (float step, Action events = null) {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			// Only Start, Update, coroutines and OnGUI run here. Awake, OnEnable, FixedUpdate and
			// LateUpdate are never called, unlike Unity.
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.Active() && !m.started) {
					m.started = true;
					Call(m, "Start");
				}
			}
			if (events != null) {
				try {
					events();
				}
				catch (Exception e) {
					Debug.LogError(e.GetType().Name + ": " + e.Message);
				}
			}
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.Active() && m.started) {
					Call(m, "Update");
				}
			}
			foreach (MonoBehaviour m in Behaviours()) {
				foreach (Routine r in m.routines.ToArray()) {
					if (m.Active() && m.routines.Contains(r) && r.Due()) {
						m.Step(r);
					}
				}
			}
			foreach (MonoBehaviour m in Behaviours()) {
				if (m.Active() && m.started) {
					Call(m, "OnGUI");
				}
			}
			foreach (KeyValuePair<GameObject, float> d in destroys.ToArray()) {
				if (d.Value <= Time.time) {
					destroys.Remove(d);
					d.Key.Remove();
				}
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours () {
			return scene.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Destroy (GameObject go, float t) {
			destroys.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));
		}

		// Calls a script's method by name, public or private; an exception is logged, as Unity does.
		internal static bool Call (object target, string methodName, object arg = null) {
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null) {
				return false;
			}
			Invoke(target, method, arg);
			return true;
		}

		internal static object Invoke (object target, MethodInfo method, object arg) {
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.GetType().Name + " in " + method.Name + ": " + e.InnerException.Message);
			}
			catch (ArgumentException e) {
				Debug.LogError(method.Name + ": " + e.Message);
			}
			return null;
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Only GameObjects can be destroyed in this stub; a component raises InvalidCastException,
		/// whereas Unity removes just that component.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy((GameObject)obj, t);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			return Engine.scene.Find(go => go.name == name && go.activeInHierarchy);
		}

		// Deactivation ends the coroutines of the object and its children, as in Unity.
		public void SetActive (bool value) {
			activeSelf = value;
			if (!value) {
				foreach (MonoBehaviour m in transform.GetComponentsInChildren<MonoBehaviour>()) {
					m.routines.Clear();
				}
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Engine.Call(m, methodName, value);
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				copy.components.Add(c.Clone(copy));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Removal calls no OnDestroy or OnDisable, unlike Unity.
		/// </summary>
		internal void Remove () {
			destroyed = true;
			transform.parent = null;
			Engine.scene.Remove(this);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Remove();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T component = t.gameObject.GetComponent<T>();
				if (component != null) {
					return component;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Inactive children are included here, unlike Unity's default, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children) {
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		internal Component Clone (GameObject owner) {
			// Fields are copied shallowly, so references into the prefab still point at the
			// original objects. Unity instead redirects such references to the copy.
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour m) {
				m.started = false;
				m.routines = new List<Routine>();
			}
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		// Runs the routine at once up to its first yield.
		public void StartCoroutine (string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return;
			}
			// A coroutine starts even on an inactive object, where Unity logs an error and does
			// not start it.
			Routine r = new Routine { name = methodName, body = (IEnumerator)Engine.Invoke(this, method, value) };
			if (r.body != null) {
				routines.Add(r);
				Step(r);
			}
		}

		public void StopCoroutine (string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}

		internal bool Active () {
			return enabled && gameObject.activeInHierarchy;
		}

		internal void Step (Routine r) {
			bool more = false;
			try {
				more = r.body.MoveNext();
			}
			catch (Exception e) {
				Debug.LogError(e.GetType().Name + " in " + r.name + ": " + e.Message);
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait == null ? -1f : Time.time + wait.seconds;
			r.frame = Engine.frame;
		}
	}

	class Routine {
		public string name;
		public IEnumerator body;
		public float resumeAt;
		public int frame;

		// WaitForSeconds resumes once its scaled time has passed, anything else the next frame.
		public bool Due () {
			return resumeAt >= 0f ? Time.time >= resumeAt : Engine.frame > frame;
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Positions are world positions only, so moving a parent leaves its children in place,
		/// unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) {
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}
	}
}
