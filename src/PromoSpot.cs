using UnityEngine;
using System.Collections;

public class PromoSpot : MonoBehaviour {
	public UILabel lbl_title;

	public bool isShow = false;
	TweenPosition TP;

	/// <summary>
	/// The promoted games, numbered from 1: title, store address (after "market://") and tracking
	/// name. currentGame is this game's own number, which is never promoted.
	/// </summary>
	public static readonly string[,] promos = {
		{ "Puzzle Game One", "details?id=com.example.puzzle1", "PuzzleOne" },
		{ "This Game", "details?id=com.example.thisgame", "ThisGame" },
		{ "Puzzle Game Three", "details?id=com.example.puzzle3", "PuzzleThree" },
		{ "Puzzle Game Four", "details?id=com.example.puzzle4", "PuzzleFour" },
	};
	public int currentGame = 2;

	/// <summary>
	/// Number of the promo shown (1 to 4); 2 and 3 have their own clickPromo flag, the others share clickPromo.
	/// </summary>
	public int PromoForSpot;
	public string promoTitle;
	public string promoAndroidURL;
	public string track;

	/// <summary>
	/// Shows the first promo not clicked yet, or the first one when every promo was clicked.
	/// </summary>
	void Awake() {
		int chosen = 0;
		for (int n = 1; n <= promos.GetLength(0); n++) {
			if (n == currentGame) continue;
			if (chosen == 0) chosen = n;
			if (!Clicked(n)) {
				chosen = n;
				break;
			}
		}
		switchPromo(chosen);
	}

	/// <summary>
	/// The clickPromo flag of promo n: clickPromo2 and clickPromo3 for 2 and 3, clickPromo
	/// otherwise. Read through Memory, which does not need Pref to be awake yet.
	/// </summary>
	bool Clicked(int n) {
		string flag = n == 2 ? "clickPromo2" : n == 3 ? "clickPromo3" : "clickPromo";
		return Memory.Get(flag, false).Value;
	}

	/// <summary>
	/// Shows promo number n: its title, store address and tracking name.
	/// </summary>
	public void switchPromo(int n) {
		if (n < 1 || n > promos.GetLength(0)) return;
		PromoForSpot = n;
		promoTitle = promos[n - 1, 0];
		promoAndroidURL = promos[n - 1, 1];
		track = promos[n - 1, 2];
		if (lbl_title != null) lbl_title.text = promoTitle;
	}
	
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
