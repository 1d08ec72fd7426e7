// The start: the content of each screen and shared object, as the code looks it up by name. Each
// screen's widgets lie flat under its "Panel" (as a layout import leaves them), its buttons beside
// the state sprites they show.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builders for each screen's content. Each one calls B.Screen to get a screen object with its own
/// layer and a Camera/Panel pair. It then adds that screen's behaviours to the screen object and
/// puts widgets under the object B.Panel returns. Scenes.Build decides which builders a scene
/// calls, and it keeps some of the returned objects.
/// </summary>
static class Screens
{
	// Menu screens.

	public static void Home(GameObject main) {
		// B.Screen sets the layer before it creates Camera and Panel, and B.Obj copies a parent's
		// layer. So every widget made below inherits layer 10. With no on argument, the camera's
		// masks start at 0.
		GameObject s = B.Screen(main, "Home", Scenes.L_HOME);
		s.AddComponent<Home>();
		GameObject p = B.Panel(s);
		// The logo gets its own holder with AlignCenter. The sprite inside it is placed relative
		// to that holder, not to the Panel.
		GameObject logo = B.Obj(p, "Logo");
		logo.AddComponent<AlignCenter>();
		B.Sprite(logo, "home_logo", 0, 40, 400, 120);
		B.Label(p, "LBL Coins", "", 40, 20);
		// With states 3, this makes home_btn_play_off, _on and _inactive, each 120x60 at 400,300,
		// as siblings under p. Then comes the "BTN Play" object, which holds a collider, a
		// ButtonSprite and RunClick.
		B.Button(p, "BTN Play", "home_btn_play", 3, 400, 300);
		B.Button(p, "BTN Private Zone", "home_btn_private", 3, 200, 420);
		B.Button(p, "BTN Shop", "home_btn_shop", 3, 600, 420);
		// The Amazon build moves these four to their "tmp_" places (PSD_Layer, layer 10).
		Live(p, "BTN Settings", "home_btn_settings", 40, 560);
		Live(p, "BTN Facebook", "home_btn_facebook", 200, 560);
		Live(p, "BTN Share", "home_btn_share", 360, 560);
		Live(p, "BTN Newsletter", "home_btn_newsletter", 520, 560);
		if (!Scenes.amazon) {
			B.Button(p, "BTN Magma News", "home_btn_news", 3, 680, 560);
			B.Button(p, "BTN More Games", "home_btn_moregames", 3, 840, 560);
			// These three buttons share the place 900,40, so their sprites overlap there.
			B.Button(p, "BTN Game Center", "home_btn_gamecenter", 3, 900, 40);
			B.Button(p, "BTN Google+", "home_btn_googleplus", 3, 900, 40);
			B.Button(p, "BTN Google+ DC", "home_btn_googleplus_dc", 3, 900, 40);
		}
	}

	/// <summary>
	/// A two-sprite button whose sprites move (AnimLive), with the "tmp_" copies the Amazon layout
	/// takes its places from.
	/// </summary>
	static void Live(GameObject p, string name, string sprite, float x, float y) {
		// Off and on sprites sit at the same spot, and each one moves on its own through AnimLive.
		UISprite off = B.Sprite(p, sprite + "_off", x, y, 120, 60);
		UISprite on = B.Sprite(p, sprite + "_on", x, y, 120, 60);
		off.gameObject.AddComponent<AnimLive>();
		on.gameObject.AddComponent<AnimLive>();
		foreach (string n in new string[] { sprite + "_off", sprite + "_on" }) {
			// For "BTN Settings" at 40,560, the two tmp_ copies sit at 20,560. ForceAlpha and
			// ignore_alpha are set on both.
			UISprite tmp = B.Sprite(p, "tmp_" + n, x - 20, y, 120, 60);
			tmp.gameObject.AddComponent<ForceAlpha>();
			tmp.GetComponent<PSD_Layer>().ignore_alpha = true;
		}
		// Only the off and on sprites are given, so this button has no inactive widget.
		B.Button(p, name, new UIWidget[] { off, on }, new UIWidget[0]);
	}

	public static void Quit(GameObject main) {
		// With states 2, B.Button's loop makes only the _off and _on sprites.
		GameObject s = B.Screen(main, "Quit", Scenes.L_QUIT);
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_title", "Quit the game?", 300, 200);
		B.Button(p, "BTN Quit", "quit_btn_yes", 2, 300, 320);
		B.Button(p, "BTN Back", "quit_btn_no", 2, 560, 320);
	}

