/*
 * String extension methods that bind click handlers to every object with a given name under
 * "/Main". Each overload finds the matching objects, takes each one's RunClick from
 * OnClick(default_key), clears it and attaches the handler. The sound overloads also set the click
 * sound (only when it is non-null) and doTrack first.
 */
using UnityEngine;
using Media;

public static class Extend_MonoBehaviour
{
    private static GameObject ROOT;

    public static void OnClick(this string name, RunClick.ClickEvent f)
    {
        OnClick(name, null, f);
    }

    public static void OnClick(this string name, string default_key, RunClick.ClickEvent f)
    {
        // The root is cached in a static field and looked up again when Unity reports it as null,
        // as it does once the object is destroyed.
        if (ROOT == null)
        {
            ROOT = GameObject.Find("/Main");
        }

        var all = ROOT.FindAll(name);

        while (all.MoveNext())
        {
            var one = all.Current;

            // clear() runs before the handler is added, so a name bound twice keeps only its
            // latest handler rather than firing both.
            var rc = one.OnClick(default_key);
            rc.clear();
            all.Current.OnClick(default_key).Run += f;
        }
    }

    public static void OnClick(this string name, string default_key, Sound sound, RunClick.ClickEvent f)
    {
        OnClick(name, default_key, sound, true, f);
    }

    public static void OnClick(this string name, string default_key, Sound sound, bool doTrack, RunClick.ClickEvent f)
    {
        if (ROOT == null)
        {
            ROOT = GameObject.Find("/Main");
        }

        var all = ROOT.FindAll(name);

        while (all.MoveNext())
        {
            var one = all.Current;

            var rc = one.OnClick(default_key);
			if(sound != null)
				rc.sound = sound;
            rc.doTrack = doTrack;
            rc.clear();
            rc.Run += f;
        }
    }
}
