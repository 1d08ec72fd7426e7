using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Media;
using UnityEngine;
using Xunit;

public class LayoutTests
{
	[Fact]
	public void RoundPicturesAreBuiltFromTheirLayout() {
		string o = new Start().Run("look; tap Picture Left/spot_9; tap Picture Right/spot_0", "IG");
		// Assert.Matches takes a regular expression, so the trailing spot_ only checks that each
		// picture draws some spot.
		Assert.Matches("Picture Left draws: spot_", o);
		Assert.Matches("Picture Right draws: spot_", o);
		Assert.Contains("tap: Main/InGame/Camera/Panel/Pictures/Picture Left/Contents/spot_9", o);
		Assert.Contains("tap: Main/InGame/Camera/Panel/Pictures/Picture Right/Contents/spot_0", o);
		// The video offer waits slid out of view: no tap reaches it mid-round.
		Assert.DoesNotContain("BTN UnityAds", o);
	}

	[Fact]
	public void ScreensUseTheirLayoutComponents() {
		var s = new Start();
		s.Save("first_game_ever", 0);
		string o = s.Run("tap BTN Settings; look; tap BTN Sound; look; key Escape; wait 1; tap BTN Play; tap BTN Blind; look");
		// ButtonSprite shows the toggle's state; ButtonICN gives Privacy Policy its collider.
		Assert.Contains("BTN Sound (settings_btn_sound_yes_off)", o);
		// Tapping BTN Sound flips the toggle from its yes image to its no image, so both names
		// show up in the two looks.
		Assert.Contains("BTN Sound (settings_btn_sound_no_off)", o);
		Assert.Matches("buttons: .*BTN Privacy Policy", o);
		Assert.Contains("BTN Blind (pressed)", o);
		Assert.Contains("BTN Classic,", o);
		Assert.Contains("BTN Medium (inactive)", o);
	}

	[Fact]
	public void MusicSwitchesAfterHalfASecondAndSoundsFollowTheSetting() {
		var s = new Start();
		s.Save("first_game_ever", 0);
		// Looks makes looks[i] the output of the i-th look (looks[0] is whatever came before the
		// first one), so indices 1 to 5 follow the script's five looks.
		string[] looks = Looks(s.Run("look; tap BTN Settings; look; tap BTN Sound; key Escape; wait 1; tap BTN Play; look; tap BTN Go Play; wait 0.3; look; wait 1; look"));
		Assert.Contains("music: music_menu", looks[1]);
		Assert.Contains("sounds: sfx_menu_nextpage", looks[2]);
		Assert.Contains("screen: Mode", looks[3]);
		Assert.Contains("sounds: none", looks[3]);
		Assert.Contains("music: none", looks[4]);
		// The newline pins the whole track name, so a name that runs on past music_ingame_1 would
		// not match.
		Assert.Contains("music: music_ingame_1\n", looks[5]);
		Assert.Contains("sounds: none", looks[5]);
	}

