/*
 * Fills the result screen when its stage is entered. Start caches label references, and OnEnter
 * writes HUD counters into whichever labels exist. OnEnter then either grades a single-player
 * round with up to three stars or compares the two players' found counts. It also updates
 * achievement counters and the best and worst times, and calls the mode's FinishGame. A coroutine
 * plays one sound per visible star, and another clears the cloud first-game flag half a second
 * later.
 */
using UnityEngine;
using System.Collections;

public class GoodJob : Stage
{
    public static GoodJob I;

	/// <summary>
	/// Looked up once in Start. OnEnter skips any of these that are still null.
	/// </summary>
	UILabel lbl_errors;
	UILabel lbl_time_used;
	UILabel lbl_total_errors;
	UILabel lbl_time_left;
	UILabel lbl_total_time;
	UILabel lbl_total_errors_p1;
	UILabel lbl_total_errors_p2;
	UILabel lbl_total_found_p1;
	UILabel lbl_total_found_p2;
	UILabel lbl_total_found_players;
	UILabel lbl_increment_money;


    public GoodJob() { I = this; }

	void Start()
	{
		lbl_errors = this.Find<UILabel> ("LBL Errors");
		lbl_time_used = this.Find<UILabel> ("LBL Time Used");
		lbl_total_errors = this.Find<UILabel> ("LBL Total Errors");
		lbl_time_left = this.Find<UILabel> ("LBL Time Left");
		lbl_total_time = this.Find<UILabel> ("LBL Total Time");

		lbl_increment_money = this.Find<UILabel> ("lbl_increment_credit");

		lbl_total_errors_p1 = this.Find<UILabel> ("LBL Total Errors P1");
		lbl_total_errors_p2 = this.Find<UILabel> ("LBL Total Errors P2");
		lbl_total_found_p1 =  this.Find<UILabel>("lbl_count_p1");
		lbl_total_found_p2 =  this.Find<UILabel>("lbl_count_p2");
		lbl_total_found_players =  this.Find<UILabel>("lbl_total");


	}


