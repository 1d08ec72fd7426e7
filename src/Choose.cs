/*
 * Makes a group of ButtonSprite choices act as one selection. The selection is restored from and
 * written back to Memory under this object's name. Clicking a choice sets it to state 1 and resets
 * other choices that are not inactive to 0. A change also plays a click sound and raises OnSelect
 * with the chosen index.
 */
using UnityEngine;
using System;
using Extend;
using Math = System.Math;

public class Choose : MonoBehaviour {
	
	public event Action<int> OnSelect;
	Persistant_int last_selection;
	public int selection;

	public ButtonSprite[] choices;
	void Start() 
	{
		last_selection = Memory.Get(this.name, 0);
		selection = last_selection.Value;
		foreach(ButtonSprite w in this.choices) 
		{
			ButtonSprite g = w;
			g.gameObject.OnClick().NoSound().Run += delegate 
			{
				Select(g);
			};
		}
		Select (choices[selection]);
	}
	
	public void Select(ButtonSprite g)
	{
		int choice = 0;
		int k = 0;
		foreach(ButtonSprite w in this.choices)
		{
			if(g!=w && w.state != 2){
				w.state = 0;
			}
			if(w == g){
				choice = k;
			}
			k++;
		}

		// Choosing the current selection again still resets the other buttons but plays no sound
		// and raises no event. So the Select call in Start fires nothing.
		if(selection == choice)
			return;

		Extend_Sound.P(MakeSound.I.sfx_menu_click);

		g.state = 1;

		selection = choice;

		if(OnSelect != null)
			OnSelect(choice);
	}
	
	void Update () {
		last_selection.Value = selection;
		if(!Extend_Collection.Contains(this.choices, selection)){
			return;
		}
		ButtonSprite b = this.choices[selection];
		if(b!=null && b.state != 1){
			b.state = 1;
		}
	}
}
