using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hierarchy helpers, called both as SuckLess.X(go, ...) and as go.X(...). Lookups by name walk
/// the descendants nearest first, inactive ones included.
/// </summary>
public static class SuckLess
{
	/// <summary>
	/// The component T on that same object.
	/// </summary>
	public static T Get<T>(this GameObject go) where T : Component
	{
		return go.GetComponent<T>();
	}

	/// <summary>
	/// The child of that name, nearest first; null when there is none.
	/// </summary>
	public static GameObject Get(GameObject go, string name)
	{
		Transform t = Nearest(go.transform, name);
		return t == null ? null : t.gameObject;
	}

	/// <summary>
	/// The component T on the child of that name, nearest first.
	/// </summary>
	public static T Get<T>(this GameObject go, string name) where T : Component
	{
		GameObject child = Get(go, name);
		return child == null ? null : child.GetComponent<T>();
	}

	/// <summary>
	/// The component T on a descendant of that name at any depth, or null when no descendant of
	/// that name carries one.
	/// </summary>
	public static T Find<T>(this GameObject go, string name) where T : Component
	{
		if (go == null) return null;
		Queue<Transform> open = new Queue<Transform>();
		open.Enqueue(go.transform);
		while (open.Count > 0) {
			Transform t = open.Dequeue();
			foreach (Transform child in t) {
				if (child.name == name) {
					T c = child.GetComponent<T>();
					if (c != null) return c;
				}
				open.Enqueue(child);
			}
		}
		return null;
	}

	public static T Find<T>(this MonoBehaviour mb, string name) where T : Component
	{
		return Find<T>(mb.gameObject, name);
	}

	/// <summary>
	/// The descendant GameObject of that name at any depth, or null.
	/// </summary>
	public static GameObject Find(MonoBehaviour mb, string name)
	{
		Transform t = Nearest(mb.transform, name);
		return t == null ? null : t.gameObject;
	}

	/// <summary>
	/// Recursive child: the descendant GameObject of that name at any depth, or null.
	/// </summary>
	public static GameObject RecChild(GameObject go, string name)
	{
		Transform t = Nearest(go.transform, name);
		return t == null ? null : t.gameObject;
	}

	/// <summary>
	/// The first T, in hierarchy order (depth first), on a descendant of that name.
	/// </summary>
	public static T FindFirst<T>(GameObject go, string name) where T : Component
	{
		foreach (Transform child in go.transform) {
			if (child.name == name) {
				T c = child.GetComponent<T>();
				if (c != null) return c;
			}
			T deeper = FindFirst<T>(child.gameObject, name);
			if (deeper != null) return deeper;
		}
		return null;
	}

	/// <summary>
	/// Always adds a new component.
	/// </summary>
	public static T Add<T>(this GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The existing T on that object, or a new one.
	/// </summary>
	public static T AddOnce<T>(this GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		if (c == null) c = go.AddComponent<T>();
		return c;
	}

	/// <summary>
	/// Moves child under parent, keeping its local position, rotation and scale.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent)
	{
		Transform t = child.transform;
		Vector3 p = t.localPosition;
		Quaternion r = t.localRotation;
		Vector3 s = t.localScale;
		t.parent = parent == null ? null : parent.transform;
		t.localPosition = p;
		t.localRotation = r;
		t.localScale = s;
	}

	/// <summary>
	/// The parent's parent; an object nearer the root stops at the topmost ancestor it has.
	/// </summary>
	public static GameObject GrandParent(GameObject go)
	{
		Transform t = go.transform;
		for (int i = 0; i < 2 && t.parent != null; i++) {
			t = t.parent;
		}
		return t.gameObject;
	}

	public static bool IsEmpty(this string s)
	{
		return string.IsNullOrEmpty(s);
	}

	/// <summary>
	/// Every descendant of that name, in hierarchy order (depth first).
	/// </summary>
	public static IEnumerator<GameObject> FindAll(this GameObject root, string name)
	{
		if (root == null) yield break;
		foreach (Transform child in root.transform) {
			if (child.name == name) {
				yield return child.gameObject;
			}
			IEnumerator<GameObject> deeper = FindAll(child.gameObject, name);
			while (deeper.MoveNext()) {
				yield return deeper.Current;
			}
		}
	}

	public static T[] ToArray<T>(this IEnumerator<T> e)
	{
		List<T> all = new List<T>();
		while (e.MoveNext()) {
			all.Add(e.Current);
		}
		return all.ToArray();
	}

	/// <summary>
	/// Minutes and seconds, e.g. 65 gives "1:05". Negative durations show as "0:00".
	/// </summary>
	public static string ShowTime(this float seconds)
	{
		int total = Mathf.FloorToInt(seconds);
		if (total < 0) total = 0;
		return (total / 60) + ":" + (total % 60).ToString("00");
	}

	public static Vector3 WithY(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	public static Vector2 InvY(this Vector2 v)
	{
		return new Vector2(v.x, -v.y);
	}

	/// <summary>
	/// Breadth-first search below root (root itself excluded).
	/// </summary>
	static Transform Nearest(Transform root, string name)
	{
		Queue<Transform> open = new Queue<Transform>();
		open.Enqueue(root);
		while (open.Count > 0) {
			Transform t = open.Dequeue();
			foreach (Transform child in t) {
				if (child.name == name) return child;
				open.Enqueue(child);
			}
		}
		return null;
	}
}

namespace Extend
{
	public static class Extend_GameObject
	{
		/// <summary>
		/// Size of the widgets on the object or below it, as measured by UISize; zero when there
		/// is none.
		/// </summary>
		public static Vector3 Size(this GameObject go)
		{
			Vector2? s = go.UISize();
			if (!s.HasValue) return Vector3.zero;
			return new Vector3(s.Value.x, s.Value.y, 0);
		}
	}
}
