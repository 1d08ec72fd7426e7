using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The round: a level's picture shown twice ("Picture Left" and "Picture Right", each a Panel
/// with a PSD_Import "Contents"), target_nb of its spots drawn on one side only. A tap on a spot
/// still to find finds it, a tap elsewhere on a picture is an error. In two-player mode the left
/// picture is player 0's and the right player 1's.
/// </summary>
public class InGame : Stage
{
	public static InGame I;

	// Seconds taken off the clock by a wrong tap.
	public const float ERROR_TIME = 5;

	static readonly string[] PICTURES = { "Picture Left", "Picture Right" };

	public Mode mode = new Mode_Classic();
	public int target_nb = 6;
	public float zoom_x = 1.7f;

	public bool playing;
	public bool won;

	public bool NotPlaying {
		get {
			return !playing;
		}
	}

	// The drawn spot object of each difference, and those found so far.
	public GameObject[] toFind = new GameObject[0];
	public List<GameObject> found_targets = new List<GameObject>();

	// Longest time between two finds of this round, the first counted from the start.
	public float worst_find_time;

	Loader.Level level;
	UIPanel[] pictures;
	PSD_Import[] contents;

	// Per difference: the level's spot, the picture it is drawn on, and whether it is found.
	int[] spots = new int[0];
	int[] sides = new int[0];
	bool[] found = new bool[0];
	float last_find_time;

	IEnumerator anim;
	bool animating;

	public InGame() { I = this; }

	void Awake()
	{
		pictures = new UIPanel[PICTURES.Length];
		contents = new PSD_Import[PICTURES.Length];
		for (int side = 0; side < PICTURES.Length; side++) {
			GameObject picture = SuckLess.Find(this, PICTURES[side]);
			pictures[side] = SuckLess.Get<UIPanel>(picture);
			contents[side] = SuckLess.Get<PSD_Import>(picture, "Contents");

			// A tap reaching the picture itself, not one of its spots, is a miss.
			int s = side;
			picture.OnClick().NoSound().NoTrack().Run += delegate {
				Miss(s);
			};
		}
	}

	void Start()
	{
		// The IG scene starts its first round on its own, once the HUD has started.
		if (Automata.I.isIG) {
			StartCoroutine(FirstRound());
		}
	}

	IEnumerator FirstRound()
	{
		yield return 0;
		NewGame();
	}

	public void NewGame()
	{
		Begin(true);
	}

	/// <summary>
	/// Next round of the session: the HUD keeps its totals.
	/// </summary>
	public void ContinueGame()
	{
		Begin(false);
	}

	void Begin(bool fresh)
	{
		if (Automata.I.isIG) {
			mode = DDOL_Mode.Instance.mode;
			target_nb = DDOL_Mode.Instance.target_nb;
			zoom_x = DDOL_Mode.Instance.zoom_x;
		}

		// A replay of the same level keeps the same differences.
		bool replay = Loader.I.is_replay;
		Loader.I.is_replay = false;
		Loader.Level previous = level;
		level = Loader.I.NextLevel();
		bool same = replay && level == previous && spots.Length == target_nb;

		playing = false;
		Automata.I.Show(Main.ingame);
		Automata.I.SetState(Main.hud, true);

		if (!same) {
			ChooseSpots();
		}
		ShowLevel();

		HUD.I.maximum_time = mode.time_limit;
		HUD.I.was_visible_help = mode.help;
		HUD.I.was_visible_stop = mode.stop;
		HUD.I.MakeMarks(spots.Length);
		if (fresh) {
			HUD.I.RestartTimer();
		} else {
			HUD.I.Init();
			HUD.I.UnsafeRestartTimer();
		}

		found_targets.Clear();
		found = new bool[spots.Length];
		worst_find_time = 0;
		last_find_time = 0;
		mode.increment_money = 0;
		won = false;
		playing = true;

		// The tutorial hand looks for the nearest difference of this round again.
		foreach (Tuto_Classic tuto in FindObjectsOfType(typeof(Tuto_Classic))) {
			tuto.running = false;
		}

		Automata.I.currentMusicID = 1;
		Automata.I.PlayMusic(1);
	}

	/// <summary>
	/// target_nb different spots at random, each drawn on a picture at random.
	/// </summary>
	void ChooseSpots()
	{
		int n = target_nb < Loader.NB_SPOTS ? target_nb : Loader.NB_SPOTS;
		List<int> pool = new List<int>();
		for (int j = 0; j < Loader.NB_SPOTS; j++) {
			pool.Add(j);
		}
		spots = new int[n];
		sides = new int[n];
		for (int k = 0; k < n; k++) {
			int r = (int)(Random.value * pool.Count);
			if (r >= pool.Count) r = pool.Count - 1;
			spots[k] = pool[r];
			pool.RemoveAt(r);
			sides[k] = Random.value < 0.5f ? 0 : 1;
		}
	}

