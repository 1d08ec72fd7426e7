using UnityEngine;
using System.Collections;

public class PromoSpot1 : MonoBehaviour {
	public UILabel lbl_title;

	public bool isShow = false;
	TweenPosition TP;
	
	// Use this for initialization
	public void Start () {
	    this.TP = this.GetComponent<TweenPosition>();

		// Drops the last two characters of the translated app name; this throws if that string is
		// shorter than two characters.
		this.lbl_title.text = TextManager.translate["app_name"].Substring(0, TextManager.translate["app_name"].Length-2);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Keypad1)) {
			this.isShow = !this.isShow;
			
			if (this.isShow) {
				this.showPromo();
			}
			else {
				this.hidePromo();
			}
		}
	}

	public void showPromo() {
		Debug.Log("show");

		this.isShow = true;
		this.TP.PlayForward();

		this.StartCoroutine("autoHide", 10);
	}

	public void hidePromo() {
		// Clears the tween delay so the reverse starts at once.
		this.TP.delay = 0;
		// Stops a pending auto-hide so an earlier timer cannot hide a later showing.
		this.StopCoroutine("autoHide");

		Debug.Log("hide");
		this.isShow = false;
		this.TP.PlayReverse();
	}

	private IEnumerator autoHide(float delay) {
		yield return new WaitForSeconds(delay);

		if (this.isShow) { this.hidePromo(); }
	}
}
