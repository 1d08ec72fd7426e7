/*
 * Registers itself as Home.I and logs a fixed line at Start.
 */
using UnityEngine;
public class Home : Stage
{
    public static Home I;
	public Persistant_int latest_ask4rate;
    public Home() { I = this; }

	void Start()
	{

		Debug.Log("²²²²²²²²²²²²²²²²²²²²");


	}
}