	/// <summary>
	/// Loads the level's layout into both pictures. Every spot gets a collider and a click; only
	/// the differences are drawn, each on its own side.
	/// </summary>
	void ShowLevel()
	{
		StopAnim();
		TextAsset data = Resources.Load("Layouts/" + level.atlas, typeof(TextAsset)) as TextAsset;
		toFind = new GameObject[spots.Length];

		for (int side = 0; side < contents.Length; side++) {
			PSD_Import import = contents[side];
			import.data = data;
			import.textures = new Texture[] { level.background };
			import.Load();
			pictures[side].alpha = 1;

			for (int j = 0; j < Loader.NB_SPOTS; j++) {
				GameObject spot = import.transform.Find("spot_" + j).gameObject;
				int k = System.Array.IndexOf(spots, j);
				SuckLess.Get<PSD_Layer>(spot).is_visible = k >= 0 && sides[k] == side;
				if (k >= 0 && sides[k] == side) {
					toFind[k] = spot;
				}

				if (spot.GetComponent<BoxCollider>() == null) {
					spot.AddComponent<BoxCollider>();
				}
				spot.AddOnce<ColliderSize>();
				// Layer objects keep their names from level to level, so the click is added once.
				if (spot.GetComponent<RunClick>() == null) {
					int s = side;
					int spot_index = j;
					spot.OnClick().NoSound().NoTrack().Run += delegate {
						Tap(spot_index, s);
					};
				}
			}
		}
	}

	int Player(int side)
	{
		return mode.two_players ? side : 0;
	}

	void Tap(int spot, int side)
	{
		if (!playing) return;
		int k = System.Array.IndexOf(spots, spot);
		if (k < 0) {
			// A spot that is no difference this round is just a place on the picture.
			Miss(side);
			return;
		}
		// A difference already found is neither found again nor an error.
		if (found[k]) return;
		Found(k, Player(side), false);
	}

	void Miss(int side)
	{
		if (!playing) return;
		HUD.I.Error(Player(side));
		HUD.I.error_time += ERROR_TIME;
		Extend_Sound.P(MakeSound.I.sfx_ingame_wrong);
	}

	void Found(int k, int player, bool cheated)
	{
		found[k] = true;
		found_targets.Add(toFind[k]);
		int n = found_targets.Count;
		HUD.I.Found(n);
		HUD.I.FoundBy(n - 1, player, cheated);

		float now = HUD.I.TotalTime();
		if (now - last_find_time > worst_find_time) {
			worst_find_time = now - last_find_time;
		}
		last_find_time = now;

		if (cheated) {
			Extend_Sound.P(MakeSound.I.sfx_ingame_hints);
		} else {
			Media.Sound[] sounds = MakeSound.I.find;
			Extend_Sound.P(sounds[n - 1 < sounds.Length ? n - 1 : sounds.Length - 1]);
			Achievements.I.nb_differences_found.Value++;
			level.found_spots[spots[k]].Value = true;
			if (spots[k].ToString() == level.special_spot_name) {
				level.special_spot.Value = 1;
			}
		}

		if (n >= spots.Length) {
			won = true;
			EndRound();
		}
	}

	/// <summary>
	/// Reveals one difference still to find, as cheated.
	/// </summary>
	public void Help()
	{
		if (!playing) return;
		for (int k = 0; k < found.Length; k++) {
			if (!found[k]) {
				Found(k, 0, true);
				return;
			}
		}
	}

	/// <summary>
	/// Called every frame by the HUD while the clock is below zero, and by Blind's Stop; only the
	/// first call of a round counts.
	/// </summary>
	public void TimeOver()
	{
		if (!playing) return;
		won = false;
		EndRound();
	}

	/// <summary>
	/// Holds the clock, lets the mode reckon the coins and opens the result: the two-player one,
	/// the video offer when coins were won (it opens the result when closed), or the result.
	/// </summary>
	void EndRound()
	{
		playing = false;
		if (HUD.I.timer != null && !HUD.I.timer.paused) {
			HUD.I.Pause();
		}
		mode.EndRound();

		if (mode.two_players) {
			Automata.I.ShowPopup(Main.goodjob_twoplayers);
			return;
		}

		GameObject yes = mode.increment_money > 0 ? GameObject.Find("BTN UnityAds Yes") : null;
		if (yes != null) {
			Automata.I.numberGoodJob.val++;
			yes.GetComponent<BTN_popupUnityAds>().showPopup();
		} else {
			Automata.I.ShowPopup(Main.goodjob_classic);
		}
	}

	/// <summary>
	/// Fades the pictures out for a pause (true) or back in (false), resuming the clock; false
	/// while the previous fade still runs.
	/// </summary>
	public bool MakeAnim(bool pause)
	{
		if (animating) return false;
		if (!pause && playing && HUD.I.timer != null && HUD.I.timer.paused) {
			HUD.I.timer.Continue();
		}
		anim = DoAnim(pause);
		StartCoroutine(anim);
		return true;
	}

	IEnumerator DoAnim(bool pause)
	{
		animating = true;
		float start = Time.time;
		while (true) {
			float t = (Time.time - start) / ANIM_TIME;
			if (t > 1) t = 1;
			foreach (UIPanel p in pictures) {
				p.alpha = pause ? 1 - t : t;
			}
			if (t >= 1) break;
			yield return null;
		}
		animating = false;
	}

	void StopAnim()
	{
		if (anim != null) {
			StopCoroutine(anim);
		}
		anim = null;
		animating = false;
	}

	/// <summary>
	/// Leaving the in-game screen ends the round and hides the HUD.
	/// </summary>
	public override void OnLeave()
	{
		base.OnLeave();
		playing = false;
		Automata.I.SetState(Main.hud, false);
		Automata.I.currentMusicID = 0;
	}
}
