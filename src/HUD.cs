/*
 * Runs the in-game heads-up display: the timer bar and countdown label, one mark per target, the
 * limited hint button, and the tick-tock and gong sounds near the end of time. Start looks up the
 * widgets, wires the buttons and calls Init. MakeMarks must run before Found or FoundBy, because
 * those look up the "F"+i children it creates. Each frame, Update refills hints, pauses the timer
 * while the pause camera is active, and blocks input while a pause or good-job popup is active. It
 * also redraws the clock, calls InGame.I.TimeOver once remaining time is negative, and starts or
 * stops the ClockDelay sound loop.
 */
using UnityEngine;
using System.Collections;
using System;

public class HUD : Stage {
	/// <summary>
	/// Minute stamp of the last hint use, or of the last refill in Update, kept through Memory.
	/// </summary>
	public Persistant_int lastHintUsed;
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed HUD.
	/// </summary>
	public static HUD I;

	public GameObject help, stop, pause;
	UISprite clock_elapsing;
	UILabel clock;

	UISprite[] marks, marks_shadow;

	public float height;

	public Timer timer;
	float previous_time;

	/// <summary>
	/// Subtracted from the remaining time in RemainingTime.
	/// </summary>
	public float __error_time = 0;
	public float error_time {
		get {
			return __error_time;
		}
		set {
			__error_time = value;
		}
	}
	public float bonus_time = 0;
	/// <summary>
	/// A negative value turns off the limit: RemainingTime returns 0, and Update stops before
	/// drawing the clock or calling TimeOver.
	/// </summary>
	public float maximum_time = 10;
	public Persistant_int helpers;

	public int nb_cheated = 0;
	public int nb_errors = 0;
	public int nb_total_errors = 0;
	public int nb_total_errors_p1 = 0;
	public int nb_total_errors_p2 = 0;

	public int nb_targets = 0;
	public int nb_total_found = 0;

	public int nb_found_p1 = 0;
	public int nb_total_found_p1 = 0;
	public int nb_found_p2 = 0;
	public int nb_total_found_p2 = 0;
	public int nb_found = 0;

	/// <summary>
	/// Current shown state of each F mark, reallocated whenever nb_targets changes.
	/// </summary>
	bool[] found = null;

	public GameObject marks_root;

	public HUD() {
		I =this;
	}

	public float TimeUsed() {
		return timer == null ? 0 : timer.Elapsed() - previous_time;
	}

	public float TotalTime() {
		return timer == null ? 0 : timer.Elapsed();
	}

	// Use this for initialization
	void Start () {
		lastHintUsed = Memory.Get("last_hint_used",0);
		helpers = Memory.Get ("helpers", 2);
		error_time = 0;

		clock_elapsing = SuckLess.FindFirst<UISprite>(gameObject, "ingame_timer_bar");
		marks_root = SuckLess.RecChild(gameObject, "Marks");
		
		clock_elapsing.type = UIBasicSprite.Type.Filled;
		clock_elapsing.fillDirection = UIBasicSprite.FillDirection.Horizontal;
		clock_elapsing.invert = true;
		
		clock = SuckLess.FindFirst<UILabel>(gameObject, "Clock");

		var timer_bg = SuckLess.FindFirst<PSD_Layer>(gameObject, "ingame_timer_bg");
		var timer_bg_ref = SuckLess.FindFirst<PSD_Layer>(gameObject, "ingame_timer_bg_ref");
		timer_bg.y = timer_bg_ref.y;

		height = 5;
		
		pause = SuckLess.Find(this, "BTN Pause");
		help = SuckLess.Find(this, "BTN Help");
		stop = SuckLess.Find(this, "BTN Blind Stop");

		help.OnClick("h").NoSound().Run += delegate() {
			// 600,000,000 ticks is 60 seconds of 10,000,000 ticks each, so this is whole minutes.
			long time_now = System.DateTime.Now.Ticks / 600000000; //to minutes
            if(helpers.Value <= 0)
			{
				
				Extend_Sound.P(MakeSound.I.sfx_ingame_wrong);
				string noHint = TextManager.translate["no_hints"];
				// If the last hint was at minute 1000 and it is now minute 1010, the message shows
				// 50.
				long hintIn = 60 - (time_now - lastHintUsed.Value);
				noHint = noHint.Replace("XXX",""+hintIn);
				Automata.I.Alert(noHint);
			}
			else
			{
				helpers.Value --;
				// The button sprite state follows the number of hints left.
				SuckLess.Get<ButtonSprite>(help).state_factor = helpers.Value;
				lastHintUsed.Value = (int)time_now;
				InGame.I.Help();
			}
		};

		SuckLess.Get<ButtonSprite>(help).state_factor = helpers.Value;
		SuckLess.Get<ButtonSprite>(help).state = 0;
		
		stop.OnClick("x").Run += delegate() {
			InGame.I.TimeOver();
		};
		
		Init();
	}

