using UnityEngine;

/// <summary>
/// A play mode: its time limit, the HUD buttons it shows and its reward; FinishGame books the
/// round's result. The static helpers show and hide the HUD buttons.
/// </summary>
public abstract class Mode
{
	// Order of Achievements.nb_modes: classic, hardspot (fast), blind, 2players, free.
	public readonly int index;
	// Seconds of a round; -1 means no limit.
	public readonly float time_limit;
	public readonly bool help;
	public readonly bool stop;
	public readonly int coins_per_find;

	public int increment_money;

	protected Mode(int index, float time_limit, bool help, bool stop, int coins_per_find)
	{
		this.index = index;
		this.time_limit = time_limit;
		this.help = help;
		this.stop = stop;
		this.coins_per_find = coins_per_find;
	}

	public bool two_players {
		get {
			return index == MagmaMenu.MODE_TWO_PLAYERS;
		}
	}

	/// <summary>
	/// Coins of the round that just ended: so many for each difference found without a hint.
	/// </summary>
	public void EndRound()
	{
		increment_money = coins_per_find * (HUD.I.nb_found - HUD.I.nb_cheated);
	}

	/// <summary>
	/// Books the round shown by the result screen: coins (doubled once after a watched video),
	/// counters, the level's stats and, on 3 stars, the next difficulty of this mode.
	/// </summary>
	public void FinishGame(int stars)
	{
		int money = increment_money;
		if (DDOL_Mode.Instance.useUnityAds) {
			money *= 2;
			DDOL_Mode.Instance.useUnityAds = false;
		}
		Pref.I.Money.Value += money;

		Achievements a = Achievements.I;
		a.total_money_won.Value += money;

		int difficulty = MagmaMenu.I.difficulty;
		// nb_modes[3] is nb_2players itself, so a two-player round is counted there.
		a.nb_modes[index].Value++;
		a.nb_modes_diff[difficulty][index].Value++;
		a.nb_images_played.Value++;
		if (InGame.I.won) {
			a.nb_images_done.Value++;
		}

		if (stars == 3) {
			if (index == MagmaMenu.MODE_BLIND) a.nb_3stars_blind.Value++;
			if (index == MagmaMenu.MODE_FAST) a.nb_3stars_hard.Value++;
			if (HUD.I.nb_errors == 0) a.nb_perfect.Value++;
		}

		if (InGame.I.won) {
			int worst = (int)InGame.I.worst_find_time;
			if (worst < a.worst_diff_time_found.Value) {
				a.worst_diff_time_found.Value = worst;
			}
		}

		Loader.Level level = Loader.I.levels[Loader.I.previous_index];
		level.nb_played.Value++;
		if (stars > level.best_stars.Value) {
			level.best_stars.Value = stars;
		}

		if (stars == 3 && difficulty < MagmaMenu.DIFF_HARD) {
			Main.mode.Get<ModeScreen>().unlocked[index][difficulty + 1].Value = true;
		}

		CloudManager.Instance.saveData();
	}

	public static void Hide(GameObject go)
	{
		SetVisible(go, false);
	}

	public static void Show(GameObject go)
	{
		SetVisible(go, true);
	}

	public static void SetVisible(GameObject go, bool visible)
	{
		if (go == null) return;
		ButtonSprite button = go.GetComponent<ButtonSprite>();
		if (button != null) {
			button.SetVisible(visible);
		} else {
			go.SetActive(visible);
		}
	}
}