	public static void Shop(GameObject main) {
		GameObject s = B.Screen(main, "Shop", Scenes.L_SHOP);
		s.AddComponent<Stage>();
		s.AddComponent<Shop>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_credit", "", 40, 20);
		B.Label(p, "lbl_image_ident", "", 480, 80);
		B.Label(p, "lbl_comingsoon", "Coming soon", 400, 300);
		// B.Obj with coordinates sets localPosition directly, so this holder has no PSD_Layer. Its
		// ShopList flag is false here and true in the collection screen.
		GameObject list = B.Obj(p, "Slideshow", 300, -140);
		list.AddComponent<Slideshow>();
		list.AddComponent<ShopList>().private_zone = false;
		if (!Scenes.amazon) {
			// Four empty textures of 480x300. For each slideshow, Look reports the current child
			// and its texture's name.
			GameObject pack = B.Obj(p, "Slideshow Pack", 300, -140);
			pack.AddComponent<Slideshow>();
			for (int i = 0; i < 4; i++) {
				B.Texture(pack, "Image " + i, 480, 300);
			}
		}
		B.Button(p, "BTN Shop Prev", "shop_btn_prev", 3, 200, 300);
		B.Button(p, "BTN Shop Next", "shop_btn_next", 3, 840, 300);
		// The Amazon layout puts the coins button, its coin and price at tmp_btn_buy_amazon.
		B.Button(p, "BTN Buy With Coins", "shop_btn_buy_coins", 3, 300, 520);
		B.Sprite(p, "shop_icn_coin", 300, 480, 40, 40);
		B.Label(p, "lbl_price_left", "", 350, 480, 120, 40);
		// This is the same ForceAlpha and ignore_alpha pair as Live's tmp_ copies.
		UISprite tmp = B.Sprite(p, "tmp_btn_buy_amazon", 440, 520, 120, 60);
		tmp.gameObject.AddComponent<ForceAlpha>();
		tmp.GetComponent<PSD_Layer>().ignore_alpha = true;
		if (!Scenes.amazon) {
			B.Button(p, "BTN Buy With Money", "shop_btn_buy_money", 3, 600, 520);
			B.Label(p, "lbl_price_right", "", 620, 480, 120, 40);
			B.Button(p, "BTN Buy Pack With Money", "shop_btn_buy_pack", 3, 440, 520);
			B.Label(p, "lbl_price_pack", "", 460, 480, 160, 40);
			B.Button(p, "BTN Shop Images", "shop_btn_tab_images", 3, 200, 120);
			B.Button(p, "BTN Shop Pack", "shop_btn_tab_pack", 3, 400, 120);
			B.Button(p, "BTN Restore Purchase", "shop_btn_restore", 3, 840, 40);
		}
		B.Button(p, "BTN Back", "shop_btn_back", 3, 20, 560);
	}

	/// <summary>
	/// The collection: its images tab and its achievements tab. Returns the shop marker.
	/// </summary>
	public static UISprite PrivateZone(GameObject main) {
		GameObject s = B.Screen(main, "Private Zone", Scenes.L_PRIVATE);
		s.AddComponent<PrivateZone>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_titre", "", 400, 20);
		B.Label(p, "lbl_credit", "", 40, 20);
		B.Button(p, "BTN My Images", "private_btn_tab_images", 3, 200, 100);
		B.Button(p, "BTN Achievements", "private_btn_tab_achievements", 3, 400, 100);
		B.Button(p, "BTN Shop", "private_btn_shop", 3, 840, 40);
		// Scenes.Build keeps this marker as shopIndice unless the in-game branch replaces it. For
		// "Menu" this one stays, and for "Main" both branches run, so GoodJob Classic's marker
		// wins.
		UISprite indice = B.Sprite(p, "private_btn_shop_indice", 900, 30, 30, 30);
		B.Button(p, "BTN Back", "private_btn_back", 3, 20, 560);

		GameObject images = B.Obj(p, "My Images");
		images.tag = "Images";
		// Slideshow, ShopList, collider and ColliderSizeChildren all sit on one object, 300,-160
		// inside "My Images".
		GameObject list = B.Obj(images, "Panel My Images", 300, -160);
		list.AddComponent<Slideshow>();
		list.AddComponent<ShopList>().private_zone = true;
		list.AddComponent<BoxCollider>();
		list.AddComponent<ColliderSizeChildren>();
		B.Button(images, "BTN Images Prev", "private_btn_prev", 3, 200, 300);
		B.Button(images, "BTN Images Next", "private_btn_next", 3, 840, 300);
		B.Button(images, "BTN Play Current", "private_btn_play", 3, 440, 500);
		// These labels start empty, and Look prints only labels with text.
		B.Label(images, "lbl_countplayed", "", 300, 460, 120, 40);
		B.Label(images, "lbl_countspots", "", 600, 460, 120, 40);

		// The achievements list is built with this Panel as parent. It then gets the
		// "Achievements" tag, next to "My Images" tagged "Images".
		GameObject achievements = Achievements(p);
		achievements.tag = "Achievements";
		return indice;
	}

