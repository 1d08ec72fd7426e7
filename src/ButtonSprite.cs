/*
 * A button made of state widgets in ws, only one of which, ws[index], is shown at a time. Each
 * frame, Update reapplies state and sizes the required BoxCollider to the bounds of that widget
 * plus more. It also moves the transform to the centre of those bounds. A button with a single
 * widget recolours its label by state instead. Press events move state between 0 and 1, and state
 * 2 only runs fallback.
 */
using UnityEngine;
using System;
using Extend;

[RequireComponent(typeof(BoxCollider))]
public class ButtonSprite : MonoBehaviour {

	/// <summary>
	/// Label colours per state, each channel out of 255.
	/// </summary>
	public Color 
		lbl_color 			= new Color(	162/255f, 		215/255f, 			251/255f),
		lbl_pressed 		= new Color(	255/255f, 		191/255f, 			46/255f),
		lbl_inactv 			= new Color(	100/255f, 		100/255f, 			100/255f),
		lbl_outlineColor 	= new Color(	255/255f, 		255/255f, 			255/255f),
		lbl_outlinePressed 	= new Color(	255/255f, 		255/255f, 			255/255f),
		lbl_outlineInactiv 	= new Color(	255/255f, 		255/255f, 			255/255f),
		lbl_cadreColor 		= new Color(	255/255f, 		255/255f, 			255/255f),
		lbl_cadrePressed 	= new Color(	255/255f, 		255/255f, 			255/255f),
		lbl_cadreInactiv 	= new Color(	255/255f, 		255/255f, 			255/255f);

	/// <summary>
	/// State reads state as an index into three-entry colour arrays (0, 1 and 2). It stays -1 until
	/// Start runs.
	/// </summary>
	public int initial_state = 0, state_factor = 0, state = -1;

	public UIWidget[] ws, more;
	public string text;
	public bool debug;
	public int ivisible = -1;
	public UITexture cadre,cadreOnglet;
	public bool clignotte;
	
	public Action fallback = delegate {};

	/// <summary>
	/// With two widgets per factor, state_factor = 1 and state = 1 give index 3, so ws[3] is the
	/// widget shown.
	/// </summary>
	public int index
	{
		get{
			return 2 * state_factor + state;
		}
	}

