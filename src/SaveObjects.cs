/*
 * Moves seven shared objects between this object and Automata's transform around scene changes:
 * goOut reparents them here and loads the other scene, and goIn hands them back to Automata. The
 * first instance becomes I, and later copies destroy themselves.
 */
using UnityEngine;

public class SaveObjects : MonoBehaviour {

	public Transform background;
	public Transform pause;
	public Transform settings;
	public Transform achievements;
	public Transform mode;
	public Transform magic;
	public Transform ask4rate;

	public bool goShop;

	public int nb_inapp;

	private static SaveObjects instance = null;
	public static SaveObjects I{
		get {return instance;}
	}

	void Awake () {

		if (instance != null && instance != this) {
			Destroy(this); 
			Destroy(gameObject); 
			return;
		}
		else {
			instance = this;
		}
	}

	void Start () {
		nb_inapp = Achievements.I.nb_inapp.Value;
	}

	void Update () {
	}
	
	public void goOut(){
        Transform trans = transform;
		ask4rate.parent = trans;
		magic.parent = trans;
		mode.parent = trans;
		achievements.parent = trans;
		settings.parent = trans;
		pause.parent = trans;
		background.parent = trans;

		// If isMenu and isIG are both true or both false, neither branch runs and the objects are
		// only reparented.
		if (Automata.I.isMenu && !Automata.I.isIG){ // if we are in the menu, load IG
			// The count is refreshed just before leaving the menu for the game scene.
			nb_inapp = Achievements.I.nb_inapp.Value;
			Application.LoadLevel("IG");

		}
		if (Automata.I.isIG && !Automata.I.isMenu){ // if we are in the game, load the menu
			Application.LoadLevel("Menu");
		}
	}
	
	public void goIn(){
        Transform trans = Automata.I.transform;
		ask4rate.parent = trans;
		magic.parent = trans;
		mode.parent = trans;
		achievements.parent = trans;
		settings.parent = trans;
		pause.parent = trans;
		background.parent = trans;
	}
}