	[Fact]
	public void CoinsEaseToTheirNewValueAndSurviveARestart() {
		var s = new Start();
		s.Save("money", 2800);
		string o = s.Run("tap BTN Shop; wait 1; tap BTN Buy With Coins; wait 1; look; tap BTN Buy With Coins; look; wait 2.1; look");
		// Collects every printed lbl_credit value in order; each of the script's three looks gives
		// one.
		int[] shown = Regex.Matches(o, @"lbl_credit: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(3, shown.Length);
		// Half way from 2800 to 1900; the next change eases on from the value shown.
		Assert.InRange(shown[0], 1901, 2799);
		Assert.InRange(shown[1], shown[0] - 100, shown[0] - 1);
		// After 2.1 more seconds the easing has reached its target. The saved money and a second
		// run on the same prefs both show 0, which is the restart half of the test.
		Assert.Equal(0, shown[2]);
		Assert.Equal("0", s.Saved()["money"]);
		Assert.Contains("LBL Coins: 0 coins", s.Run("look"));
	}

	[Fact]
	public void ScreenshotToolWritesEachResolutionAndLevel() {
		var s = new Start();
		// At the stub's 30 frames a second, wait 85 runs 2550 frames.
		string o = s.Run("wait 85", "IG Screenshot");
		string dir = Path.Combine(Path.GetDirectoryName(s.Prefs), "__Screenshots", "en");
		string[] files = Directory.GetFiles(dir, "*.png").Select(Path.GetFileName).ToArray();
		// 6 targets times 5 levels make 30 files.
		Assert.Equal(30, files.Length);
		foreach (string n in new[] { "800x480.android", "1280x800.android", "2560x1600.android", "960x640.iphone4", "1136x640.iphone5", "2048x1536.ipad" })
			for (int level = 0; level < 5; level++) Assert.Contains(n + "_" + level + ".png", files);
		// An 800-wide window at the target's aspect, supersampled 3 times.
		byte[] png = File.ReadAllBytes(Path.Combine(dir, "2048x1536.ipad_4.png"));
		// A PNG starts with an 8-byte signature, then the IHDR chunk's 4-byte length and 4-byte
		// type. That puts the big-endian width at offset 16 and the height at 20. An 800-wide
		// window at 2048:1536 is 800x600, and times 3 that is 2400x1800.
		Assert.Equal(2400, Big(png, 16));
		Assert.Equal(1800, Big(png, 20));
		Assert.DoesNotContain("[stderr]", o);
	}

	[Fact]
	public void AmazonBuildSkipsGameServices() {
		string o = new Start().Run("look; tap BTN Private Zone; tap BTN Achievements; look; tap BTN Shop; look", "Menu", "GAME_STORE", "amazon");
		Assert.Contains("screen: Private Zone", o);
		Assert.Contains("lbl_achievement_title: Sharing", o);
		Assert.DoesNotContain("More games", o);
		Assert.DoesNotContain("game services sign in", o);
		Assert.DoesNotContain("achievement unlocked", o);
		Assert.Contains("Slideshow shows: Image 0", o);
		Assert.DoesNotContain("Slideshow Pack", o);
		Assert.DoesNotContain("[stderr]", o);
	}

	static string[] Looks(string o) {
		// The \r characters are dropped so that assertions ending in \n match on either line
		// ending; the split removes the "screen: " marker, so each piece gets it back.
		return o.Replace("\r", "").Split("screen: ").Select(x => "screen: " + x).ToArray();
	}

	static int Big(byte[] b, int at) {
		// Reads four bytes as a big-endian int: the bytes 0, 0, 9, 96 give 2400.
		return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
	}
}

[Collection("engine")]
public class LayoutEngineTests
{
	static void Fresh() {
		// A new GUID folder for each test keeps prefs written by earlier tests out of this one.
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(dir, "game.prefs"));
		// Reset marks every live object destroyed and clears the coroutines, keys, frame and
		// fixed-step counts, screen size and prefs, so a test starts with time at zero.
		Host.Reset();
	}

	// The default UIRoot height (720), as every scene has it: PSD_UI keeps its sizes across tests.
	static GameObject Root() {
		GameObject main = new GameObject("Main");
		main.AddComponent<UIRoot>();
		main.AddComponent<PSD_UI>();
		return main;
	}

	// A sprite laid out by a PSD_Layer, as the start builds one.
	static PSD_Layer Layer(GameObject parent, string name, float x, float y, float w, float h) {
		return B.Sprite(parent, name, x, y, w, h).GetComponent<PSD_Layer>();
	}