	/// <summary>
	/// The achievement list: Achievements with its clipping panel, scrollbars, the "Contents" it
	/// stacks its rows in, and the row template (under an inactive holder).
	/// </summary>
	public static GameObject Achievements(GameObject parent) {
		// Called from the collection here, and from Scenes.Build in IG under a holder on layer 30.
		// Since B.Obj copies the parent's layer, everything below ends on layer 30 there.
		GameObject a = B.Obj(parent, "Achievements", 0, -160);
		a.AddComponent<UIPanel>();
		// The laid-out sprite is kept for its PSD_Layer as list.scrollbar. The separate unlaid
		// "Scrollbar" sprite becomes real_scrollbar.
		PSD_Layer scrollbar = B.Sprite(a, "achievements_scrollbar", 1000, 160, 20, 400).GetComponent<PSD_Layer>();
		UISprite real = B.Plain(a, "Scrollbar", 20, 400);
		GameObject contents = B.Obj(a, "Contents");
		contents.AddComponent<BoxCollider>();
		StackChildren stack = contents.AddComponent<StackChildren>();
		// The drag component lives on Contents itself, next to its collider, and StackChildren
		// gets it as drag.
		stack.drag = contents.AddComponent<UIDragObject>();

		GameObject prefabs = B.Obj(a, "Prefabs");
		// The inactive holder keeps the row template out of every activeInHierarchy check, so Look
		// never prints its labels.
		prefabs.SetActive(false);
		GameObject row = B.Obj(prefabs, "Achievement");
		// The icon is a plain 80x80 sprite with a TopLeft pivot, placed at the row's origin.
		UISprite icon = B.Plain(row, "tmp_logo_achievement", 80, 80);
		icon.pivot = UIWidget.Pivot.TopLeft;
		Row(row, "lbl_achievement_title", 100, 0);
		Row(row, "lbl_achievement_label", 100, -40);
		Row(row, "lbl_achievement_percent", 700, 0);

		// Added after the scrollbars, Contents and template exist, with its three fields set right
		// after.
		Achievements list = a.AddComponent<Achievements>();
		list.scrollbar = scrollbar;
		list.real_scrollbar = real.gameObject;
		list.prefab_achievement = row;
		return a;
	}

	/// <summary>
	/// Row labels have no PSD_Layer and no text. They are 500x40 with a TopLeft pivot, at the
	/// localPosition given.
	/// </summary>
	static UILabel Row(GameObject row, string name, float x, float y) {
		GameObject go = B.Obj(row, name, x, y);
		UILabel l = go.AddComponent<UILabel>();
		l.width = 500;
		l.height = 40;
		l.pivot = UIWidget.Pivot.TopLeft;
		return l;
	}

	/// <summary>
	/// The game services popup; GooglePlus itself is added once MagmaMenu is there.
	/// </summary>
	public static GameObject GooglePlus(GameObject main) {
		// Built only outside the Amazon build, and returned so Scenes.Build can add GooglePlus
		// after MagmaMenu.
		GameObject s = B.Screen(main, "GooglePlus", Scenes.L_GOOGLEPLUS);
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_g+_login", "", 400, 120);
		B.Button(p, "BTN G+ Connexion", "gplus_btn_connect", 3, 400, 200);
		B.Button(p, "BTN G+ Achievements", "gplus_btn_achievements", 3, 400, 300);
		B.Button(p, "BTN G+ Leaderboard", "gplus_btn_leaderboard", 3, 400, 400);
		B.Button(p, "BTN Back", "gplus_btn_back", 3, 20, 560);
		return s;
	}

