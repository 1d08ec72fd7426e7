using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// The start kept running, for rounds whose differences (chosen at random) are read from a look.
	/// </summary>
	sealed class Live : IDisposable
	{
		readonly Process p;
		readonly StringBuilder err = new StringBuilder();

		public Live(Start s, string scene) {
			p = s.Launch(scene);
			p.ErrorDataReceived += (o, e) => { lock (err) err.AppendLine(e.Data); };
			p.BeginErrorReadLine();
		}

		/// <summary>Runs the commands, then a look; what they printed.</summary>
		public string Do(string commands) {
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\nlook\n");
			p.StandardInput.Flush();
			var o = new StringBuilder();
			string l;
			while ((l = p.StandardOutput.ReadLine()) != null) {
				o.AppendLine(l);
				if (l.StartsWith("sounds: ") || l == "screen: none") break;
			}
			return o.ToString();
		}

		/// <summary>The differences drawn in a look, as "Picture Left/spot_3".</summary>
		public static List<string> Drawn(string look) {
			var d = new List<string>();
			foreach (Match m in Regex.Matches(look, @"(Picture \w+) draws: (.*)")) {
				foreach (string s in m.Groups[2].Value.Trim().Split(", ")) {
					if (s.StartsWith("spot_")) d.Add(m.Groups[1].Value + "/" + s);
				}
			}
			return d;
		}

		public static int Clock(string look) {
			return int.Parse(Regex.Matches(look, @"Clock: (\d+)").Last().Groups[1].Value);
		}

		public void Dispose() {
			p.StandardInput.Write("quit\n");
			p.StandardInput.Close();
			p.WaitForExit(20000);
			Assert.DoesNotContain("exception", err.ToString());
		}
	}

	static Start Returning(params object[] kv) {
		var s = new Start();
		s.Save(new object[] { "first_game_ever", 0, "first_game", 0, "tuto", 0 }.Concat(kv).ToArray());
		return s;
	}

	static long Minute() {
		return DateTime.Now.Ticks / 600000000;
	}

	static string Tap(IEnumerable<string> spots) {
		return string.Join("; ", spots.Select(x => "tap " + x));
	}

	[Fact]
	public void ModeAndDifficultyChosenRememberedAndPlayed() {
		var s = Returning("unlocked_1_1", 1);
		string o = s.Run("tap BTN Play; tap BTN Fast; tap BTN Hard; tap BTN Medium; look; tap BTN Go Play; wait 1; look");
		string mode = o.Substring(0, o.IndexOf("[plugin] track /Mode"));
		Assert.Contains("BTN Fast (pressed)", mode);
		Assert.Contains("BTN Medium (pressed)", mode);
		Assert.Contains("BTN Hard (inactive)", mode);
		Assert.Contains("[plugin] track /Mode/Play/Medium/Fast", o);
		string round = o.Substring(o.LastIndexOf("screen: "));
		Assert.Contains("screen: InGame", round);
		Assert.Equal(6, Live.Drawn(round).Count);
		Assert.InRange(Live.Clock(round), 27, 29);
		Assert.Equal("1", s.Saved()["Choose Mode"]);
		Assert.Equal("1", s.Saved()["Choose Difficulty"]);

		o = s.Run("tap BTN Play; look");
		Assert.Contains("BTN Fast (pressed)", o);
		Assert.Contains("BTN Medium (pressed)", o);
	}

	[Fact]
	public void RoundFindsMissesAndIsWon() {
		var s = Returning();
		using (var g = new Live(s, "IG")) {
			string o = g.Do("wait 1");
			List<string> spots = Live.Drawn(o);
			Assert.Equal(6, spots.Count);
			Assert.Contains("marks: o, o, o, o, o, o", o);
			string miss = g.Do("tap Picture Left");
			Assert.Contains("sfx_ingame_wrong", miss);
			Assert.InRange(Live.Clock(o) - Live.Clock(miss), 5, 6);
			string find = g.Do(Tap(spots.Take(1)));
			Assert.Contains("sfx_ingame_find1", find);
			Assert.Contains("marks: green, o, o, o, o, o", find);
			o = g.Do(Tap(spots.Skip(1)) + "; wait 1");
			Assert.Contains("popup: none", o);
			Assert.Contains("lbl_unityads_total: = 96", o);
		}
		var saved = s.Saved();
		Assert.Equal("6", saved["achievement_nb_differences_found"]);
		Assert.Equal(6, saved.Keys.Count(k => Regex.IsMatch(k, @"^level_\d+_found_\d$")));
	}

	[Fact]
	public void ClockRunsOutWithTicTacAndGong() {
		var s = Returning();
		string o = s.Run("wait 52; look; wait 6; look", "IG");
		int last = o.LastIndexOf("screen: ");
		Assert.Matches("sounds: .*sfx_ingame_t[ia]c", o.Substring(0, last));
		Assert.DoesNotContain("GoodJob", o.Substring(0, last));
		Assert.Contains("popup: GoodJob Classic", o.Substring(last));
		Assert.Contains("sfx_ingame_gong", o.Substring(last));
		Assert.Contains("LBL Errors: 0 errors", o);
		var saved = s.Saved();
		Assert.Equal("1", saved["achievement_nb_full_lost"]);
		Assert.Equal("1", saved["achievement_nb_images_played"]);
		Assert.False(saved.ContainsKey("achievement_nb_images_done"));
		Assert.Equal("10", saved.GetValueOrDefault("money", "10"));
	}

	[Fact]
	public void HintsUsedWaitedForAndRefilled() {
		var s = Returning("helpers", 0, "last_hint_used", (int)Minute() - 50);
		string o = s.Run("wait 1; tap BTN Help; look", "IG");
		Assert.Matches("alert: No hints left. New hints in (9|10) minutes.", o);
		Assert.Contains("LBL Help Quantity: 0", o);
		Assert.Equal("0", s.Saved()["helpers"]);

		s = Returning("helpers", 0, "last_hint_used", (int)Minute() - 56);
		using (var g = new Live(s, "IG")) {
			o = g.Do("wait 1");
			Assert.Contains("LBL Help Quantity: 2", o);
			string hint = g.Do("tap BTN Help");
			Assert.Contains("LBL Help Quantity: 1", hint);
			Assert.Contains("sfx_ingame_hints", hint);
			Assert.Contains("marks: red, o, o, o, o, o", hint);
			o = g.Do(Tap(Live.Drawn(o)) + "; wait 1; tap BTN UnityAds No");
			Assert.Contains("popup: GoodJob Classic", o);
			Assert.Contains("lbl_increment_credit: + 40", o);
		}
		var saved = s.Saved();
		Assert.Equal("1", saved["helpers"]);
		Assert.InRange(long.Parse(saved["last_hint_used"]), Minute() - 1, Minute());
		Assert.Equal("1", saved["achievement_nb_images_2_stars"]);
		Assert.Equal("50", saved["money"]);
	}

	[Fact]
	public void PauseHoldsClockHidesPictureAndLeads() {
		var s = Returning();
		string o = s.Run("look; tap BTN Pause; wait 5; look; tap Picture Left; tap BTN Continue; wait 1.5; look; "
			+ "key Escape; wait 1; tap BTN New Game; wait 1; look; key p; wait 1; tap BTN Home; wait 1; look", "IG");
		string[] looks = o.Split("screen: ");
		Assert.Contains("popup: Pause", looks[2]);
		Assert.Contains("Picture Left hidden", looks[2]);
		Assert.InRange(Live.Clock(looks[1]) - Live.Clock(looks[2]), 0, 1);
		Assert.Contains("tap: nothing receives Picture Left", o);
		Assert.Contains("popup: none", looks[3]);
		Assert.Equal(6, Live.Drawn(looks[3]).Count);
		Assert.InRange(Live.Clock(looks[2]) - Live.Clock(looks[3]), 1, 2);
		Assert.Contains("popup: none", looks[4]);
		Assert.InRange(Live.Clock(looks[4]), 57, 59);
		Assert.StartsWith("Home", looks[5]);
	}

	[Fact]
	public void BlindHasStopWhichEndsTheRound() {
		var s = Returning("Choose Mode", 2);
		using (var g = new Live(s, "Menu")) {
			string o = g.Do("tap BTN Play; wait 1; tap BTN Go Play; wait 1");
			Assert.Contains("BTN Blind Stop", o);
			Assert.DoesNotContain("BTN Help", o);
			o = g.Do(Tap(Live.Drawn(o).Take(2)) + "; wait 3; tap BTN Blind Stop; wait 1");
			Assert.Contains("lbl_unityads_title: 16", o);
			Assert.Contains("marks: none", o);
			o = g.Do("tap BTN UnityAds No");
			Assert.Contains("popup: GoodJob Classic", o);
			Assert.Contains("coins: 26", o);
		}
		var saved = s.Saved();
		Assert.Equal("1", saved["easy_achievement_nb_blind"]);
		Assert.Equal("1", saved["achievement_nb_full_lost"]);
	}

	[Fact]
	public void TwoPlayersCountEachSideAndKeepTotals() {
		var s = Returning("Choose Mode", 3);
		using (var g = new Live(s, "Main")) {
			string o = g.Do("tap BTN Play; wait 1; tap BTN Go Play; wait 1");
			Assert.DoesNotContain("BTN Help", o);
			var spots = Live.Drawn(o).Select(x => x.Substring(x.IndexOf('/') + 1)).ToList();
			o = g.Do("tap Picture Right; " + Tap(spots.Take(3).Select(x => "Picture Left/" + x))
				+ "; " + Tap(spots.Skip(3).Select(x => "Picture Right/" + x)) + "; wait 1");
			Assert.Contains("popup: GoodJob TwoPlayers", o);
			Assert.Contains("marks: green, green, green, blue, blue, blue, blue, blue", o);
			Assert.Contains("lbl_count_p1: 3", o);
			Assert.Contains("lbl_count_p2: 5", o);
			Assert.Contains("LBL Total Errors P2: Errors: 1", o);
			Assert.Contains("coins: 74", o);
			o = g.Do("tap BTN Next Game; wait 1");
			spots = Live.Drawn(o).Select(x => x.Substring(x.IndexOf('/') + 1)).ToList();
			o = g.Do(Tap(spots.Take(4).Select(x => "Picture Left/" + x))
				+ "; " + Tap(spots.Skip(4).Select(x => "Picture Right/" + x)) + "; wait 1");
			Assert.Contains("lbl_count_p1: 4", o);
			Assert.Contains("lbl_total: 7/9", o);
			Assert.Contains("LBL Total Errors P2: Errors: 1", o);
		}
		var saved = s.Saved();
		Assert.Equal("2", saved["achievement_nb_2players"]);
		Assert.Equal("1", saved["achievement_nb_2players_equality"]);
	}

	[Fact]
	public void ResultRetryReplaysThePictureAndShopLeaves() {
		var s = Returning("money", 830);
		using (var g = new Live(s, "Menu")) {
			string o = g.Do("tap BTN Play; wait 1; tap BTN Go Play; wait 1");
			var spots = Live.Drawn(o);
			o = g.Do(Tap(spots) + "; wait 1; tap BTN UnityAds No");
			Assert.Contains("popup: GoodJob Classic", o);
			Assert.Contains("LBL Errors: 0 errors", o);
			Assert.Contains("lbl_increment_credit: + 64", o);
			Assert.Contains("coins: 894", o);
			Assert.DoesNotContain("shop marker", o);
			o = g.Do("tap BTN Retry Game; wait 1");
			Assert.Contains("popup: none", o);
			Assert.Equal(spots, Live.Drawn(o));
			o = g.Do(Tap(spots) + "; wait 1; tap BTN UnityAds No");
			Assert.Contains("shop marker shown", o);
			o = g.Do("tap BTN Shop; wait 1");
			Assert.Contains("screen: Shop", o);
			Assert.Contains("coins: 958", o);
		}
		var saved = s.Saved();
		Assert.Equal("2", saved["achievement_nb_images_3_stars"]);
		Assert.Equal("2", saved["achievement_nb_perfect"]);
	}

	[Fact]
	public void VideoYesDoublesCoinsAndTenthResultAsksRating() {
		var s = Returning("number_good_job", 9);
		using (var g = new Live(s, "IG")) {
			// A round lost with nothing found has no offer, and does not count.
			string o = g.Do("wait 61; tap BTN Retry Game; wait 1");
			o = g.Do(Tap(Live.Drawn(o)) + "; wait 1; tap BTN UnityAds Yes");
			Assert.Contains("[plugin] rewarded video", o);
			Assert.Contains("popup: GoodJob Classic", o);
			Assert.Contains("lbl_increment_credit: + 96", o);
			Assert.Contains("coins: 106", o);
			Assert.Contains("lbl_rate: ", o);
		}
		var saved = s.Saved();
		Assert.Equal("96", saved["achievement_total_money_won"]);
		Assert.Equal("0", saved["number_good_job"]);
	}

	[Fact]
	public void TutorialHandShowsTheFirstGameInFreeMode() {
		var s = new Start();
		using (var g = new Live(s, "Menu")) {
			string o = g.Do("tap BTN Play; wait 1");
			Match hand = Regex.Match(o, @"tutorial hand points at: .*/(Picture \w+)/Contents/(spot_\d)");
			Assert.True(hand.Success, o);
			var spots = Live.Drawn(o);
			Assert.Equal(8, spots.Count);
			Assert.Contains(hand.Groups[1].Value + "/" + hand.Groups[2].Value, spots);
			o = g.Do("tap " + hand.Groups[1].Value + "/" + hand.Groups[2].Value + "; wait 1");
			Assert.DoesNotContain("tutorial hand", o);
			Assert.Equal("0", s.Saved()["tuto"]);
			Assert.Equal("1", s.Saved()["achievement_nb_done_tuto"]);
			o = g.Do(Tap(spots) + "; wait 1");
			Assert.Contains("popup: GoodJob Classic", o);
			Assert.Contains("coins: 10", o);
		}
		Assert.Equal("0", s.Saved()["first_game_ever"]);
	}

	[Fact]
	public void FinishGameCountsAndKeepsTheBest() {
		var s = Returning("Choose Mode", 1, "Choose Difficulty", 1, "unlocked_1_1", 1, "achievement_worst_diff_time_found", 9);
		using (var g = new Live(s, "Main")) {
			string o = g.Do("tap BTN Play; wait 1; tap BTN Go Play; wait 1");
			var spots = Live.Drawn(o);
			Assert.Equal(6, spots.Count);
			o = g.Do(Tap(spots.Take(5)) + "; wait 3; " + Tap(spots.Skip(5)) + "; wait 1; tap BTN UnityAds No");
			Assert.Contains("popup: GoodJob Classic", o);
			o = g.Do("tap BTN Retry Game; wait 31");
			Assert.Contains("popup: GoodJob Classic", o);
		}
		var saved = s.Saved();
		string level = saved.Keys.First(k => k.EndsWith("_nb_played")).Replace("nb_played", "");
		Assert.Equal("2", saved[level + "nb_played"]);
		Assert.Equal("3", saved[level + "best_stars"]);
		Assert.Equal("2", saved["medium_achievement_nb_hardspot"]);
		Assert.Equal("2", saved["achievement_nb_images_played"]);
		Assert.Equal("1", saved["achievement_nb_images_done"]);
		Assert.Equal("1", saved["achievement_nb_3stars_hardspot"]);
		Assert.Equal("1", saved["achievement_nb_perfect"]);
		Assert.Equal("1", saved["unlocked_1_2"]);
		Assert.Equal("3", saved["achievement_worst_diff_time_found"]);
		Assert.Equal("48", saved["achievement_total_money_won"]);
	}

	[Fact]
	public void EscapeFollowsTheBackTableAndPopupsMaskTheScreen() {
		var s = Returning();
		string o = s.Run("tap BTN Play; key Escape; look; key Escape; look; key Escape; look");
		Assert.Equal(new[] { "Home", "Quit", "Home" }, Screens(o).Skip(0).ToArray());

		o = s.Run("tap BTN Play; wait 1; tap BTN Go Play; wait 62; look; tap Picture Left; tap BTN Shop; look; "
			+ "key Escape; wait 1; look; key Escape; wait 1; look; key Escape; look", "Main");
		Assert.Equal(new[] { "InGame", "Shop", "InGame", "InGame", "InGame" }, Screens(o).ToArray());
		string[] looks = o.Split("screen: ");
		Assert.Contains("popup: GoodJob Classic", looks[1]);
		Assert.Contains("tap: nothing receives Picture Left", o);
		Assert.InRange(Live.Clock(looks[3]), 58, 59);
		Assert.Contains("popup: Pause", looks[4]);
		Assert.Contains("popup: none", looks[5]);

		o = s.Run("wait 62; key Escape; look", "IG");
		Assert.Equal(new[] { "Home" }, Screens(o).ToArray());
	}

	static IEnumerable<string> Screens(string o) {
		return Regex.Matches(o, @"screen: (\S+)").Select(m => m.Groups[1].Value);
	}
}
