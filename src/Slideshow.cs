using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The children below this object are slides, in order; only the current one is active. current is
/// -1 while there is no slide.
/// </summary>
public class Slideshow : MonoBehaviour
{
	public List<Transform> children = new List<Transform>();
	public int current = -1;

	bool visible = true;
	bool should_refresh;
	float refresh_time;

	void Start() {
		InstantRefresh();
	}

	/// <summary>
	/// Rebuilds the slides on the next frame, once the objects destroyed this frame are gone.
	/// </summary>
	public void Refresh() {
		should_refresh = true;
		refresh_time = Time.time;
	}

	/// <summary>
	/// Rebuilds the slides now, without waiting for the next frame.
	/// </summary>
	public void InstantRefresh() {
		should_refresh = false;
		children.Clear();
		foreach (Transform child in transform) {
			if (child != null) {
				children.Add(child);
			}
		}
		if (children.Count == 0) {
			current = -1;
		} else if (current < 0) {
			current = 0;
		} else if (current >= children.Count) {
			current = children.Count - 1;
		}
		Apply();
	}

	void Update() {
		if (should_refresh && Time.time > refresh_time) {
			InstantRefresh();
		}
		Apply();
	}

	public void Next() {
		if (children.Count == 0) return;
		current = (current + 1) % children.Count;
		Apply();
	}

	public void Prev() {
		if (children.Count == 0) return;
		current = (current - 1 + children.Count) % children.Count;
		Apply();
	}

	/// <summary>
	/// Shows or hides the whole slideshow.
	/// </summary>
	public void Visible(bool visible) {
		if (this.visible == visible) return;
		this.visible = visible;
		Apply();
	}

	/// <summary>
	/// Only the current slide is active, and none while the slideshow is hidden.
	/// </summary>
	void Apply() {
		for (int i = 0; i < children.Count; i++) {
			Transform t = children[i];
			if (t == null) continue;
			bool on = visible && i == current;
			if (t.gameObject.activeSelf != on) {
				t.gameObject.SetActive(on);
			}
		}
	}
}
