using UnityEngine;
using System;

/// <summary>
/// Calls Run each frame with t going from 0 to 1 over Length seconds of game clock, then removes
/// itself. Init starts it.
/// </summary>
public class Tween : MonoBehaviour
{
	public float Length = 1;
	public event Action<float> Run = delegate(float t) {};

	bool running;
	float start;

	public void Init() {
		start = Time.time;
		running = true;
		Step();
	}

	void Update() {
		if (running) {
			Step();
		}
	}

	void Step() {
		float t = Length <= 0 ? 1 : (Time.time - start) / Length;
		if (t < 0) t = 0;
		if (t > 1) t = 1;
		Run(t);
		if (t >= 1) {
			running = false;
			Destroy(this);
		}
	}
}