	[Fact]
	public void PsdImportPlacesLayersToItsScreenAndAgainWhenItChanges() {
		Fresh();
		GameObject main = Root();
		GameObject contents = new GameObject("Contents");
		contents.transform.parent = main.transform;
		UIAtlas atlas = contents.AddComponent<UIAtlas>();
		atlas.spriteList.Add(new UISpriteData { name = "park_spot_0" });
		PSD_Import import = contents.AddComponent<PSD_Import>();
		import.atlas = import.atlasUI = import.bigAtlas = atlas;
		import.textures = new Texture[0];
		import.data = Resources.Load("Layouts/park", typeof(TextAsset)) as TextAsset;
		import.screen = new Vector2(256, 320);
		import.Load();
		// This frame runs Start and then Update on every new behaviour before anything is
		// measured.
		Host.Frame();

		Assert.Equal(11, contents.transform.childCount);
		Transform spot = contents.transform.Find("spot_0");
		UISprite sprite = spot.GetComponent<UISprite>();
		Assert.Equal("park_spot_0", sprite.spriteName);
		Assert.Equal(new Vector2(44, 32), new Vector2(sprite.width, sprite.height));
		// At a 256x320 screen the spot is 44x32 at (159, -142). Doubling the screen below doubles
		// both, to 88 wide at (318, -284), while z stays -1.
		Assert.Equal(new Vector3(159, -142, -1), spot.localPosition);
		// A layer whose image no atlas holds is a texture.
		Transform bg = contents.transform.Find("background");
		Assert.NotNull(bg.GetComponent<UITexture>());
		Assert.Null(bg.GetComponent<UISprite>());

		import.screen = new Vector2(512, 640);
		Host.Frame();
		Assert.Equal(new Vector3(318, -284, -1), spot.localPosition);
		Assert.Equal(88, sprite.width);

		// Loading again reuses the children by name, a name written with a blank too.
		import.Load();
		Assert.Equal(11, contents.transform.childCount);
		// Sets the layout text through reflection, renaming spot_0 to "spot _0". The two loads
		// after it must still leave 11 children and the very same spot_0 Transform.
		typeof(TextAsset).GetProperty("text").SetValue(import.data, import.data.text.Replace("spot_0,", "spot _0,"));
		import.Load();
		import.Load();
		Assert.Equal(11, contents.transform.childCount);
		Assert.Same(spot, contents.transform.Find("spot_0"));

		// A sprite only the big atlas holds, with no UI atlas.
		import.atlas = new GameObject("Other").AddComponent<UIAtlas>();
		import.atlasUI = null;
		import.Load();
		Assert.Same(atlas, sprite.atlas);
	}

	[Fact]
	public void PsdLayerWithoutRootFollowsTheScreenSize() {
		Fresh();
		// 1067 x 640 layout units on a 720 high interface: x scales by width, y by 720 / 640.
		Screen.SetResolution(1067, 720, false);
		GameObject main = Root();
		PSD_Layer l = Layer(main, "logo", 100, 64, 200, 80);
		Host.Frame();
		Host.Frame();
		// y is 64 * 720 / 640 = 72, stored as -72, and the height is 80 * 1.125 = 90. At a width
		// of 1067, x and the width keep their layout values of 100 and 200.
		Assert.Equal(new Vector3(100, -72, 0), l.transform.localPosition);
		Assert.Equal(new Vector2(200, 90), new Vector2(l.widg.width, l.widg.height));

		// Doubling the width to 2134 doubles x and the width (200 and 400), while y and the height
		// stay as they were.
		Screen.SetResolution(2134, 720, false);
		Host.Frame();
		Assert.Equal(new Vector3(200, -72, 0), l.transform.localPosition);
		Assert.Equal(new Vector2(400, 90), new Vector2(l.widg.width, l.widg.height));
	}

