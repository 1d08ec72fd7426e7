/*
 * Wraps Unity PlayerPrefs in typed, cached setting objects. Memory.Get records each name's kind on
 * the first request and hands out one Persistant_bool, Persistant_int or Persistant_string per
 * name from that type's static cache. A new object is seeded with the default, then loads the
 * stored value through the Value setter, which saves and calls change handlers only when the value
 * differs. Do subscribes a handler and runs it at once with the current value.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Memory {
	static Dictionary<string, Kind> cache = new Dictionary<string, Kind> ();

	public static void TellMeEverything ()
	{
		string s = string.Empty;
		foreach (KeyValuePair<string, Kind> pair in cache) {
			s += (pair.Key + "," + pair.Value) + "  ";
		}
		Debug.Log (s);

	}

	/// <summary>
	/// An unknown name returns the enum's default, BOOL.
	/// </summary>
	public static Kind KindOf (string name)
	{
		Kind k;
		cache.TryGetValue (name, out k);
		return k;
	}

	public enum Kind {
		BOOL,
		INT,
		STRING
	}

	public static Persistant_bool Get(string name, bool default_value)
	{
		// The kind from the first request is kept, even if the same name is later requested as
		// another type.
		if( ! cache.ContainsKey(name) ) cache.Add( name, Kind.BOOL );
		return Persistant_bool.Get( name, default_value );
	}

	public static Persistant_int Get(string name, int default_value)
	{
		if( ! cache.ContainsKey(name) ) cache.Add( name, Kind.INT );
		return Persistant_int.Get( name, default_value );
	}
	public static Persistant_string Get(string name, string default_value)
	{
		if( ! cache.ContainsKey(name) ) cache.Add( name, Kind.STRING );
		return Persistant_string.Get( name, default_value );
	}
}

public abstract class Persistant<T>
{
	public string name;
	private T t;

	public abstract void DoOnChange (T t);

	/// <summary>
	/// Subclass field initializers, including the empty OnChange delegate, run before this
	/// constructor, so the setter that Load triggers can raise events.
	/// </summary>
	protected Persistant (string name, T default_value)
	{
		this.name = name;
		t = default_value;
		Load ();
	}

	public T Value {
		get {
			return t;
		}

		set {
			// Equal values return early, so assigning the same value neither writes PlayerPrefs
			// nor calls handlers.
			if ( t.Equals(value) ) return;
			t = value;
			Save ();
			Refresh ();
		}

	}

	public abstract void Load ();
	public abstract void Save ();
	public abstract void Parse (string s);

	public void Refresh ()
	{
		DoOnChange (t);
	}

	public abstract void Edit();

	public void Send ()
	{
		if (CheckAmazon.is_Amazon) {
			return;
		}
	}
}

public class Persistant_int : Persistant<int>
{
	public delegate void OnChangeDelegate (int keyvalue);
	public event OnChangeDelegate OnChange = delegate { };
	private static OnChangeDelegate last_handler;
	protected Persistant_int(string n, int t) : base(n, t)
	{
	}

	public void Do (OnChangeDelegate f)
	{
		OnChange += f;
		// Refresh calls every subscribed handler, not only f.
		Refresh ();
	}

	static Dictionary<string, Persistant_int> cache = new Dictionary<string, Persistant_int> ();


	public override void DoOnChange (int t)
	{
		if (OnChange != null) {
			OnChange (t);
		}
	}

	public override void Load ()
	{
		Value = PlayerPrefs.GetInt (name, Value);
	}

	public override void Save ()
	{
		PlayerPrefs.SetInt (name, Value);
		Send ();
	}


	/// <summary>
	/// default_value matters only on the first call for a name; later calls return the cached
	/// object unchanged.
	/// </summary>
	public static Persistant_int Get (string n, int default_value)
	{
		Persistant_int p;
		cache.TryGetValue (n, out p);
		if (p == null) {
			p = new Persistant_int (n, default_value);
			cache.Add (n, p);
		}

		return p;
	}


	#region implemented abstract members of Persistant

	public override void Parse (string s)
	{
		// int.Parse throws on text that is not an integer.
		Value = int.Parse (s);
	}

	public override string ToString ()
	{
		return "Persistant_int(" + name + ", " + Value + ")";
	}

	#endregion
	#region implemented abstract members of Persistant_int

	public override void Edit ()
	{

	}

	#endregion
}

public class Persistant_bool : Persistant<bool>
{
	public delegate void OnChangeDelegate (bool keyvalue);
	public event OnChangeDelegate OnChange = delegate { };
	private static OnChangeDelegate last_handler;
	protected Persistant_bool(string n, bool t) : base(n, t)
	{
	}

	static Dictionary<string, Persistant_bool> cache = new Dictionary<string, Persistant_bool> ();

	public override void DoOnChange (bool t)
	{
		if (OnChange != null) {
			OnChange (t);
		}
	}

	public void Do (OnChangeDelegate f)
	{
		OnChange += f;
		Refresh ();
	}

	public override void Load ()
	{
		// The value is stored as 1 or 0, and any other stored int reads as false.
		Value = PlayerPrefs.GetInt (name, Value ? 1 : 0) == 1;
	}

	public override void Save ()
	{
		PlayerPrefs.SetInt (name, Value ? 1 : 0);
		Send ();
	}


	public static Persistant_bool Get (string n, bool default_value)
	{
		Persistant_bool p;
		cache.TryGetValue (n, out p);
		if (p == null) {
			p = new Persistant_bool (n, default_value);
			cache.Add (n, p);
		}

		return p;
	}

	#region implemented abstract members of Persistant

	public override void Parse (string s)
	{
		// Any text other than "0" reads as true.
		Value = s != "0";
	}

	public override string ToString ()
	{
		string s = Value ? "true" : "false";
		return "Persistant_bool(" + name + ", " + s + ")";
	}

	#endregion
	#region implemented abstract members of Persistant_bool

	public override void Edit ()
	{

	}

	#endregion
}
