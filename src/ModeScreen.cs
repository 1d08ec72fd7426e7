using UnityEngine;

/// <summary>
/// The Mode screen's two radio groups and the difficulties unlocked per mode. Easy is open from
/// the start; a locked difficulty of the selected mode is shown inactive and cannot be chosen.
/// </summary>
public class ModeScreen : MonoBehaviour {

	public Choose mode;
	public Choose diff;

	// [mode][difficulty], mode in the order classic, fast, blind, 2players, free.
	public Persistant_bool[][] unlocked;

	void Awake() {
		mode = SuckLess.Find<Choose>(this, "Choose Mode");
		diff = SuckLess.Find<Choose>(this, "Choose Difficulty");

		unlocked = new Persistant_bool[5][];
		for (int i = 0; i < unlocked.Length; i++) {
			unlocked[i] = new Persistant_bool[3];
			for (int j = 0; j < unlocked[i].Length; j++) {
				unlocked[i][j] = Memory.Get("unlocked_" + i + "_" + j, j == 0);
			}
		}
	}

	void OnEnter() {
		Refresh();
	}

	void Update() {
		Refresh();
	}

	/// <summary>
	/// Locked choices get state 2, which makes their click do nothing. A locked selection moves to
	/// the highest unlocked difficulty.
	/// </summary>
	void Refresh() {
		if (mode == null || diff == null || diff.choices == null) return;
		int m = mode.selection;
		if (m < 0 || m >= unlocked.Length) return;

		int best = 0;
		for (int j = 0; j < diff.choices.Length && j < unlocked[m].Length; j++) {
			ButtonSprite b = diff.choices[j];
			if (!unlocked[m][j].Value) {
				b.state = 2;
			} else {
				best = j;
				if (b.state == 2) {
					b.state = 0;
				}
			}
		}

		int d = diff.selection;
		if (d < 0 || d >= unlocked[m].Length || !unlocked[m][d].Value) {
			diff.selection = best;
		}
	}
}
