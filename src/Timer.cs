using UnityEngine;

/// <summary>
/// Round clock on the game clock: starts when created, and the spans spent paused do not count.
/// </summary>
public class Timer
{
	public bool paused;
	float start;
	float paused_since;
	float paused_total;

	public Timer() {
		start = Time.time;
	}

	/// <summary>
	/// Seconds since creation less the paused spans; while paused it stays at the pause moment.
	/// </summary>
	public float Elapsed() {
		float now = paused ? paused_since : Time.time;
		return now - start - paused_total;
	}

	public void Pause() {
		if (paused) return;
		paused = true;
		paused_since = Time.time;
	}

	public void Continue() {
		if (!paused) return;
		paused = false;
		paused_total += Time.time - paused_since;
	}
}