	/// <summary>
	/// Clears old marks, then clones the background spot as "M"+j and the lit spot as "F"+j for
	/// each target, spread evenly between the start and end positions.
	/// </summary>
	public void MakeMarks(int nb) {
		nb_targets = nb;

		foreach(Transform child in marks_root.transform) {
			GameObject.Destroy(child.gameObject);
		}

		var rnd = new int[nb];
		for(int i=0; i<nb; i++) {
			rnd[i] = i;
		}

		var tmp = SuckLess.RecChild(gameObject, "ingame_spot_blue_on");
		var ref_go = SuckLess.RecChild(gameObject, "ingame_spot_bg");
		var t = SuckLess.RecChild(gameObject, "ingame_timer_bg");

		var ref_s = ref_go.transform.localPosition;
		int ref_width = SuckLess.Get<UISprite>(ref_go).width;

		int tm_width = SuckLess.Get<UISprite>(t).width;

		// The end x is taken from the timer background's width minus its position, the first
		// mark's x and one mark width.
		var ref_end_pos = new Vector3(
			tm_width - t.transform.localPosition.x - ref_s.x - ref_width, 
			ref_s.y,
			ref_s.z);

		// Offset of the lit spot from the background spot, kept for every clone pair.
		var lbl_pos = ref_go.transform.localPosition - tmp.transform.localPosition;
		var localScale = new Vector3(1, 1, 1);

		for(int j=0; j<nb; j++) {
			int i = rnd[j];

			var x = GameObject.Instantiate(ref_go) as GameObject;
			x.name = "M"+j;
			GameObject.Destroy(SuckLess.Get<PSD_Layer>(x));
			x.transform.parent = marks_root.transform;
			x.transform.localScale = localScale;
			// The fraction is i/(nb-1); with nb = 5 and i = 2 it is 0.5, halfway along.
			var new_pos = Vector3.Lerp(ref_s, ref_end_pos, i*1f/(nb-1));
			x.transform.localPosition = new_pos;

			var s = SuckLess.Get<UISprite>(x);
			s.alpha = 1;

			var l = GameObject.Instantiate(tmp) as GameObject;
			GameObject.Destroy(SuckLess.Get<PSD_Layer>(l));
			l.name = "F"+j;
			l.transform.parent = marks_root.transform;
			l.transform.localScale = localScale;

			l.transform.localPosition = new_pos - lbl_pos;
			// Lit spots start hidden; Found reveals them.
			SuckLess.Get<UISprite>(l).alpha = 0;

			//if Blind mode then remove the dot and take it in the bottom to use as a button
			if(MagmaMenu.I.mode == MagmaMenu.MODE_BLIND)
			{
				// In blind mode the background spot flies to the stop button after two seconds,
				// and its lit spot is never shown.
				StartCoroutine(DisapearMark(x));
				l.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Over 1.5 seconds of Time.fixedTime, moves the mark to the stop button, swelling it and
	/// fading it out, then deactivates it.
	/// </summary>
	IEnumerator DisapearMark(GameObject g)
	{
		yield return new WaitForSeconds(2f);
		Vector3 target = stop.transform.position;
		Vector3 orig = g.transform.position;
		Vector3 origScale = g.transform.localScale;
		UISprite s = SuckLess.Get<UISprite>(g);
		var start = Time.fixedTime;
		while(true) {
			float now = Time.fixedTime;
			float t = now - start;
			t /= 1.5f;
			// When t passes 1 it is clamped, so the final pose is drawn once before the loop
			// exits.
			bool exit = t > 1f;
			if(exit) {
				t = 1;
			}
			
			// Zero at both ends, and lowest at t = 0.5 (-0.375), bending the path downward.
			var vertical = new Vector3(0f, t*(t-1f)*1.5f);
			
			g.transform.position = (1-t)*orig + t*target + vertical;
			// The scale factor peaks at 1.5 at t = 0.5 and returns to 1 at t = 1.
			g.transform.localScale = (1f + 2f*t*(1f-t))*origScale;
			s.alpha = (1f - t);
			
			yield return new WaitForEndOfFrame();
			if(exit) {
				break;
			}
		}
		g.SetActive(false);
	}

	/// <summary>
	/// Hides every lit spot and resets the per-round counts; the total counts are kept.
	/// </summary>
	public void Init() {
		Found(0);
		nb_found_p1 = nb_found_p2 = 0;
		nb_errors = 0;
		nb_cheated = 0;
	}

	/// <summary>
	/// Replaces the timer without touching any counter or bonus_time.
	/// </summary>
	public void UnsafeRestartTimer () {
		timer = new Timer();
		error_time = 0;
	}


	/// <summary>
	/// Full reset, including totals and bonus time, with a new timer.
	/// </summary>
	public void RestartTimer () {
		Init();
		error_time = 0;
		nb_cheated = 0;
		nb_total_errors_p1 = nb_total_errors_p2 = nb_found_p1 = nb_total_errors = nb_errors = 0; 
		nb_total_found_p1 = nb_total_found_p2 = nb_found_p2 = nb_total_found = 0;
		timer = new Timer();
		previous_time = 0;
		bonus_time = 0;
		ShowSelf();
	}

	public float RemainingTime () {
		// For example, a maximum of 10, a bonus of 3, 6 elapsed and 2 error seconds leave 5.
		return (maximum_time < 0 || timer == null) ? 0 : maximum_time + bonus_time - timer.Elapsed() - error_time;
	}

    void Update() {
		var time_now = System.DateTime.Now.Ticks / 600000000;
		// Runs even without a timer: more than 55 minutes after the stamp, hints refill to 2 and
		// the stamp moves to now.
		if(time_now - lastHintUsed.Value > 55)
		{
			lastHintUsed.Value = (int)time_now;
			helpers.Value = 2;
		}
		if(timer == null)
			return;

		if(Main_pause_Camera == null) {
			Main_pause_Camera = SuckLess.Get(Main.pause, "Camera");
		}

		// While the pause camera is shown the timer is paused; OnEnter resumes it.
		if(Main_pause_Camera.activeInHierarchy) {
			if(!timer.paused)
				timer.Pause();
			return;
		}

		if(gameObject_Camera == null)
			gameObject_Camera = SuckLess.Get(gameObject, "Camera");

		if(!gameObject_Camera.activeInHierarchy)
			return;

		bool isWinning = Main.pause.activeInHierarchy ||
			Main.goodjob_classic.activeInHierarchy ||
			Main.goodjob_twoplayers.activeInHierarchy;

		if(gameObject_UICamera == null)
			gameObject_UICamera = SuckLess.Get<UICamera>(gameObject, "Camera");

        if(isWinning) {
			// A mask of 0 stops the UI camera from sending events; otherwise it only targets this
			// object's layer.
			gameObject_UICamera.eventReceiverMask = 0;
        } else {
			gameObject_UICamera.eventReceiverMask = 1 << gameObject.layer;
		}

		if(lbl_help_quantity == null) {
			lbl_help_quantity = SuckLess.Find<UILabel>(this, "LBL Help Quantity");
		}
		lbl_help_quantity.text = ""+helpers.Value;
		
		
		var r = RemainingTime();
		clock_elapsing.fillAmount = r / maximum_time;
		if(!InGame.I.NotPlaying && ShouldShowSelf()) {
			ShowSelf();
		}

		if(maximum_time < 0) 
			return;

		// Negative remaining time is shown as 0.
		clock.text = ""+(int)Mathf.Max(0, r);

		if(r < 0) {
			InGame.I.TimeOver();
		}
		
        //Last seconds playing
        if (r < clock_time) {
            if (InGame.I.playing) {
                if (!clockIsPlaying) {
                    if (MagmaMenu.I.mode == MagmaMenu.MODE_FAST)
                        StartCoroutine("ClockDelay", 0.3f);
                    else
                        StartCoroutine("ClockDelay", 0.6f);
                }
            } else if (InGame.I.won) {
                StopCoroutine("ClockDelay");
                clockIsPlaying = false;
            } else {

                StopCoroutine("ClockDelay");
                clockIsPlaying = false;

                if (isGong) {
                    if (Pref.I.Sound.Value) {
                        SoundEventManager.I.Play(SoundsList.I.sfx_gong, 0);
                    }
                    isGong = false;
                }
            }

        } else {
            StopCoroutine("ClockDelay");
            clockIsPlaying = false;
            isGong = true;
        }
    }

	bool is_fast {
		get {
			return MagmaMenu.I.mode == MagmaMenu.MODE_FAST;
		}
	}

	/// <summary>
	/// Seconds left at which the ticking starts: 2 in fast mode, 8 otherwise.
	/// </summary>
	float clock_time {
		get {
			return is_fast ? 2 : 8;
		}
	}

	public void Pause() {
		timer.Pause();
	}

	/// <summary>
	/// Player 0 counts as player one; any other value counts as player two.
	/// </summary>
	public void Error(int player) {

		if(player == 0)
			nb_total_errors_p1++;
		else
			nb_total_errors_p2++;
		nb_total_errors++;
		nb_errors++;
	}

	/// <summary>
	/// Lit spots F0 to F(N-1) are shown and the rest hidden; only entries whose state changes are
	/// touched.
	/// </summary>
	public void Found(int N) {

		if(found == null || found.Length != nb_targets) {
			found = new bool[nb_targets];
		}

		nb_found = N;

		for(int i=0; i<nb_targets; i++) {
			bool new_state = i < N;
			// Only changed entries are touched: a found spot is shown, a reset one hidden again.
			if(found[i] == new_state) continue;
			found[i] = new_state;
			var s = SuckLess.Get<UISprite>(SuckLess.RecChild(gameObject, "F"+i));
			s.alpha = new_state ? 1f : 0f;
		}
	}

	/// <summary>
	/// A cheated find counts only in nb_cheated. The spot turns red for a cheated find, green for
	/// player 0 and stays blue otherwise.
	/// </summary>
	public void FoundBy(int i, int player, bool cheated) {
		if(cheated) {
			nb_cheated++;
		} else if(player == 0) {
			nb_total_found_p1++;
			nb_found_p1++;
		} else {
			nb_total_found_p2++;
			nb_found_p2++;
		}

		var s = "ingame_spot_blue_on";
		if(cheated) {
			s = "ingame_spot_red_on";
		} else if(player == 0) {
			s = "ingame_spot_green_on";
		}
		
		var ss = SuckLess.Get<UISprite>(SuckLess.RecChild(gameObject, "F"+i));
		ss.spriteName = s;
	}
	
	public void HideSelf() {
		Mode.Hide(I.help);
		Mode.Hide(I.stop);
		Mode.Hide(I.pause);
	}

	/// <summary>
	/// Help and stop return to their saved visibility, while pause is always shown.
	/// </summary>
	public void ShowSelf() {
		Mode.SetVisible(I.help,was_visible_help);
		Mode.SetVisible(I.stop,was_visible_stop);
		Mode.Show(I.pause);
	}

	public bool ShouldShowSelf() {
		return !visible_pause;
	}
	
	public bool visible_help = false;
	public bool visible_stop = false;
	public bool visible_pause = false;
	
	public bool was_visible_help = false;
	public bool was_visible_stop = false;
	public bool was_visible_pause = false;
	
	static RunClick.ClickEvent op = null;

	GameObject Main_pause_Camera;

	GameObject gameObject_Camera;

	UICamera gameObject_UICamera;

	UILabel lbl_help_quantity;

	public override void OnLeave() {
		timer.Pause();
		
		base.OnLeave();
	}

	/// <summary>
	/// On first entry the timer is created by a full restart, then resumed.
	/// </summary>
	public override void OnEnter() {
		base.OnEnter();
		
		if(timer == null ) {
			RestartTimer();
		}
		timer.Continue();

		ShowSelf();
	}

    /// <summary>
    /// Waits the delay and plays a tic or tac, alternating. It then stops the loop, silencing tic
    /// and tac clips, when the pause popup is up. It also stops on a good-job popup; otherwise it
    /// restarts itself by name for the next tick.
    /// </summary>
    IEnumerator ClockDelay(float delay) {
        // Cleared at the start of each run, so each run plays at most one sound.
        playOnce = false;
        yield return new WaitForSeconds(delay);

        if (!playOnce) 
        {
            if (isTac) 
            {
                if (Pref.I.Sound.Value) {
                    SoundEventManager.I.Play(SoundsList.I.sfx_tac, 0);
                }
            } else {
                if (Pref.I.Sound.Value) {
                    SoundEventManager.I.Play(SoundsList.I.sfx_tic, 0);
                }

            }
            isTac = !isTac;
            playOnce = true;
            clockIsPlaying = true;


            if (Automata.I.popup == Main.pause) {
                StopCoroutine("ClockDelay");
                
                for (int i = 0; i < SoundEventManager.I.clips.Count; i++) {  
                    if (SoundEventManager.I.clips[i].clip.name == "sfx_ingame_tic" || SoundEventManager.I.clips[i].clip.name == "sfx_ingame_tac") {
                        SoundEventManager.I.clips[i].Stop();
                    } 
                }

                clockIsPlaying = false;

            } else if (Automata.I.popup == Main.goodjob_classic || Automata.I.popup == Main.goodjob_hardspot || Automata.I.popup == Main.goodjob_twoplayers) {
                StopCoroutine("ClockDelay");
                clockIsPlaying = false;
            } else {
                StopCoroutine("ClockDelay");
                StartCoroutine("ClockDelay", delay);
            }
                
        }


    }

    /// <summary>
    /// Chooses whether the next tick plays the tac or the tic sound.
    /// </summary>
    public bool isTac;
    public bool isGong;
    public bool playOnce;
    public bool clockIsPlaying;
}