	/// <summary>
	/// The cross-promotion popup; Automata destroys its great-grandparent (this "Promo") when
	/// promotions are off.
	/// </summary>
	public static PromoSpot Promo(GameObject main) {
		// With on true, the camera's masks start at 1 << 26, so this popup draws from the start.
		GameObject s = B.Screen(main, "Promo", Scenes.L_PROMO, true);
		GameObject spot = B.Obj(B.Panel(s), "Promo Spot", 0, 200);
		// The tween's from matches the spot's start, so enabling it slides the spot from 0,200 to
		// 0,0 in half a second.
		TweenPosition tp = spot.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, 200, 0);
		tp.to = new Vector3(0, 0, 0);
		tp.duration = 0.5f;
		tp.enabled = false;
		B.Sprite(spot, "promo_bg", 0, 0, 400, 120);
		UILabel title = B.Label(spot, "lbl_promo_title", "", 20, 20);
		// PromoSpot is added after its title label exists, then gets that label.
		PromoSpot promo = spot.AddComponent<PromoSpot>();
		promo.lbl_title = title;
		return promo;
	}

	public static void Simple(GameObject main, string name, int layer, string label, string text) {
		GameObject s = B.Screen(main, name, layer);
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		B.Label(p, label, text, 400, 100);
		// The back sprites come from the lowered screen name. "About" gives about_btn_back_off,
		// _on and _inactive.
		B.Button(p, "BTN Back", name.ToLower() + "_btn_back", 3, 20, 560);
	}

	// The objects carried across scenes.

	public static GameObject Background(GameObject main) {
		// Not a screen: there is no camera here, only a holder moved to layer 8, which the texture
		// made below inherits.
		GameObject bg = B.Obj(main, "Background");
		bg.layer = Scenes.L_INGAME;
		DDOL_Background d = bg.AddComponent<DDOL_Background>();
		// The black cover is 1067x640 and starts opaque. Its tween fades it from 1 to 0 over 0.5s
		// once enabled, and DDOL_Background holds that tween.
		UITexture black = B.Texture(bg, "Black Background", 1067, 640);
		black.alpha = 1;
		TweenAlpha ta = black.gameObject.AddComponent<TweenAlpha>();
		ta.from = 1;
		ta.to = 0;
		ta.duration = 0.5f;
		ta.enabled = false;
		d.blackBackground = ta;
		return bg;
	}

	public static GameObject Pause(GameObject main) {
		GameObject s = B.Screen(main, "Pause", Scenes.L_PAUSE);
		s.AddComponent<DDOL_Pause>();
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_pause", "Pause", 400, 60);
		B.Button(p, "BTN Continue", "pause_btn_continue", 3, 400, 160);
		B.Button(p, "BTN New Game", "pause_btn_newgame", 3, 400, 260);
		B.Button(p, "BTN Home", "pause_btn_home", 3, 400, 360);
		// Toggle makes four sprites, pause_btn_sound_no_off, _no_on, _yes_off and _yes_on, each at
		// B.Sprite's defaults: 0,0 and 100x60.
		B.Toggle(p, "BTN Global Sound", "pause_btn_sound");
		if (!Scenes.amazon) B.Button(p, "BTN Other Games", "pause_btn_othergames", 3, 800, 560);
		// A popup's camera is off until it is shown (the HUD holds the clock while this one is on).
		s.transform.Find("Camera").gameObject.SetActive(false);
		return s;
	}

	public static GameObject Settings(GameObject main) {
		GameObject s = B.Screen(main, "Settings", Scenes.L_SETTINGS);
		s.AddComponent<DDOL_Settings>();
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		B.Label(p, "lbl_settings", "Settings", 400, 40);
		// The three toggles all use default positions, so their sprites share 0,0.
		B.Toggle(p, "BTN Sound", "settings_btn_sound");
		B.Toggle(p, "BTN Music", "settings_btn_music");
		B.Toggle(p, "BTN Tuto", "settings_btn_tuto");
		// An icon-and-label button laid out by ButtonICN (which adds its own collider).
		GameObject privacy = B.Obj(p, "BTN Privacy Policy", 400, -500);
		B.Plain(privacy, "ICN", 40, 40);
		UILabel lbl = B.Obj(privacy, "LBL").AddComponent<UILabel>();
		lbl.text = "Privacy Policy";
		lbl.width = 300;
		lbl.height = 40;
		// ButtonICN is added after its ICN sprite and LBL label children exist. This object gets
		// no ButtonSprite or RunClick.
		privacy.AddComponent<ButtonICN>();
		B.Button(p, "BTN Back", "settings_btn_back", 3, 20, 560);
		return s;
	}

	public static GameObject Mode(GameObject main) {
		GameObject s = B.Screen(main, "Mode", Scenes.L_MODE);
		s.AddComponent<DDOL_Mode>();
		s.AddComponent<Stage>();
		GameObject p = B.Panel(s);
		List<UISprite> sprites = new List<UISprite>();
		List<UILabel> labels = new List<UILabel>();

		GameObject modes = B.Obj(p, "Choose Mode");
		// Each sprite prefix is the lowered name without spaces: "Two Players" gives
		// mode_btn_twoplayers. The buttons' x runs from 100 (i=0) to 820 (i=4), 180 apart.
		string[] names = { "Classic", "Fast", "Blind", "Two Players", "Free" };
		List<ButtonSprite> choices = new List<ButtonSprite>();
		for (int i = 0; i < names.Length; i++) {
			string n = names[i].ToLower().Replace(" ", "");
			ButtonSprite b = B.Button(modes, "BTN " + names[i], "mode_btn_" + n, 3, 100 + 180 * i, 160);
			// ws[0] is the _off sprite B.Sprite created, so the cast to UISprite holds. These five
			// sprites are what ResizeGameMode gets.
			sprites.Add((UISprite)b.ws[0]);
			choices.Add(b);
		}
		modes.AddComponent<Choose>().choices = choices.ToArray();

		// Difficulty tabs: a label each, with the frame and tab textures ButtonSprite colours.
		GameObject diffs = B.Obj(p, "Choose Difficulty");
		UITexture cadre = B.Texture(diffs, "mode_cadre", 700, 200);
		UITexture strip = B.Texture(diffs, "mode_difficulty", 600, 60);
		string[] levels = { "easy", "medium", "hard" };
		choices = new List<ButtonSprite>();
		for (int i = 0; i < levels.Length; i++) {
			UITexture onglet = B.Texture(diffs, "mode_onglet_" + levels[i], 200, 60);
			// The text is the level with its first letter raised ("easy" gives "Easy"). The labels
			// sit at x 200, 420 and 640.
			UILabel l = B.Label(diffs, "lbl_" + levels[i], char.ToUpper(levels[i][0]) + levels[i].Substring(1), 200 + 220 * i, 320, 180, 40);
			labels.Add(l);
			// The label itself is the button's only widget. Each tab shares the one frame texture
			// but has its own onglet texture.
			ButtonSprite b = B.Button(diffs, "BTN " + char.ToUpper(levels[i][0]) + levels[i].Substring(1), new UIWidget[] { l }, new UIWidget[0]);
			b.cadre = cadre;
			b.cadreOnglet = onglet;
			choices.Add(b);
		}
		diffs.AddComponent<Choose>().choices = choices.ToArray();
		// TextureChooseAlign gets the strip texture, while the second Choose gets the three tabs.
		diffs.AddComponent<TextureChooseAlign>().texture = strip;

		B.Button(p, "BTN Go Play", "mode_btn_go", 3, 440, 480);
		B.Button(p, "BTN Back", "mode_btn_back", 3, 20, 560);

		// ResizeGameMode gets the five mode sprites, the frame only (not the strip or tabs) and
		// the three tab labels, with coef 1.
		ResizeGameMode resize = s.AddComponent<ResizeGameMode>();
		resize.coef = 1;
		resize.allSprites = sprites;
		resize.allTextures = new List<UITexture> { cadre };
		resize.allLabels = labels;
		s.AddComponent<ModeScreen>();
		return s;
	}

	/// <summary>
	/// The achievement toast (ShowAchievements) with its own camera and panel, and its template.
	/// </summary>
	public static GameObject Toast(GameObject main) {
		GameObject s = B.Screen(main, "Achievement Toast", Scenes.L_TOAST, true);
		// The camera draws from the start, but the Panel starts at alpha 0. Look skips any camera
		// whose Panel alpha is 0 or less.
		B.Panel(s).GetComponent<UIPanel>().alpha = 0;
		// The template sits under the screen object, not its Panel, inside an inactive holder.
		GameObject prefabs = B.Obj(s, "Prefabs");
		prefabs.SetActive(false);
		GameObject toast = B.Obj(prefabs, "Toast");
		B.Plain(toast, "toast_bg", 600, 120);
		foreach (string n in new string[] { "lbl_achiev_unlock", "lbl_achiev_title" }) {
			UILabel l = B.Obj(toast, n).AddComponent<UILabel>();
			l.width = 500;
			l.height = 40;
		}
		s.AddComponent<DDOL_Achievements>();
		s.AddComponent<ShowAchievements>().prefab_achievement = toast;
		return s;
	}

	/// <summary>
	/// The rating dialog's holder; its "Dialog Box" (a popup with its own camera) is
	/// DialogBoxDemoControlScript.dialbox.
	/// </summary>
	public static GameObject Ask4Rate(GameObject main) {
		GameObject a = B.Obj(main, "Ask4Rate");
		a.AddComponent<DDOL_Ask4Rate>();
		// A full screen nested under the holder. Scenes.Build finds it by the path "Dialog Box",
		// so renaming it breaks that lookup.
		GameObject box = B.Screen(a, "Dialog Box", Scenes.L_RATE, true);
		GameObject p = B.Panel(box);
		B.Label(p, "lbl_rate", "Do you like this game? Rate it!", 300, 200);
		B.Button(p, "BTN Rate", "rate_btn_rate", 3, 240, 320);
		B.Button(p, "BTN Later", "rate_btn_later", 3, 440, 320);
		B.Button(p, "BTN Never", "rate_btn_never", 3, 640, 320);
		return a;
	}

	public static GameObject Alert(GameObject main) {
		// Off at start. Scenes.Build gives it to Automata.alert, and Look counts it as shown only
		// while its camera's culling mask is not 0.
		GameObject s = B.Screen(main, "Alert", Scenes.L_ALERT);
		GameObject p = B.Panel(s);
		// A tap anywhere on the message hides it.
		UISprite bg = B.Plain(p, "alert_bg", 800, 120);
		bg.gameObject.AddComponent<BoxCollider>();
		bg.gameObject.AddComponent<ColliderSize>();
		bg.gameObject.AddComponent<BTN_alert>();
		// Look prints this label's text on its "alert:" line. The Text component's size matches
		// the label's 720x60.
		UILabel l = B.Label(p, "lbl_alert", "", 40, 40, 720, 60);
		l.gameObject.AddComponent<Text>().size = new Vector2(720, 60);
		return s;
	}

	// In-game screens.

	public static void InGame(GameObject main) {
		GameObject s = B.Screen(main, "InGame", Scenes.L_INGAME);
		s.transform.Find("Camera").gameObject.AddComponent<CameraRatio>();
		GameObject p = B.Panel(s);

		// The sprites the pictures' layouts name: each level's spots.
		GameObject atlasHolder = B.Obj(p, "Atlas");
		UIAtlas atlas = atlasHolder.AddComponent<UIAtlas>();
		// One sprite entry per catalogue line and spot index. A line starting "abc" yields
		// abc_spot_0 up to abc_spot_(NB_SPOTS-1). With no catalogue, Levels returns an empty list
		// and the atlas stays empty.
		foreach (string[] level in Scenes.Levels()) {
			for (int j = 0; j < Loader.NB_SPOTS; j++) {
				UISpriteData d = new UISpriteData();
				d.name = level[0].Trim() + "_spot_" + j;
				atlas.spriteList.Add(d);
			}
		}

		// The two pictures, each a clipped Panel with its layout import "Contents"; the square ad
		// shifts them (AdsAlign, PSD_ScreenSize).
		GameObject pictures = B.Obj(p, "Pictures");
		pictures.AddComponent<PSD_Import>();
		pictures.AddComponent<PSD_ScreenSize>();
		pictures.AddComponent<AdsAlign>();
		foreach (string side in new string[] { "Left", "Right" }) {
			GameObject pic = B.Obj(pictures, "Picture " + side);
			pic.AddComponent<UIPanel>();
			pic.AddComponent<BoxCollider>();
			// The flag is true only for "Picture Left". Look finds both pictures by their "Picture
			// " prefix.
			pic.AddComponent<Panel>().side = side == "Left";
			// Each picture's import is given the same atlas for all three of its atlas fields.
			PSD_Import import = B.Obj(pic, "Contents").AddComponent<PSD_Import>();
			import.atlas = atlas;
			import.atlasUI = atlas;
			import.bigAtlas = atlas;
			import.ratio = true;
		}

		// The tutorial hand.
		GameObject tuto = B.Obj(p, "Tuto");
		UISprite pointer = B.Plain(tuto, "tuto_hand", 120, 120);
		// Only style and duration are set here. The tween's from and to stay unset.
		TweenPosition tp = pointer.gameObject.AddComponent<TweenPosition>();
		tp.style = UITweener.Style.PingPong;
		tp.duration = 0.8f;
		UISprite found = B.Plain(tuto, "tuto_circle", 100, 100);
		GameObject move = B.Obj(tuto, "Hand Target", 40, -40);
		Tuto_Classic tc = tuto.AddComponent<Tuto_Classic>();
		tc.pointer = pointer.gameObject;
		tc.found = found.gameObject;
		tc.HandTargetMove = move.transform;
		// Look reports the hand only while the pointer widget's alpha is above 0 and toFind is
		// set.
		tc.shouldStart = true;

		VideoOffer(p);
		s.AddComponent<InGame>();
	}

	/// <summary>
	/// The video offer before the result: it slides in (TweenPosition on the buttons'
	/// grandparent); Yes and No are BTN_popupUnityAds.
	/// </summary>
	static void VideoOffer(GameObject p) {
		// Starts 800 below its place. The disabled tween's from matches that start, so enabling it
		// raises the offer to 0,0.
		GameObject offer = B.Obj(p, "Video Offer", 0, -800);
		TweenPosition tp = offer.AddComponent<TweenPosition>();
		tp.from = new Vector3(0, -800, 0);
		tp.to = new Vector3(0, 0, 0);
		tp.duration = 0.5f;
		tp.enabled = false;
		GameObject content = B.Obj(offer, "Content");
		B.Plain(content, "unityads_bg", 700, 400);
		UILabel title = B.Label(content, "lbl_unityads_title", "", 300, 120);
		UILabel money = B.Label(content, "lbl_unityads_money", "", 300, 200);
		UILabel total = B.Label(content, "lbl_unityads_total", "", 300, 260);
		foreach (string n in new string[] { "Yes", "No" }) {
			// Yes and No each get their own off and on sprites, but both buttons are given the
			// same three labels.
			UISprite off = B.Plain(content, "unityads_btn_" + n.ToLower() + "_off", 160, 60);
			UISprite on = B.Plain(content, "unityads_btn_" + n.ToLower() + "_on", 160, 60);
			GameObject b = B.Obj(content, "BTN UnityAds " + n);
			b.AddComponent<BoxCollider>();
			BTN_popupUnityAds u = b.AddComponent<BTN_popupUnityAds>();
			u.btn_On = on;
			u.btn_Off = off;
			u.title = title;
			u.money = money;
			u.total = total;
		}
	}

	public static void Hud(GameObject main) {
		GameObject s = B.Screen(main, "HUD", Scenes.L_HUD);
		GameObject p = B.Panel(s);
		B.Sprite(p, "ingame_timer_bg", 200, 10, 600, 40);
		// A copy of the timer background over the same rectangle, with the same ForceAlpha and
		// ignore_alpha pair.
		UISprite timer_ref = B.Sprite(p, "ingame_timer_bg_ref", 200, 10, 600, 40);
		timer_ref.gameObject.AddComponent<ForceAlpha>();
		timer_ref.GetComponent<PSD_Layer>().ignore_alpha = true;
		B.Plain(p, "ingame_timer_bar", 600, 30).pivot = UIWidget.Pivot.Left;
		UILabel clock = B.Obj(p, "Clock").AddComponent<UILabel>();
		clock.width = 80;
		clock.height = 40;
		// Starts empty. Look walks it by M0, M1 and so on until a name is missing, and reads each
		// F sibling's sprite name.
		B.Obj(p, "Marks");
		// The templates of the marks (HUD copies them into "Marks"), hidden themselves.
		Marker(p, "ingame_spot_bg", 220, -60, 24);
		// The 20-pixel mark is offset by 2,-2 from the 24-pixel background, so 2 pixels of
		// background show on each side.
		Marker(p, "ingame_spot_blue_on", 222, -62, 20);
		B.Button(p, "BTN Pause", "ingame_btn_pause", 3, 20, 10);
		List<UIWidget> help = new List<UIWidget>();
		// Six widgets in the order help0_off, help0_on, help1_off and so on. With ws longer than
		// 3, Look names the first drawn one.
		for (int i = 0; i < 3; i++) {
			help.Add(B.Sprite(p, "ingame_btn_help" + i + "_off", 960, 10, 80, 80));
			help.Add(B.Sprite(p, "ingame_btn_help" + i + "_on", 960, 10, 80, 80));
		}
		ButtonSprite h = B.Button(p, "BTN Help", help.ToArray(), new UIWidget[0]);
		UILabel quantity = B.Obj(p, "LBL Help Quantity").AddComponent<UILabel>();
		quantity.width = 40;
		quantity.height = 40;
		AlignOver over = quantity.gameObject.AddComponent<AlignOver>();
		// help[0] is the help0_off sprite, and the count label follows it, shifted by 30,-30.
		over.target = help[0].gameObject;
		over.decalage = new Vector2(30, -30);
		B.Button(p, "BTN Blind Stop", "ingame_btn_stop", 3, 960, 560);
		s.AddComponent<HUD>();
	}

	static void Marker(GameObject p, string name, float x, float y, int size) {
		// Plain sprites get no layout, so the position is set by hand and alpha 0 hides the
		// template.
		UISprite s = B.Plain(p, name, size, size);
		s.transform.localPosition = new Vector3(x, y, 0);
		s.alpha = 0;
	}

	/// <summary>
	/// A result screen. The one-player results show stars and the shop marker (returned); the
	/// two-player one shows the players' faces (StarFace) instead.
	/// </summary>
	public static UISprite GoodJob(GameObject main, string name, int layer, bool two) {
		GameObject s = B.Screen(main, name, layer);
		GameObject p = B.Panel(s);
		UISprite indice = null;
		if (!two) {
			B.Label(p, "LBL Errors", "", 300, 200);
			B.Label(p, "LBL Time Left", "", 300, 250);
			B.Label(p, "LBL Total Time", "", 300, 300);
			UISprite coin = B.Sprite(p, "goodjob_icn_coin", 300, 350, 40, 40);
			UILabel inc = B.Label(p, "lbl_increment_credit", "", 350, 350, 200, 40);
			// The credit increment follows the coin icon through AlignWith.
			inc.gameObject.AddComponent<AlignWith>().target = coin.gameObject;
			string[] stars = { "left", "center", "right" };
			for (int i = 0; i < 3; i++) {
				// Only the _on stars exist, at x 300, 450 and 600, each moving through AnimLive.
				B.Sprite(p, "goodjob_star_" + stars[i] + "_on", 300 + 150 * i, 60, 120, 120).gameObject.AddComponent<AnimLive>();
			}
			// Only one-player results set this marker. The two-player call returns null, and
			// Scenes.Build ignores that return.
			indice = B.Sprite(p, "goodjob_icn_alert", 820, 440, 30, 30);
			B.Button(p, "BTN Shop", "goodjob_btn_shop", 3, 800, 460);
		} else {
			B.Label(p, "lbl_count_p1", "", 200, 200);
			B.Label(p, "lbl_count_p2", "", 700, 200);
			B.Label(p, "lbl_total", "", 450, 300);
			B.Label(p, "LBL Total Errors P1", "", 200, 260);
			B.Label(p, "LBL Total Errors P2", "", 700, 260);
			Face(p, "Star Left", "tmp_star_left", 200);
			Face(p, "Star Right", "tmp_star_right", 700);
		}
		B.Label(p, "lbl_credit", "", 40, 20);
		// Both kinds of result screen end with the same credit label and the Next, Retry and Home
		// buttons, then their GoodJob component.
		B.Button(p, "BTN Next Game", "goodjob_btn_next", 3, 600, 460);
		B.Button(p, "BTN Retry Game", "goodjob_btn_retry", 3, 400, 460);
		B.Button(p, "BTN Home", "goodjob_btn_home", 3, 200, 460);
		s.AddComponent<GoodJob>();
		return indice;
	}

	static void Face(GameObject p, string name, string place, float x) {
		// A laid-out, moving tmp_ sprite at x,60 of 112x100 marks the face's place. The separate
		// object gets a bare UISprite and the StarFace pointing at it, with a null atlas.
		UISprite target = B.Sprite(p, place, x, 60, 112, 100);
		target.gameObject.AddComponent<AnimLive>();
		GameObject go = B.Obj(p, name);
		go.AddComponent<UISprite>();
		StarFace f = go.AddComponent<StarFace>();
		f.target = target;
		f.atlas = null;
	}

	public static void EndGame(GameObject main) {
		GameObject s = B.Screen(main, "EndGame", Scenes.L_ENDGAME);
		GameObject p = B.Panel(s);
		B.Label(p, "LBL Total Time", "", 300, 200);
		B.Label(p, "LBL Total Errors", "", 300, 260);
		// EndGame is added after its two empty labels exist.
		s.AddComponent<EndGame>();
	}
}
