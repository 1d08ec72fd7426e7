/*
 * Extension methods that route a track's play and stop through the Music singleton's fades.
 */
using UnityEngine;

public static class Extend_Music
{
	public static void PlayMusic(this Media.Music m)
	{
		Music.I.FadeIn(m);
	}

	public static void StopMusic(this Media.Music m)
	{
		Music.I.FadeOut(m);
	}
}