	[Fact]
	public void PsdLayerAmazonMovesHomeButtonsAndQuitDialog() {
		foreach (bool amazon in new[] { false, true }) {
			Fresh();
			Screen.SetResolution(1067, 720, false);
			GameObject main = Root();
			GameObject home = new GameObject("Home");
			home.transform.parent = main.transform;
			home.layer = 10;
			PSD_Layer share = Layer(home, "home_btn_share_off", 360, 560, 120, 60);
			AnimLive live = share.gameObject.AddComponent<AnimLive>();
			Layer(home, "tmp_home_btn_share_off", 340, 560, 120, 60);
			GameObject quit = new GameObject("Quit");
			quit.transform.parent = main.transform;
			quit.layer = 14;
			PSD_Layer yes = Layer(quit, "quit_btn_yes_off", 300, 320, 120, 60);
			CheckAmazon.is_Amazon = amazon;
			try {
				Host.Frame();
				Host.Frame();
				// On the amazon pass the share button lands on the x of the tmp_ layer (340);
				// otherwise it keeps its own 360.
				Assert.Equal(amazon ? 340 : 360, share.transform.localPosition.x);
				// -360 is 320 * 1.125, and -472.5 is 420 * 1.125, so on amazon the yes button sits
				// 100 layout units lower.
				Assert.Equal(amazon ? -472.5f : -360, yes.transform.localPosition.y);
				// The moved button's AnimLive rests for half a second.
				Assert.Equal(!amazon, live.enabled);
				// 0.6 s is 18 frames, past the half-second rest.
				Host.Wait(0.6f);
				Assert.True(live.enabled);
			} finally {
				// The flag is static, so it is cleared even when an assertion fails; otherwise it
				// would leak into the next pass and into other tests.
				CheckAmazon.is_Amazon = false;
			}
		}
	}

