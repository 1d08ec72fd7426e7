/*
 * Loads the saved progress counters for each achievement and builds one list entry per achievement
 * in a scrolling panel. It also keeps each entry's progress in step with the counter it watches.
 * Awake loads every counter from Memory with a default, groups the per-mode counters and sends
 * every change of the differences-found counter to score slot 0. Start then creates the entries in
 * a fixed order and gives each one a callback through Do that turns the watched int into a
 * percentage. OnSignIn later walks that same list to unlock the entries with the plugin, so it
 * depends on Start having run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
	#region SINGLETON ðŸ’ª
	
	private static	Achievements	instance = null;
	public static	Achievements	I { get { return instance; } }
	
	#endregion
	
	#region CONST ðŸ’©
	#endregion
	
	#region DELEGATES âŒš
	#endregion
	
	#region FIELDS âœ
	
	// 1 foitpar entreprise --------------------
	//persistant
	public Persistant_int	nb_facebook;
	public Persistant_int	nb_share;
	public Persistant_int	nb_more_games;

	
	// many fois -------------------------------
	//persistant
	public Persistant_int	nb_differences_found;

	public Persistant_int	nb_images_done;
	public Persistant_int	nb_images_1_stars;
	/// <summary>
	/// Each of these counters is assigned in Awake from a "achievement_"-prefixed Memory key, with
	/// default 0 unless a different default is shown there.
	/// </summary>
	public Persistant_int	nb_images_2_stars;
	public Persistant_int	nb_images_3_stars;
	public Persistant_int	nb_images_3_stars_no_errors;
	public Persistant_int   nb_full_lost;
    public Persistant_int   worst_time_at_the_end_of_image; //in the global mode
	/// <summary>
	/// Loaded with default 60, which is the upper bound used by the sprint percentage formula in
	/// Start, so a fresh value shows 0 progress.
	/// </summary>
	public Persistant_int   best_time_image;
	/// <summary>
	/// Loaded with default 60, the upper bound of the rescue formula in Start, so it also starts at
	/// 0 progress.
	/// </summary>
	public Persistant_int	worst_diff_time_found;
	public Persistant_int	total_money_won;
	public Persistant_int	nb_free;
	public Persistant_int	nb_classic;
	public Persistant_int	nb_hardspot;
	public Persistant_int	nb_blind;
	public Persistant_int	nb_2players;
    public Persistant_int   nb_3stars_blind; //3 star in mode blind
    public Persistant_int   nb_3stars_hard; //3star in mode hardspot
	public Persistant_int   nb_images_bought;
	public Persistant_int   nb_images_played;
	public Persistant_int   nb_inapp;
	public Persistant_int	nb_2players_full_lost;
	public Persistant_int	nb_2players_equality;
	public Persistant_int	nb_perfect; //3stars no mistake
	public Persistant_int	nb_images_with_3stars;
	
	public Persistant_int   nb_done_tuto;
	
	//tableaux
	public Persistant_int[]		nb_modes;
	/// <summary>
	/// The outer index takes the MagmaMenu.DIFF_EASY, DIFF_MEDIUM and DIFF_HARD constants, which
	/// must fall within 0..2 because only three rows are allocated; each row uses the same
	/// five-mode order as nb_modes.
	/// </summary>
	public Persistant_int[][]	nb_modes_diff; //[easy, medium, hard][classique, hardspot, blind, 2players, free]

	#endregion
	
	#region REFS ðŸœ
	
	/// <summary>
	/// Created in Start and filled in creation order by MakeAchievement, so each entry's index
	/// equals its position here.
	/// </summary>
	private	List<VisualAchievement>		allAchievements;
	public	GameObject					prefab_achievement;
	/// <summary>
	/// Set to true only by the Awake of the instance that survives the singleton check.
	/// </summary>
	public	bool						init = false;
	/// <summary>
	/// Found lazily by the first MakeAchievement call; the Refresh calls in Start and DoRefresh
	/// rely on it being set by then.
	/// </summary>
	private	GameObject					achievements_parent;
	
	public	PSD_Layer					scrollbar;
	/// <summary>
	/// Update copies the scrollbar's local position onto this object every frame.
	/// </summary>
	public	GameObject					real_scrollbar;
	
	#endregion
	
	#region EVENTHANDLERS â˜„
	
	public void OnSignIn()
	{
		// The unlock loop is started as a coroutine on D rather than on this component.
		D.StartCoroutine(DoOnSignIn());
	}
	
	//thanks google !!!
	private IEnumerator DoOnSignIn()
	{
		// allAchievements is only created in Start, so this loop needs Start to have run before
		// sign-in.
		foreach (VisualAchievement a in allAchievements)
		{
			if (a.enabled)
			{
				// Only entries whose enabled flag is set are sent to the plugin; entries made
				// without an iOS name have no achievID assigned.
				D.Plugin.unlockAchievement(a.achievID);
				// Waits one frame after each unlock, so n enabled entries take n frames to send.
				yield return null;
			}
		}
	}
	
	#endregion
	
	#region DELEGATES
	#endregion
	
	#region STATIC METHODS	
	#endregion
	
	#region MONOBEHAVIOUR METHODS âš¾	
	
	void Awake()
	{
		// A second copy removes both itself and its GameObject and returns before loading
		// anything, so the counters are loaded only once.
		if (instance != null && instance != this)
		{
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		
		init = true;
		
		// Runs before any counter is loaded; it needs scrollbar to be assigned already.
		InitPanel();
		
		//init5P achievements
		nb_facebook					= Memory.Get("achievement_nb_facebook", 0);
		nb_share					= Memory.Get("achievement_nb_share", 0);
		// On Amazon builds nb_more_games is never loaded, and Start skips its entry under the same
		// check, so the two conditions must stay the same.
		if(!CheckAmazon.is_Amazon) 
			nb_more_games				= Memory.Get("achievement_nb_more_games", 0);
		
		nb_differences_found 		= Memory.Get("achievement_nb_differences_found", 0);
		nb_images_done	 			= Memory.Get("achievement_nb_images_done", 0);
		nb_images_1_stars			= Memory.Get("achievement_nb_images_1_stars", 0);
		nb_images_2_stars 			= Memory.Get("achievement_nb_images_2_stars", 0);
		nb_images_3_stars			= Memory.Get("achievement_nb_images_3_stars", 0);
		nb_images_3_stars_no_errors	= Memory.Get("achievement_nb_images_3_stars_no_errors", 0);
		worst_diff_time_found   	= Memory.Get("achievement_worst_diff_time_found", 60);
		best_time_image		 	 	= Memory.Get("achievement_best_time_image", 60);
		total_money_won				= Memory.Get("achievement_total_money_won", 0);
		nb_free						= Memory.Get("achievement_nb_free", 0);
		nb_classic					= Memory.Get("achievement_nb_classic", 0);
		nb_hardspot					= Memory.Get("achievement_nb_hardspot", 0);
		nb_blind					= Memory.Get("achievement_nb_blind", 0);
		nb_2players					= Memory.Get("achievement_nb_2players", 0);
		nb_images_bought			= Memory.Get("achievement_nb_images_bought", 0);
		nb_images_played			= Memory.Get("achievement_nb_images_played", 0);
		nb_inapp					= Memory.Get("achievement_nb_inapp", 0);
		
		nb_full_lost				= Memory.Get("achievement_nb_full_lost", 0);
		nb_2players_full_lost		= Memory.Get("achievement_nb_2players_full_lost", 0);
		nb_2players_equality		= Memory.Get("achievement_nb_2players_equality", 0);
		nb_perfect					= Memory.Get("achievement_nb_perfect", 0);
		
		nb_done_tuto				= Memory.Get("achievement_nb_done_tuto", 0);
		
		worst_time_at_the_end_of_image = Memory.Get("achievement_worst_time_at_the_end_of_image", 60);
		
		// The key ends in "hardspot" while the field is named nb_3stars_hard; the key string is
		// what ties this counter to its stored value.
		nb_3stars_hard				= Memory.Get("achievement_nb_3stars_hardspot", 0);
		nb_3stars_blind				= Memory.Get("achievement_nb_3stars_blind", 0);
		
		nb_images_with_3stars		= Memory.Get("achievement_nb_images_with_3stars", 0);
		
		// Groups the five mode counters in the order classic, hardspot, blind, 2players, free, so
		// the same counter objects can be reached by mode index.
		nb_modes = new Persistant_int[5]{nb_classic, nb_hardspot, nb_blind, nb_2players, nb_free};
		nb_modes_diff = new Persistant_int[3][];
		
		//easy
		nb_modes_diff[MagmaMenu.DIFF_EASY] = new Persistant_int[5]{Memory.Get("easy_achievement_nb_classic", 0),
				Memory.Get("easy_achievement_nb_hardspot", 0),
				Memory.Get("easy_achievement_nb_blind", 0),
				Memory.Get("easy_achievement_nb_2players", 0),
				Memory.Get("easy_achievement_nb_free", 0)};
		
		//medium
		nb_modes_diff[MagmaMenu.DIFF_MEDIUM] = new Persistant_int[5]{Memory.Get("medium_achievement_nb_classic", 0),
				Memory.Get("medium_achievement_nb_hardspot", 0),
				Memory.Get("medium_achievement_nb_blind", 0),
				Memory.Get("medium_achievement_nb_2players", 0),
				Memory.Get("medium_achievement_nb_free", 0)};
		
		//hard
		nb_modes_diff[MagmaMenu.DIFF_HARD] = new Persistant_int[5]{Memory.Get("hard_achievement_nb_classic", 0),
				Memory.Get("hard_achievement_nb_hardspot", 0),
				Memory.Get("hard_achievement_nb_blind", 0),
				Memory.Get("hard_achievement_nb_2players", 0),
				Memory.Get("hard_achievement_nb_free", 0)};
		
		PluginProps.Leaderboard leaderboard = new PluginProps.Leaderboard();
		leaderboard.idIOS = "com.renrivan.game.SpotTheDifferences2.Differences";
		leaderboard.idAndroid = "GPGS_LEADERBOARD_ID";
		
		// Every value passed to this callback is sent as a score to slot 0 of the plugin.
		nb_differences_found.Do( (int x) => {
				
				D.Plugin.submitScore(0,x);
			});
		
	}
	
	void Start()
	{
		// The list is rebuilt here on each Start, and every MakeAchievement call below appends to
		// it.
		allAchievements = new List<VisualAchievement>();
		
		// 1 foitpar entreprise --------------------
		
		{
			// Each block has its own braces, so every lambda captures its own `a` and updates only
			// the entry made in that block.
			VisualAchievement	a = MakeAchievement("facebook", "GPGS_ACHIEVEMENT_ID_01", "RenriVanFan");
			// Dividing by 1f means a single event brings the percentage to 1.
			nb_facebook.Do( (int x) => { a.percentage = x / 1f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("achiev_share", "GPGS_ACHIEVEMENT_ID_02", "ShareYourJoy");
			nb_share.Do( (int x) => { a.percentage = x / 1f; });
		}
		if(!CheckAmazon.is_Amazon) {
			{
				VisualAchievement	a = MakeAchievement("more_games", "GPGS_ACHIEVEMENT_ID_03", "MoreGames");
				nb_more_games.Do( (int x) => { a.percentage = x / 1f; });
			}
		}
		
		// many fois -------------------------------
		
		{
			VisualAchievement	a = MakeAchievement("tutorial", "GPGS_ACHIEVEMENT_ID_04", "Tutorial");
			nb_done_tuto.Do( (int x) => { a.percentage = x / 1f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("1star", "GPGS_ACHIEVEMENT_ID_05", "OneStar");
			a.name = "Finir une image avec 1 étoile";
			a.description = "...";
			nb_images_1_stars.Do( (int x) => { a.percentage = x / 1f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("2star", "GPGS_ACHIEVEMENT_ID_06", "TwoStars");
			a.name = "Finir une image avec 2 étoiles";
			a.description = "...";
			nb_images_2_stars.Do( (int x) => { a.percentage = x / 1f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("3star", "GPGS_ACHIEVEMENT_ID_07", "ThreeStars");
			a.name = "Finir une image avec 3 étoiles";
			a.description = "...";
			nb_images_3_stars.Do( (int x) => { a.percentage = x / 1f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("3starall", "GPGS_ACHIEVEMENT_ID_08", "StarCollector");
			// Reaches 1 when ten levels hold three stars, for example 5 gives 0.5.
			nb_images_with_3stars.Do( (int x) => { a.percentage = x / 10f; });
		}
		// Subscribes to every level's best_stars so this counter is recomputed when a level
		// reaches three stars.
		Init_NbImagesWith3Stars();
		
		
		// a la fin -------------------------------
		
		{
			VisualAchievement	a = MakeAchievement("rescue", "GPGS_ACHIEVEMENT_ID_09", "TheUltimateDiscovery");
			// The percentage falls linearly from 1 at 3 to 0 at 60; for example x = 20 gives 1 -
			// 17/57, about 0.70. Values under 3 give more than 1 and values over 60 give less than
			// 0.
			worst_diff_time_found.Do( (int x) => { int lt = 3; float ht = 60; a.percentage = 1.0f - (x - lt) / (ht - lt); });
		}
		
		{
			VisualAchievement	a = MakeAchievement("sprint", "GPGS_ACHIEVEMENT_ID_10", "SprinttotheFinishLine");
			// Same scale with lower bound 15: x = 60 gives 0, x = 15 gives 1 and x = 30 gives 1 -
			// 15/45, about 0.67.
			best_time_image.Do( (int x) => { int lt = 15; float ht = 60; a.percentage = 1.0f - (x - lt) / (ht - lt); });
		}
		
		//2 players
		{
			VisualAchievement	a = MakeAchievement("2p", "GPGS_ACHIEVEMENT_ID_11", "AFriendlyGame");
			// These three entries watch the same nb_2players counter with goals of 1, 10 and 50
			// games.
			nb_2players.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("10_2p", "GPGS_ACHIEVEMENT_ID_12", "CompetitiveFriends");
			// For example 5 games gives 0.5 here, while the goal-1 entry above already shows 5.
			nb_2players.Do( (int x) => { a.percentage = x / 10f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("50_2p", "GPGS_ACHIEVEMENT_ID_13", "WhoisthebestSpotter");
			nb_2players.Do( (int x) => { a.percentage = x / 50f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("1_image", "GPGS_ACHIEVEMENT_ID_14", "Startingmycollection");
			a.name = "Premier achat dans la boutique";
			a.description = "...";
			nb_images_bought.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("allimages", "GPGS_ACHIEVEMENT_ID_15", "IwantemAll");
			a.name = "Riche";
			a.description = "Avoir acheté tous les niveaux";
			// A goal of 8 purchases, so 4 bought gives 0.5.
			nb_images_bought.Do( (int x) => { a.percentage = x / 8f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("looser", "GPGS_ACHIEVEMENT_ID_16", "LetscallitTraining");
			a.name = "Bouuh !";
			a.description = "Perdre une partie sans avoir rien trouvé.";
			nb_full_lost.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("2p_looser", "GPGS_ACHIEVEMENT_ID_17", "YouareclearlytheBest");
			a.name = "Winner";
			a.description = "Gagner en mode deux joueurs sans que \n l'autre joueur ne trouve aucune différence";
			nb_2players_full_lost.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("2p_draw", "GPGS_ACHIEVEMENT_ID_18", "StatusQuo");
			a.name = "Draw";
			a.description = "Faire égalité en mode 2 joueurs";
			nb_2players_equality.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("blind_3*", "GPGS_ACHIEVEMENT_ID_19", "BlindEye");
			nb_3stars_blind.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("hard_3*", "GPGS_ACHIEVEMENT_ID_20", "YouaresoFast");
			nb_3stars_hard.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("money_10'000", "GPGS_ACHIEVEMENT_ID_21", "YouarequiteaSaver");
			a.name = "Riche V2";
			a.description = "Avoir plus de 10'000 coins";
			// Watches the player's money in Pref rather than a counter of this class; 2500 coins
			// gives 0.25.
			Pref.I.Money.Do( (int x) => { a.percentage = x / 10000f; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("noerror", "GPGS_ACHIEVEMENT_ID_22", "PrecisionisyourLastName");
			a.name = "Perfect";
			a.description = "Avoir trois étoiles sans faire d'erreur";
			nb_images_3_stars_no_errors.Do( (int x) => { a.percentage = x; });
		}
		
		//images
		
		{
			VisualAchievement	a = MakeAchievement("img1", "GPGS_ACHIEVEMENT_ID_23", "1TheaterEnigma");
			// Each level entry reads Loader.I.levels by a fixed index 0 to 11, so Start needs
			// Loader.I set up with at least twelve levels.
			Loader.I.levels[0].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img2", "GPGS_ACHIEVEMENT_ID_24", "2ParkEnigma");
			Loader.I.levels[1].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img3", "GPGS_ACHIEVEMENT_ID_25", "3DreamEnigma");
			Loader.I.levels[2].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img4", "GPGS_ACHIEVEMENT_ID_26", "4ClassPhotoEnigma");
			Loader.I.levels[3].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img5", "GPGS_ACHIEVEMENT_ID_27", "5BirthdayPartyEnigma");
			Loader.I.levels[4].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img6", "GPGS_ACHIEVEMENT_ID_28", "6ForestEnigma");
			Loader.I.levels[5].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img7", "GPGS_ACHIEVEMENT_ID_29", "7ZooEnigma");
			Loader.I.levels[6].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img8", "GPGS_ACHIEVEMENT_ID_30", "8SkiEnigma");
			Loader.I.levels[7].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img9", "GPGS_ACHIEVEMENT_ID_31", "9Dream2Enigma");
			Loader.I.levels[8].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img10", "GPGS_ACHIEVEMENT_ID_32", "10LaboratoryEnigma");
			Loader.I.levels[9].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img11", "GPGS_ACHIEVEMENT_ID_33", "11FantasyEnigma");
			Loader.I.levels[10].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		{
			VisualAchievement	a = MakeAchievement("img12", "GPGS_ACHIEVEMENT_ID_34", "12FoodEnigma");
			Loader.I.levels[11].special_spot.Do( (int x) => { a.percentage = x; });
		}
		
		//refresh after rendering...
		StackChildren	align = SuckLess.Get<StackChildren>(achievements_parent);
		// Stacks the entries under the parent now; DoRefresh does the same pass again one second
		// later.
		align.Refresh();
		StartCoroutine(DoRefresh());
	}
	
	IEnumerator DoRefresh()
	{
		yield return new WaitForSeconds(1.0f);
		
		StackChildren	align = SuckLess.Get<StackChildren>(achievements_parent);
		align.Refresh();
	}
	
	private VisualAchievement MakeAchievement(string textID=null, string android=null, string ios=null)
	{
		if (achievements_parent == null)
		{	
			// The lookup runs only once; later calls reuse the cached parent.
			achievements_parent = SuckLess.Find(this, "Contents");
		}
		
		GameObject	go = Instantiate(prefab_achievement) as GameObject;
		// Gives the new entry this panel's layer so the same camera draws it.
		go.layer = gameObject.layer;
		SuckLess.SetParent(go, achievements_parent);
		
		VisualAchievement	a = SuckLess.Add<VisualAchievement>(go);
		// The index is taken before the Add below, so it starts at 0 and follows creation order.
		a.index = allAchievements.Count;
		a.translation = textID;
		
		// iOS identifiers are this prefix followed by the ios argument, while the Android
		// identifier is used unchanged.
		const string prefix = "com.renrivan.game.SpotTheDifferences2.";
		
		// With no iOS name the entry gets no achievID and is still added to the list.
		if (ios != null)
		{
			PluginProps.Achievement achiev = new PluginProps.Achievement();
			achiev.idAndroid = android;
			achiev.idIOS = prefix + ios;
			a.achievID = achiev;
		}
		
		allAchievements.Add(a);
		
		return a;
	}
	
	private void InitPanel()
	{
		UIPanel	panel = SuckLess.Get<UIPanel>(gameObject);
		
		float	w = PSD_UI.width;
		float	h = scrollbar.ui_height;
		// NGUI reads this Vector4 as center x, center y, width, height. With w = 640, h = 800 and
		// the scrollbar at y = 100, the center is (320, -300), so the clip area spans 800 units
		// down from y = 100.
		panel.baseClipRegion = new Vector4(w/2, scrollbar.transform.localPosition.y - h/2, w, h);
	}
	
	private void Update()
	{
		real_scrollbar.transform.localPosition = scrollbar.transform.localPosition;
	}
	
	#endregion
	
	#region METHODS
	
	private int NbImagesWith3Stars()
	{
		// Counts only levels whose best is exactly 3 stars.
		int res = 0;
		
		foreach (Loader.Level level in Loader.I.levels)
		{
			if (level.best_stars.Value == 3)
			{
				res++;
			}
		}
		
		return res;
	}
	
	private void CheckNbImagesWith3Stars()
	{
		int n = NbImagesWith3Stars();
		
		int nb = nb_images_with_3stars.Value;
		
		// The stored count is only ever raised here, never lowered. With 2 stored, a recount of 3
		// stores 3, while a recount of 1 keeps 2.
		if (nb < n)
		{
			nb_images_with_3stars.Value = n;
		}
	}
	
	private void Init_NbImagesWith3Stars()
	{
		foreach (Loader.Level level in Loader.I.levels)
		{
			level.best_stars.Do( (int x) => {
				
				// Values below 3 cause no recount, so lower star results never touch the counter.
				if (x >= 3)
				{
					CheckNbImagesWith3Stars();
				}
			});
		}
	}
	
	#endregion	
}
