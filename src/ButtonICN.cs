/*
 * Puts the ICN sprite at the origin and the LBL label 100 units to its right. Each frame it
 * stretches an added BoxCollider from the icon's top-left to the label's bottom-right.
 */
using UnityEngine;
using Extend;

public class ButtonICN : MonoBehaviour {
	private UILabel lbl;
	private UISprite icn;
	private BoxCollider box;
	float space = 100;
	void Start () {
		icn = gameObject.Get<UISprite>("ICN");
		lbl = gameObject.Get<UILabel>("LBL");
		box = gameObject.Add<BoxCollider>();
		icn.transform.localPosition = new Vector3(0, 0, 0);
		lbl.transform.localPosition = new Vector3(space, 0, 0);
	}
	void Update () {
		box.size = lbl.BottomRight () - icn.TopLeft ();
		box.center = new Vector3 (0.5f * box.size.x, 0, 0);
	}
	private Vector3 ChildrenSize(){
		return gameObject.Size();
	}
}