	[Fact]
	public void ButtonSpriteFitsTheWidgetItShows() {
		Fresh();
		new GameObject("Magic").AddComponent<Magic>();
		GameObject main = Root();
		UIWidget[] ws = { B.Sprite(main, "no_off"), B.Sprite(main, "no_on"), B.Sprite(main, "yes_off", 300), B.Sprite(main, "yes_on", 300) };
		ButtonSprite b = B.Button(main, "BTN Toggle", ws, new UIWidget[0]);
		b.state_factor = 1;
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, ws[2].alpha);
		Assert.Equal(ws[2].transform.localPosition.x + ws[2].width / 2f, b.transform.localPosition.x);
	}

	[Fact]
	public void WidgetBoundsFollowPivotsAndMergeOverChildren() {
		Fresh();
		GameObject parent = new GameObject("Group");
		GameObject a = new GameObject("A");
		a.transform.parent = parent.transform;
		UISprite wa = a.AddComponent<UISprite>();
		wa.pivot = UIWidget.Pivot.Center;
		wa.width = 100;
		wa.height = 40;
		a.transform.localPosition = new Vector3(10, 0, 0);
		GameObject b = new GameObject("B");
		b.transform.parent = parent.transform;
		UISprite wb = b.AddComponent<UISprite>();
		wb.pivot = UIWidget.Pivot.TopLeft;
		wb.width = 50;
		wb.height = 50;
		b.transform.localPosition = new Vector3(100, 100, 0);

		// With a centre pivot, 100x40 at x = 10 spans -40 to 60 across and 20 to -20 down. B's
		// top-left pivot at (100, 100) with 50x50 reaches (150, 50).
		Assert.Equal(new Vector2(-40, 20), wa.TopLeft());
		Assert.Equal(new Vector2(60, -20), wa.BottomRight());
		Assert.Equal(new Vector2(150, 50), wb.BottomRight());
		Assert.Equal(new Vector2(-40, 100), parent.TopLeft());
		Assert.Equal(new Vector2(150, -20), parent.BottomRight());
		// The union runs from -40 to 150 across (190) and from 100 down to -20 (120).
		Assert.Equal(new Vector2(190, 120), parent.UISize());
		Assert.Equal(new Vector2(190, 120), new UIWidget[] { wa, wb }.UISize());
		// The object's own scale applies to none of its children.
		parent.transform.localScale = new Vector3(2, 2, 1);
		Assert.Equal(new Vector2(190, 120), parent.UISize());
		// An object with no widgets, or an empty widget array, gives null rather than a zero size.
		Assert.Null(new GameObject("Empty").UISize());
		Assert.Null(new UIWidget[0].UISize());
	}

	[Fact]
	public void AudioPlayerExKeepsMusicInSlotZeroAndEightEffectSlots() {
		Fresh();
		GameObject go = new GameObject("Audio");
		AudioPlayerEx.Initialize(go);
		List<Sound> fx = new List<Sound>();
		for (int i = 0; i < 9; i++) {
			fx.Add(new Sound("sfx_menu_popup"));
			fx[i].Play();
		}
		// Nine effects are played; the first eight each hold a distinct source that is still
		// playing.
		Assert.Equal(8, fx.Take(8).Select(f => f.source).Distinct().Count(src => src != null && src.isPlaying));
		// All eight effect slots busy: the ninth is dropped.
		Assert.Null(fx[8].source);

		Media.Music a = new Media.Music("music_ingame_2");
		a.Play();
		Assert.True(a.source.isPlaying && a.source.loop);
		Assert.DoesNotContain(a.source, fx.Select(f => f.source));

		// A cross-fade brings the new track up in slot 1, then swaps it into slot 0.
		Media.Music b = new Media.Music("music_ingame_3");
		b.PlayFade(1);
		// Both tracks sit near half volume after 25 steps. After 55 in all, the old track is
		// stopped and the new one is at full volume.
		for (int i = 0; i < 25; i++) AudioPlayerEx.FixedUpdate();
		Assert.InRange(b.source.volume, 0.45f, 0.55f);
		Assert.InRange(a.source.volume, 0.45f, 0.55f);
		for (int i = 0; i < 30; i++) AudioPlayerEx.FixedUpdate();
		Assert.False(a.source.isPlaying);
		Assert.Equal(1f, b.source.volume);
		AudioPlayerEx.stopMusic(0);
		Assert.False(b.source.isPlaying);

		// New music ends a fade still running: a crossfade, a fade-out; a resume ends a fading pause.
		Media.Music c = new Media.Music("music_ingame_1");
		b.Play();
		c.PlayFade(1);
		for (int i = 0; i < 10; i++) AudioPlayerEx.FixedUpdate();
		a.Play();
		for (int i = 0; i < 60; i++) AudioPlayerEx.FixedUpdate();
		Assert.True(a.source.isPlaying);
		Assert.False(c.source.isPlaying);
		AudioPlayerEx.stopMusic(1);
		for (int i = 0; i < 10; i++) AudioPlayerEx.FixedUpdate();
		AudioPlayerEx.playMusic(b, 1);
		for (int i = 0; i < 60; i++) AudioPlayerEx.FixedUpdate();
		Assert.True(b.source.isPlaying);
		AudioPlayerEx.pauseMusic(1);
		for (int i = 0; i < 10; i++) AudioPlayerEx.FixedUpdate();
		AudioPlayerEx.resumeMusic(1);
		for (int i = 0; i < 60; i++) AudioPlayerEx.FixedUpdate();
		Assert.True(b.source.isPlaying);
		Assert.Equal(1f, b.source.volume);

		// Effect slots free again once their clips have ended.
		Host.Wait(1.1f);
		Sound late = new Sound("sfx_menu_popup");
		late.Play();
		Assert.NotNull(late.source);
	}

	[Fact]
	public void MusicFadesInAfterADelayAndFadesOutToAStop() {
		Fresh();
		new GameObject("Pref").AddComponent<Pref>();
		Music music = new GameObject("Music").AddComponent<Music>();
		Host.Frame();
		Media.Music m = new Media.Music("music_ingame_2");
		music.FadeIn(m);
		// 0.2 s is 6 frames: the track has not started yet, but it is playing after 12 frames.
		Host.Wait(0.2f);
		Assert.False(m.isPlaying);
		Host.Wait(0.2f);
		Assert.True(m.isPlaying);
		// The ramp starts with the track: about a third up 0.1 s later.
		Assert.InRange(m.volume, 0.2f, 0.5f);
		Host.Wait(0.3f);
		Assert.Equal(1f, m.volume);

		music.FadeOut(m);
		Host.Wait(0.15f);
		Assert.True(m.isPlaying);
		Assert.InRange(m.volume, 0.3f, 0.7f);
		Host.Wait(0.25f);
		Assert.False(m.isPlaying);
	}
}