	/// <summary>
	/// Hides the PSD_Layer of every widget in ws and more before destroying the GameObject.
	/// </summary>
	public void SelfDestruct()
	{
		foreach(UIWidget w in this.ws)
		{
			PSD_Layer ly = w.GetComponent<PSD_Layer>();
			if(ly){
				ly.is_visible = false;
			}
		}
		foreach(UIWidget w in this.more)
		{
			PSD_Layer ly = w.GetComponent<PSD_Layer>();
			if(ly){
				ly.is_visible = false;
			}
		}
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// ivisible caches the last call as 0 or 1, starting at -1, so a repeated call with the same
	/// value does nothing. Showing the button also resets it to initial_state.
	/// </summary>
	public void SetVisible(bool b){
		int v = b ? 1 : 0;
		if(v == ivisible)
			return;
		ivisible = v;
		foreach(UIWidget w in this.ws){
			w.gameObject.SetActive(b);
			PSD_Layer ly = w.GetComponent<PSD_Layer>();
			if(ly != null)
					ly.is_visible = b;
			w.alpha = b ? 1 : 0;
		}
		if(b){
			State (initial_state);
		}
	}
	public void Show(){
		SetVisible(true);
	}	
	public void Hide(){
		SetVisible(false);
	}
	void Start () {
        state = -1;
		foreach(UIWidget w in this.ws){
			PSD_Layer ly = w.GetComponent<PSD_Layer>();
			if(ly != null)
				ly.is_visible = false;
		}

		// OnPress(false) then sets state to 0, unless state is 2 or a quit happened within the
		// last second. With initial_state 2, Start ends by calling fallback.
		State (initial_state);
		OnPress (false);

		// The last widget's AnimLive becomes the source, and every other widget's AnimLive points
		// to it through copyOf.
		int n = ws.Length - 1;
		AnimLive an = ws[n].GetComponent<AnimLive>();
		if(an != null){
			an.copyOf = null;
			for(int j=0;j<ws.Length; j++){
				if(j==n) continue;
				AnimLive an1 = ws[j].GetComponent<AnimLive>();
				if(an1) an1.copyOf = an;
			}
		}
	}
	void Update () {
		// Reapplying state every frame makes outside writes to state take effect, such as those
		// from Choose.
		State (state);
		if(state < 0 || index >= ws.Length)
			return;
		UIWidget[] both = MakeAll();
		Vector2 tl = both.TopLeft().Value;
		Vector2 br = both.BottomRight().Value;
		Vector3 size = both.UISize(debug).Value;
		if(debug) Debug.Log (name+".size: "+size);
		BoxCollider c = this.gameObject.Get<BoxCollider>();
		if(size != c.size){
			// The collider depth is always set to 100, whatever UISize returns.
			c.size = new Vector3(size.x, size.y,100);
		}
		if(c.center != Vector3.zero){
			c.center = Vector3.zero;
		}
		// The collider centre is kept at zero and the transform moved to the bounds' midpoint, so
		// the collider covers the bounds.
		Vector3 v = 0.5f * (tl + br);
		if(this.transform.localPosition != v){
			this.transform.localPosition = v;
		}
		Vector3 one = Vector3.one;
		if(this.transform.localScale != one){
			this.transform.localScale = one;
		}
		if(clignotte){
			// alpha swings between 0 and 1 with a period of π seconds. At t = 0 it is 0.5, so
			// ws[1] is drawn at half opacity.
			float alpha = 0.5f * (1f + Mathf.Sin(Time.time * 2f));
			ws[1].alpha = 1 - alpha;
			ws[1].gameObject.Get<PSD_Layer>().ignore_alpha = true;
		}
	}
	/// <summary>
	/// Records Magic.I.pressing first. An inactive button (state 2) only runs fallback, and a press
	/// within 1 s of D.quittingTime changes nothing.
	/// </summary>
	private void OnPress(bool p)
	{
		Magic.I.pressing = p;
		if(state == 2){
			fallback();
			return;
		}
		if(Time.time - D.quittingTime < 1) return;

		State (p ? 1 : 0);
	}

	private void State(int i)
	{
		state = i;

		if(ws.Length == 1){
			UILabel lbl = ws[0].gameObject.Get<UILabel>();
			ws[0].gameObject.Get<PSD_Layer>().is_visible = true;
			// Outside the Main scene, the difficulty labels also get outline and frame colours,
			// and cadre changes only in the pressed state.
			if(Application.loadedLevelName != "Main"){
				if(ws[0].name == "lbl_easy"
					|| ws[0].name == "lbl_medium"
					|| ws[0].name == "lbl_hard"){
					Color[] cl = new Color[]{
						lbl_outlineColor, 	lbl_outlinePressed, 	lbl_outlineInactiv};
					lbl.effectColor = cl[state];
					Color[] cd = new Color[]{
						lbl_cadreColor, 	lbl_cadrePressed, 	lbl_cadreInactiv};
					cadreOnglet.color = cd[state];
					if(state==1){
						cadre.color = cd[state];
					}
				}
			}
			Color[] c = new Color[]{
				lbl_color, 	lbl_pressed, 	lbl_inactv};
			lbl.color = c[state];
			return;
		}

		// Shows only ws[index] at alpha 1 and sets every other widget to alpha 0. Null entries are
		// logged and skipped.
		i = index;
		for(int j = 0; j < ws.Length; j++){
			UIWidget jw = this.ws[j];
			if(jw == null){
				Debug.Log (gameObject.name+" oups ws[j]: " + j);
				continue;
			}
			//for selects we have opacity
			PSD_Layer lya = jw.GetComponent<PSD_Layer>();
			if(lya != null)
				lya.is_visible = (i == j);
			int v1 = (i == j) ? 1 : 0;
			if(ws[j].alpha != v1){
				ws[j].alpha = v1;
			}
		}
		foreach(var w in this.more){
			UILabel lbl = w.GetComponent<UILabel>();
			if(lbl != null){
				// Any state other than 0 or 1 gives the labels in more the inactive colour.
				lbl.color = state == 0 ? lbl_color : state == 1 ? lbl_pressed : lbl_inactv;
			}
		}
	}
	/// <summary>
	/// The widget shown (ws[index]) followed by every widget in more; used for bounds.
	/// </summary>
	public UIWidget[] MakeAll(){
		UIWidget mainw = this.ws[index];
		UIWidget[] once = new UIWidget[1 + more.Length];
		once[0] = mainw;
		for(int i=0;i<more.Length;i++) once[1 + i] = more[i];
		return once;
	}
}
