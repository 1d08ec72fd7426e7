/*
 * A string setting stored in PlayerPrefs under its name, with one shared instance per name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Persistant_string : Persistant<string>
{
    public event OnChangeDelegate OnChange = delegate(string x) { };
    public delegate void OnChangeDelegate(string keyvalue);

    protected Persistant_string(string n, string t) : base(n, t) { }

    static Dictionary<string, Persistant_string> cache = new Dictionary<string,Persistant_string>();

    public override void DoOnChange(string t)
    {
        if (OnChange != null)
        {
            OnChange(t);
        }
    }

    public override void Load()
    {
        // The current Value is the fallback, so a key that has never been saved keeps the default.
        Value = PlayerPrefs.GetString(name, this.Value);
    }
    public override void Save()
    {
        PlayerPrefs.SetString(name, Value);
        // Send comes from the base class and is called only after the write.
        Send();
    }

    /// <summary>
    /// The first call for a name creates the entry with default_value. Later calls return the
    /// cached instance and ignore default_value.
    /// </summary>
    public static Persistant_string Get(string n, string default_value)
    {
        Persistant_string r;
        cache.TryGetValue(n, out r);

        if (r == null)
        {
            r = new Persistant_string(n, default_value);
            cache.Add(n, r);
        }
        return r;
    }

    public override void Parse(string s)
    {
        Value = s;
    }
    public override string ToString()
    {
        return "Persistant_string(" +  name + ", \"" + Value + "\")";
    }
    public override void Edit()
    {

    }
}