    public override void OnEnter()
    {
		base.OnEnter ();

		// On the first game, clear the flag and preselect the classic mode on the mode screen.
		if(MagmaMenu.I.first_game.Value)
		{
			MagmaMenu.I.first_game.Value = false;
			Main.mode.Get<ModeScreen>().mode.selection = MagmaMenu.MODE_CLASSIC;
		}


		if (lbl_errors != null) {
			lbl_errors.text = HUD.I.nb_errors + " errors";


		}
		if (lbl_time_used != null) {
			// Rounds to whole units and adds a leading minus: 12.6 shows as "- 13".
			lbl_time_used.text = "- "+ Mathf.Round(HUD.I.TimeUsed());
		}
		if (lbl_total_errors != null) {
			lbl_total_errors.text = "42";

		}
		if (lbl_time_left != null) {
			lbl_time_left.text = HUD.I.RemainingTime().ShowTime();
		}
		if (lbl_total_errors != null) {
			lbl_total_errors.text = ""+HUD.I.nb_total_errors;
		}
		if (lbl_total_time != null) {
			lbl_total_time.text = HUD.I.TotalTime().ShowTime();
		}
        if (lbl_total_errors_p1 != null) {
            lbl_total_errors_p1.text = "Errors: " + HUD.I.nb_total_errors_p1;
        }
        if (lbl_total_errors_p2 != null) {
            lbl_total_errors_p2.text = "Errors: " + HUD.I.nb_total_errors_p2;
        }
        if (lbl_total_found_p1 != null) {
            lbl_total_found_p1.text = "" + HUD.I.nb_found_p1;
        }
        if (lbl_total_found_p2 != null) {
            lbl_total_found_p2.text = "" + HUD.I.nb_found_p2;
        }
        if (lbl_total_found_players != null) {
            lbl_total_found_players.text = HUD.I.nb_total_found_p1 + "/" + HUD.I.nb_total_found_p2;
        }

		if (lbl_increment_money != null) {

			int incrementTotal = InGame.I.mode.increment_money;

			// With the ads option on, the shown reward doubles, so an increment of 10 shows as "+
			// 20  ". Zero or a negative total leaves the label empty.
			if(DDOL_Mode.Instance.useUnityAds) incrementTotal = InGame.I.mode.increment_money * 2;


			string s = string.Empty;
			if(incrementTotal > 0)
				s = "+ " +incrementTotal +"  ";
			lbl_increment_money.text = s;
		}

		var stars = new [] { 
				gameObject.Find<UISprite> ("goodjob_star_left_on"), 
				gameObject.Find<UISprite> ("goodjob_star_center_on"), 
				gameObject.Find<UISprite> ("goodjob_star_right_on"),}
			;
			
		int nb_stars = 0; int vis_stars;

		// The star branch runs only if the left star sprite exists. Otherwise the screen is
		// handled as a two-player result.
		if (stars[0]) {
			
				// Stars lost are the targets still unfound plus the cheated ones. With 10 targets,
				// 9 found and 1 cheated, that is 2, which leaves 1 star. vis_stars is clamped at
				// 0, but nb_stars keeps the raw value.
				int to_find = HUD.I.nb_targets - HUD.I.nb_found + HUD.I.nb_cheated;
				nb_stars = vis_stars = 3 - to_find;
				if (vis_stars < 0) vis_stars = 0;
				for(int j = 0; j < stars.Length; j++)
				{
					bool vis = j < vis_stars;
					
					var img = stars[j];
					img.alpha = vis?1:0;
					var layer = img.GetComponent<PSD_Layer>();
					// Sprites without a PSD_Layer keep their alpha but get no staggered appear
					// animation.
					if (layer == null) continue;
					layer.is_visible = vis;
					stars[j].gameObject.Get<AnimLive>().Appear(j*1);
				}

				StartCoroutine( StarAppearSound(vis_stars) );

				// During the cloud first game, star achievements and FinishGame are skipped.
				if(!CloudManager.Instance.firstGame.val)	
					switch (vis_stars)
					{
						case 0: Achievements.I.nb_full_lost.Value++; break;
						case 1: Achievements.I.nb_images_1_stars.Value++; break;
						case 2: Achievements.I.nb_images_2_stars.Value++; break;
						case 3: Achievements.I.nb_images_3_stars.Value++; break;
						default : break;
					}
		
				if(!CloudManager.Instance.firstGame.val && vis_stars == 3 && HUD.I.nb_errors == 0)
					Achievements.I.nb_images_3_stars_no_errors.Value++;

				if(!CloudManager.Instance.firstGame.val)	
					InGame.I.mode.FinishGame(vis_stars);

				// The flag is cleared only after the delay, so every first-game check in this call
				// still sees it set.
				StartCoroutine(delayEndFirstGame(0.5f));
			}
			else
			{
				StarFace starsP1 = this.Find<StarFace>("Star Left");
				StarFace starsP2 = this.Find<StarFace>("Star Right");

				bool equality = (HUD.I.nb_found_p1 == HUD.I.nb_found_p2);
				bool p1_Wins = (HUD.I.nb_found_p1 > HUD.I.nb_found_p2);
                           

				if (equality) {
					// egalite
					Achievements.I.nb_2players_equality.Value++;
					starsP1.star = starsP2.star = StarFace.OK;
				}
              else if(p1_Wins)
				{
					starsP1.star = StarFace.WINNER;
					starsP2.star = StarFace.LOOSER;

				}
              else{
					starsP1.star = StarFace.LOOSER;
					starsP2.star = StarFace.WINNER;
                }

              if (!equality) {
                  
                  // A decisive match where one player found nothing counts as a full loss.
                  if(HUD.I.nb_found_p1 == 0 || HUD.I.nb_found_p2 == 0) Achievements.I.nb_2players_full_lost.Value++;

              }

				// Two-player rounds always report 1 to FinishGame.
				InGame.I.mode.FinishGame(1);
			}

		
		//Progression
		float timeLeft = HUD.I.RemainingTime();		
		int worstTimeLeft = Achievements.I.worst_time_at_the_end_of_image.Value;
		
		// Only a lower remaining time is stored, truncated to an int.
		if(timeLeft < worstTimeLeft)
		{
			Achievements.I.worst_time_at_the_end_of_image.Value = (int)timeLeft;
		}
		
		float timeUsed = HUD.I.TimeUsed();		
		
		int besttime = Achievements.I.best_time_image.Value;


		// Best time is recorded only for a three-star round outside the first game. nb_stars
		// equals 3 only when nothing was left to find or cheated.
		if(!CloudManager.Instance.firstGame.val)

		if(timeUsed < besttime && nb_stars == 3 && !CloudManager.Instance.firstGame.val)
		{
			Achievements.I.best_time_image.Value = (int)timeUsed;
		}
		
    }


    IEnumerator delayEndFirstGame (float delay)
    {
    	yield return new WaitForSeconds(delay);

    	if(CloudManager.Instance.firstGame.val)
        	CloudManager.Instance.firstGame.val = false;
    }
    
	/// <summary>
	/// Plays sounds for stars 1 to nb, one second apart. It always runs for three seconds, even
	/// when nb is 0.
	/// </summary>
	IEnumerator StarAppearSound(int nb)
	{

		for (int j = 0; j < 3; j++) {
		
			if (j < nb) {
				switch (j) {
				case 0:
					Extend_Sound.P(MakeSound.I.sfx_ingame_star1);
					break;
				case 1:
					Extend_Sound.P(MakeSound.I.sfx_ingame_star2);
					break;
				case 2:
					Extend_Sound.P(MakeSound.I.sfx_ingame_star3);
					break;
				}
			}
			yield return new WaitForSeconds(1);
		}
	}
	
}
