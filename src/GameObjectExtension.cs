/*
 * Extension methods that return the RunClick on a GameObject, adding one through SuckLess.Add when
 * none exists, so callers can chain RunClick setters.
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static RunClick OnClick(this GameObject g)
	{
		if (g == null)
		{
			return null;
		}
		RunClick runclick = g.GetComponent<RunClick>();
		if (runclick != null)
		{
			return runclick;
		}
		return SuckLess.Add<RunClick>(g);
	}

	/// <summary>
	/// Also stores key as default_key, which RunClick.Update checks each frame as a keyboard
	/// shortcut.
	/// </summary>
	public static RunClick OnClick(this GameObject g, string key)
	{
		RunClick runclick = g.GetComponent<RunClick>();	
		if	   (runclick == null)	{	SuckLess.Add<RunClick>(g);	} 
		
		RunClick tmp = g.GetComponent<RunClick>();
		if (tmp != null)
		{
			tmp.default_key = key;
			return tmp;
		}
		SuckLess.Add<RunClick>(g).default_key = key;
		return SuckLess.Add<RunClick>(g);
	}
}
