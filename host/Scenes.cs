// The start: the scene builders. Each scene (Menu, IG, Main) is created in code with the objects and
// field values it holds, named as the code looks them up. They only create and set; the build order
// is the engine's Awake (and Start) order.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	// Layers: those the code names (Home 10, Quit 14, Shop 19), the others free.
	public const int L_INGAME = 8, L_HUD = 9, L_HOME = 10, L_GJ_CLASSIC = 11, L_GJ_HARDSPOT = 12,
		L_GJ_TWOPLAYERS = 13, L_QUIT = 14, L_ENDGAME = 15, L_PAUSE = 16, L_SETTINGS = 17, L_MODE = 18,
		L_SHOP = 19, L_PRIVATE = 20, L_GOOGLEPLUS = 21, L_ABOUT = 22, L_CHANGELOG = 23, L_ALERT = 24,
		L_TOAST = 25, L_PROMO = 26, L_RATE = 27, L_HIDDEN = 30;

	public static bool amazon;

	/// <summary>
	/// Host.SceneBuilder: creates the objects of the named scene.
	/// </summary>
	public static void Build(string scene) {
		bool menu = scene == "Menu";
		bool ig = scene == "IG";
		amazon = AndroidPlugin.Core.IsAmazon();

		// Holders and singletons, first so that they wake (and start) before the screens.
		B.Obj(null, "CheckAmazon").AddComponent<CheckAmazon>();
		PluginScript plugin = B.Obj(null, "PluginScript").AddComponent<PluginScript>();
		plugin.listInApp = Products();
		GameObject pref = B.Obj(null, "Pref");
		pref.AddComponent<Pref>();
		pref.AddComponent<DDOL_Pref>();
		B.Obj(null, "React").AddComponent<React>();
		GameObject font = B.Obj(null, "FontRef");
		font.AddComponent<FontRef>().font = font.AddComponent<UIFont>();
		B.Obj(null, "CoroutineManager").AddComponent<EmptyBehaviour>();
		GameObject levels = B.Obj(null, "Levels");
		levels.AddComponent<DDOL_Levels>();
		levels.AddComponent<Loader>();
		Sounds();
		GameObject cloud = B.Obj(null, "CloudManager");
		CloudManager cm = cloud.AddComponent<CloudManager>();
		cm.purchaseCount = new PlayerPreference("purchase_count", 0);
		cm.firstGame = new PlayerPreferenceBool("first_game", true);
		cm.neverAsk = new PlayerPreferenceBool("never_ask", false);
		DialogBoxDemoControlScript dialog = cloud.AddComponent<DialogBoxDemoControlScript>();
		B.Obj(null, "InAppManager").AddComponent<InAppManager>();
		B.Obj(null, "Ads").AddComponent<Ads>();
		GameObject save = B.Obj(null, "SaveObjects");
		SaveObjects so = save.AddComponent<SaveObjects>();
		save.AddComponent<DDOL_PrivateZone>();

		// The UI root: every screen sits below it.
		GameObject main = B.Obj(null, "Main");
		main.AddComponent<UIRoot>();
		main.AddComponent<PSD_UI>();

		// The objects SaveObjects carries from one scene to the other.
		so.background = Screens.Background(main).transform;
		GameObject pause = Screens.Pause(main);
		so.pause = pause.transform;
		so.settings = Screens.Settings(main).transform;
		so.achievements = Screens.Toast(main).transform;
		so.mode = Screens.Mode(main).transform;
		GameObject magic = B.Obj(main, "Magic");
		magic.AddComponent<DDOL_Magic>();
		magic.AddComponent<Magic>();
		so.magic = magic.transform;
		GameObject ask4rate = Screens.Ask4Rate(main);
		so.ask4rate = ask4rate.transform;
		dialog.dialbox = ask4rate.transform.Find("Dialog Box").gameObject;

		// The screens of the scene (the three branches of Main.cs).
		GameObject gplus = null;
		UISprite shopIndice = null;
		PromoSpot promo = null;
		if (!ig) {
			Screens.Home(main);
			Screens.Quit(main);
			Screens.Shop(main);
			shopIndice = Screens.PrivateZone(main);
			if (!amazon) gplus = Screens.GooglePlus(main);
			promo = Screens.Promo(main);
		}
		if (!menu) {
			Screens.InGame(main);
			Screens.Hud(main);
			shopIndice = Screens.GoodJob(main, "GoodJob Classic", L_GJ_CLASSIC, false);
			Screens.GoodJob(main, "GoodJob HardSpot", L_GJ_HARDSPOT, false);
			Screens.GoodJob(main, "GoodJob TwoPlayers", L_GJ_TWOPLAYERS, true);
			Screens.EndGame(main);
		}
		if (ig) {
			// The achievement counters the results need, without the collection screen.
			GameObject holder = B.Obj(main, "Achievements Holder");
			holder.layer = L_HIDDEN;
			Screens.Achievements(holder);
		}
		if (!menu && !ig) {
			Screens.Simple(main, "About", L_ABOUT, "lbl_about", "About");
			Screens.Simple(main, "Changelog", L_CHANGELOG, "lbl_changelog", "Changelog");
		}
		GameObject alert = Screens.Alert(main);

		// Main.Start fills the arrays Automata.Start reads; MagmaMenu.Start finds buttons among the
		// active objects, before Automata.Start switches screens off (the shop, after a scene
		// switch from the game).
		main.AddComponent<Main>();
		main.AddComponent<MagmaMenu>();
		Automata automata = main.AddComponent<Automata>();
		automata.isMenu = menu;
		automata.isIG = ig;
		automata.alert = alert;
		automata.shopIndice = shopIndice;
		automata.numberLaunch = new PlayerPreference("number_launch", 0);
		automata.numberGoodJob = new PlayerPreference("number_good_job", 0);
		automata.popupPromo = promo;
		automata.usePromo = menu;

		// Reads MagmaMenu.first_game in Start, so it starts after MagmaMenu.
		if (gplus != null) gplus.AddComponent<GooglePlus>();
		Music();
	}

	/// <summary>
	/// The game's products: the whole pack first, then the in-app id of each level of the catalogue.
	/// </summary>
	static List<PluginProps.InApp> Products() {
		List<PluginProps.InApp> list = new List<PluginProps.InApp>();
		list.Add(Product(InAppManager.pack001));
		foreach (string[] level in Levels()) {
			list.Add(Product(level[1].Trim()));
		}
		return list;
	}

	static PluginProps.InApp Product(string id) {
		PluginProps.InApp p = new PluginProps.InApp();
		p.identifier = id;
		p.consumable = false;
		return p;
	}

	/// <summary>
	/// The lines of the level catalogue, split at commas.
	/// </summary>
	public static List<string[]> Levels() {
		List<string[]> list = new List<string[]>();
		TextAsset data = Resources.Load("levels", typeof(TextAsset)) as TextAsset;
		if (data == null) return list;
		foreach (string raw in data.text.Split('\n')) {
			string line = raw.Trim();
			if (line.Length > 0) list.Add(line.Split(','));
		}
		return list;
	}

	/// <summary>
	/// MakeSound (persistent, with its two looping sources) and the scene's SoundEventManager with
	/// the sound list (a RefAudioClip per field).
	/// </summary>
	static void Sounds() {
		GameObject make = B.Obj(null, "MakeSound");
		make.AddComponent<DDOL_Sound>();
		make.AddComponent<MakeSound>();
		foreach (string n in new string[] { "sfx_ingame_coins_loop", "sfx_ingame_finger_loop" }) {
			AudioSource a = B.Obj(make, n).AddComponent<AudioSource>();
			a.clip = Resources.Load("Sfx/" + n, typeof(AudioClip)) as AudioClip;
			a.loop = true;
			a.playOnAwake = false;
		}

		GameObject sounds = B.Obj(null, "SoundEventManager");
		SoundsList l = sounds.AddComponent<SoundsList>();
		l.m_ingame1 = new RefAudioClip("music_ingame_1");
		l.m_ingame2 = new RefAudioClip("music_ingame_2");
		l.m_ingame3 = new RefAudioClip("music_ingame_3");
		l.m_menu = new RefAudioClip("music_menu");
		l.sfx_back = new RefAudioClip("sfx_menu_back");
		l.sfx_buy = new RefAudioClip("sfx_menu_buy");
		l.sfx_click = new RefAudioClip("sfx_menu_click");
		l.sfx_cutSounds = new RefAudioClip("sfx_menu_cutsounds");
		l.sfx_haveFun = new RefAudioClip("sfx_menu_havefun");
		l.sfx_nextImage = new RefAudioClip("sfx_menu_nextimage");
		l.sfx_nextPage = new RefAudioClip("sfx_menu_nextpage");
		l.sfx_start = new RefAudioClip("sfx_menu_start");
		l.sfx_achievement = new RefAudioClip("sfx_ingame_achievment");
		l.sfx_coinsLoop = new RefAudioClip("sfx_ingame_coins_loop");
		l.sfx_find1 = new RefAudioClip("sfx_ingame_find1");
		l.sfx_find2 = new RefAudioClip("sfx_ingame_find2");
		l.sfx_find3 = new RefAudioClip("sfx_ingame_find3");
		l.sfx_find4 = new RefAudioClip("sfx_ingame_find4");
		l.sfx_find5 = new RefAudioClip("sfx_ingame_find5");
		l.sfx_find6 = new RefAudioClip("sfx_ingame_find6");
		l.sfx_find7 = new RefAudioClip("sfx_ingame_find7");
		l.sfx_find8 = new RefAudioClip("sfx_ingame_find8");
		l.sfx_fingerLoop = new RefAudioClip("sfx_ingame_finger_loop");
		l.sfx_fingerPush = new RefAudioClip("sfx_ingame_fingerpush");
		l.sfx_fingearRealease = new RefAudioClip("sfx_ingame_fingerrealease");
		l.sfx_gong = new RefAudioClip("sfx_ingame_gong");
		l.sfx_hints = new RefAudioClip("sfx_ingame_hints");
		l.sfx_loosetime = new RefAudioClip("sfx_ingame_loosetime");
		l.sfx_pause = new RefAudioClip("sfx_ingame_pause");
		l.sfx_star1 = new RefAudioClip("sfx_ingame_star1");
		l.sfx_star2 = new RefAudioClip("sfx_ingame_star2");
		l.sfx_star3 = new RefAudioClip("sfx_ingame_star3");
		l.sfx_tac = new RefAudioClip("sfx_ingame_tac");
		l.sfx_tic = new RefAudioClip("sfx_ingame_tic");
		l.sfx_wrong = new RefAudioClip("sfx_ingame_wrong");
		// After the list: its Awake reads the list's fields.
		sounds.AddComponent<SoundEventManager>();
	}

	/// <summary>
	/// Music: its Start refreshes the Music setting, which sets the Music buttons (MagmaMenu's
	/// handler), so it comes after MagmaMenu.
	/// </summary>
	static void Music() {
		GameObject music = B.Obj(null, "Music");
		music.AddComponent<DDOL_Music>();
		music.AddComponent<Music>();
	}
}
