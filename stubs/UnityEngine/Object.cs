// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string _name = "";

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		// Unity's "is alive" test: a destroyed object counts as null.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj) {
			if (obj) Host.destroyLater.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			Host.DestroyNow(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.keepOnLoad = true;
		}

		/// <summary>
		/// Only components are searched, so GameObject or another non-component type gives an empty
		/// array, whereas Unity returns the loaded objects of that type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original) {
			return Host.Instantiate(original);
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.transform; }
		}

		public override string name {
			get { return ReferenceEquals(go, null) ? base.name : go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;
		internal bool running;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (Host.building || ReferenceEquals(go, null) || !awoken || !go.activeInHierarchy) return;
				if (value && !running) {
					running = true;
					Host.Call(this, "OnEnable");
				} else if (!value && running) {
					running = false;
					Host.Call(this, "OnDisable");
				}
			}
		}

		internal void SetEnabledRaw(bool value) {
			_enabled = value;
		}
	}

	public class MonoBehaviour : Behaviour {

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Host.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Host.Call(this, methodName, value, true) as IEnumerator;
			if (routine == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine co in Host.coroutines) {
				if (co.owner == (object)this && co.routine == routine) co.done = true;
			}
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine co in Host.coroutines) {
				if (co.owner == (object)this && co.methodName == methodName) co.done = true;
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool _active = true;
		Transform _transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			Host.roots.Add(this);
			_transform = new Transform();
			Attach(_transform);
		}

		public Transform transform {
			get { return _transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return _active; }
		}

		public bool activeInHierarchy {
			get {
				if (!_active) return false;
				Transform p = _transform.parentRaw;
				return ReferenceEquals(p, null) || p.go.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Host.ActiveChanged(this, was);
		}

		internal void SetActiveRaw(bool value) {
			_active = value;
		}

		internal void Attach(Component c) {
			c.go = this;
			components.Add(c);
			Host.components.Add(c);
			if (Host.building) Host.buildList.Add(c);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (components.Find(c => req.m_Type0.IsInstanceOfType(c)) == null) AddComponent(req.m_Type0);
			}
			Component added = (Component)Activator.CreateInstance(type, true);
			Attach(added);
			if (!Host.building && activeInHierarchy) Host.Awaken(added);
			return added;
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		// Every caller passes DontRequireReceiver: a message nobody receives is dropped silently.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName, value, value != null);
			}
		}

		public static GameObject Find(string name) {
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Host.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && !ReferenceEquals(t, null) && t.go.name == parts[i]) {
					t = t.parentRaw;
					i--;
				}
				if (i < 0 && (!fromRoot || ReferenceEquals(t, null))) return go;
			}
			return null;
		}

		/// <summary>
		/// Any tag string works here, and an unknown one gives an empty array, whereas Unity throws
		/// for a tag not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.AllObjects()) {
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentRaw;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentRaw; }
			// Only the hierarchy changes here. localPosition and localScale stay as they were, so
			// the world position can move, whereas Unity's parent setter keeps the world position.
			set {
				if (ReferenceEquals(value, parentRaw)) return;
				bool was = go.activeInHierarchy;
				if (ReferenceEquals(parentRaw, null)) Host.roots.Remove(go);
				else parentRaw.children.Remove(this);
				parentRaw = value;
				if (ReferenceEquals(value, null)) Host.roots.Add(go);
				else value.children.Add(this);
				Host.ActiveChanged(go, was);
			}
		}

		// World values from the parents' positions and scales (rotation is stored, not applied).
		public Vector3 position {
			get {
				if (ReferenceEquals(parentRaw, null)) return localPosition;
				Vector3 s = parentRaw.lossyScale;
				Vector3 p = parentRaw.position;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (ReferenceEquals(parentRaw, null)) {
					localPosition = value;
					return;
				}
				Vector3 s = parentRaw.lossyScale;
				Vector3 p = parentRaw.position;
				localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
			}
		}

		static float Div(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		public Vector3 lossyScale {
			get {
				if (ReferenceEquals(parentRaw, null)) return localScale;
				Vector3 s = parentRaw.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) {
					if (c.go.name == part) {
						next = c;
						break;
					}
				}
				if (ReferenceEquals(next, null)) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}
}
