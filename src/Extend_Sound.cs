/*
 * Plays a Sound or AudioSource only while the Sound preference is on.
 */
using UnityEngine;
using Media;

public static class Extend_Sound {
	public static void P(this Sound a) {
		if (Pref.I.Sound.Value) {
			a.Play();
		}
	}
	public static void P(this AudioSource a) {
		if (Pref.I.Sound.Value) {
			a.Play();
		}
	}
}
