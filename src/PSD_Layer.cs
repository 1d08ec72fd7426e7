/*
 * Turns one imported layer into an NGUI label, sprite or texture and keeps it sized and placed for
 * the current screen. Init runs from PSD_Import.Load, from Start and on every LateUpdate, and its
 * first call runs DoStart, which classifies the layer by name. A layer counts as static unless its
 * name matches certain patterns. During play, an already initialised static layer is skipped until
 * the UI size or the scale ratios change. Layer coordinates are source pixels with y pointing
 * down.
 */
using UnityEngine;
using System.Collections;

public class PSD_Layer : MonoBehaviour {
	public bool is_visible = true;

	public float dec_x;
	public string name;
	public int depth;
	public float w;
	public float h;

	public int ui_width;
	public int ui_height;

	public float x;
	public float y;
	public string image;
	public bool ignore_alpha;
	public bool is_label;
	public string text;
	public bool set_text = true;

	public UIWidget.Pivot pivot;
	public bool debug;

	public PSD_Import root;
	public bool Static;
	public bool init;
	public bool ads_insensible;

	/// <summary>
	/// init_ratio keeps the stored ui width-to-height ratio from before Init recomputes the size,
	/// for use by dontBreakRatio.
	/// </summary>
	void Start ()
	{
		init_ratio = (float)ui_width / ui_height;
		// When CheckAmazon.is_Amazon is set, these named layers on Unity layer 10 take their x
		// from the matching tmp_ sibling, or from the tmp_ sibling of the AnimLive's copyOf, and
		// their AnimLive is paused for half a second.
		if( gameObject.layer == 10 && CheckAmazon.is_Amazon ) {
			if (name == "home_btn_facebook_off" || name == "home_btn_facebook_on" || name == "home_btn_share_off" || name == "home_btn_share_on" || name == "home_btn_settings_off" || name == "home_btn_settings_on" || name == "home_btn_newsletter_off" || name == "home_btn_newsletter_on" ) {
				GetComponent<AnimLive> ().enabled = false;
				if (GetComponent<AnimLive> ().copyOf == null) {
					x = transform.parent.Find ("tmp_" + name).GetComponent<PSD_Layer> ().x;
				} else {
					x = transform.parent.Find ("tmp_" + GetComponent<AnimLive> ().copyOf.name).GetComponent<PSD_Layer> ().x;
				}

				StartCoroutine (delayAnimLive (0.5f));
			}
		}

		if (gameObject.layer == 19 && CheckAmazon.is_Amazon) {
			if (gameObject.name == "shop_btn_buy_coins_off" || gameObject.name == "shop_btn_buy_coins_on") {
				x = transform.parent.Find("tmp_btn_buy_amazon").GetComponent<PSD_Layer> ().x;
			}
			// The price label moves to the x of tmp_btn_buy_amazon and the coin icon shifts by the
			// same amount, e.g. tmp at 300 and label at 250 move the icon 50 to the right.
			PSD_Layer shop_icn_coin = transform.parent.Find ("shop_icn_coin").GetComponent<PSD_Layer> ();
			PSD_Layer lbl_price_left = transform.parent.Find ("lbl_price_left").GetComponent<PSD_Layer> ();
			PSD_Layer shop_tmp_coin = transform.parent.Find ("tmp_btn_buy_amazon").GetComponent<PSD_Layer> ();
			shop_icn_coin.x += shop_tmp_coin.x - lbl_price_left.x;
			lbl_price_left.x = shop_tmp_coin.x;

		}

		if (gameObject.layer == 14 && CheckAmazon.is_Amazon) {
			if (name == "lbl_title" || name == "quit_btn_no_off" || name == "quit_btn_no_on" || name == "quit_btn_yes_off" || name == "quit_btn_yes_on") {
				// y grows downward in layer coordinates, so this moves these items 100 source
				// pixels lower.
				y += 100;
			}
		}

		Init ("Start");
	}


	System.Collections.IEnumerator delayAnimLive (float delay) {
		yield return new WaitForSeconds (delay);

		if (CheckAmazon.is_Amazon) {
			if (name == "home_btn_facebook_off" || name == "home_btn_facebook_on" || name == "home_btn_share_off" || name == "home_btn_share_on" || name == "home_btn_settings_off" || name == "home_btn_settings_on" || name == "home_btn_newsletter_off" || name == "home_btn_newsletter_on" ) {
				GetComponent<AnimLive> ().enabled = true;
			}
		}
	}

	bool started;

	/// <summary>
	/// Runs once per component. Names under eight characters skip the pattern checks, and a name
	/// counts as a label when it starts with lbl in any case.
	/// </summary>
	void DoStart ()
	{
		if( started ) return;
		started = true;

		if (!NoStatic && name.Length >= 8) {
			NoStatic = NoStatic || name.StartsWith ("goodjob_star");
			NoStatic = NoStatic || name.StartsWith ("tmp_star");
			NoStatic = NoStatic || name.Contains ("star");
			NoStatic = NoStatic || name.EndsWith ("_icn_alert");
			NoStatic = NoStatic || name.EndsWith ("shop_indice");
			NoStatic = NoStatic || name.Contains ("arrow");
			NoStatic = NoStatic || name == "lbl_titre";
			NoStatic = NoStatic || name.Contains ("lbl_price");
		}

		if (name.Length > 3) {
			string sub = name.Substring (0, 3);
			is_label = sub.ToLower () == "lbl";

			if( name.Contains("play_on") || name.Contains("continue_on") ) {
				if( !name.Contains("freeplay") ) {
					// Play and continue buttons are renamed to one shared name, which Init later
					// copies to the GameObject; freeplay names are left alone.
					name = "home_btn_play_on";
				}
			}
			if( name.Contains("play_off") || name.Contains("continue_off") ) {
				if( !name.Contains("freeplay") ) {
					name = "home_btn_play_off";
				}
			}

			cached_is_label = is_label;
		}

		show_NoStatic = NoStatic;
	}

	int frame_counter;
	int UI_h;
	int UI_w;

	bool NoStatic;
	public bool show_NoStatic;
	public void Init (string debug_from)
	{
		DoStart ();

		// Static is rebuilt on every call and is cleared whenever PSD_UI's H or W differs from the
		// last pair seen.
		Static = !NoStatic;

		frame_counter++;
		if (UI_h != PSD_UI.H || UI_w != PSD_UI.W) {
			Static = false;
			UI_h = PSD_UI.H;
			UI_w = PSD_UI.W;
		}

		if (! ignore_alpha && widg != null) {
			float alpha = is_visible ? 1 : 0;
			if (widg.alpha != alpha) {
				widg.alpha = alpha;
			}
		}
		bool has_root = root != null;

		float ratio_h = 1;
		float ratio_w = 1;

		// With a root and ratio on, the scale is the screen size over the source canvas size, and
		// ads_insensible picks the full screen instead of the reduced one. Without a root,
		// PSD_UI.H and W are divided by 640 and 1067, so an H of 720 gives 1.125.
		if (has_root) {
			Vector2 screen = ads_insensible ? root.real_screen : root.screen;
			if (root.ratio) {
				ratio_h = screen.y / root.size.y;
				ratio_w = screen.x / root.size.x;
			}
		} else {
			ratio_h = PSD_UI.H / 640f;
			ratio_w = PSD_UI.W / 1067f;
		}

		if (rH != ratio_h || rW != ratio_w ) {
			rH = ratio_h;
			rW = ratio_w;
			Static = false;
		}
		// Outside play mode this early return never happens, so the layer is rebuilt every frame.
		if (Static && init && Application.isPlaying) {
			return;
		}

		init = true;

		// name here is this component's own field, which hides the inherited object name, so this
		// line copies it onto the GameObject.
		gameObject.name = name;

		if (name.Length >= 3) {
			is_label = cached_is_label;
		} else {
			is_label = false;
		}

		bool is_sprite = false;

		// Without a root, the layer only adopts an existing widget, preferring a label, then a
		// sprite, then a texture.
		if (!has_root) {
			UILabel _label = gameObject.GetComponent<UILabel> ();
			UISprite _sprite = gameObject.GetComponent<UISprite> ();
			UITexture _tex = gameObject.GetComponent<UITexture> ();

			is_label = _label != null;
			is_sprite = _sprite != null;
			widg = (UIWidget)_label ?? (UIWidget)_sprite ?? (UIWidget)_tex;
		} else {
			// The atlases are tried in the order atlas, atlasUI, bigAtlas; an image that is in
			// none of them becomes a UITexture taken from the root's texture list.
			if (root.atlas.GetSprite (image) != null) {
				is_sprite = !is_label && root.atlas != null && root.atlas.GetSprite (image) != null;
			} else if (root.atlasUI != null && root.atlasUI.GetSprite (image) != null) {
				is_sprite = !is_label && root.atlasUI != null && root.atlasUI.GetSprite (image) != null;
			} else if (root.bigAtlas != null && root.bigAtlas.GetSprite (image) != null ) {
				is_sprite = !is_label && root.bigAtlas != null && root.bigAtlas.GetSprite (image) != null;
			}

			if (is_label) {
				UILabel l = gameObject.GetComponent<UILabel> ();
				if (l == null) {
					l = gameObject.Add<UILabel> ();
				}
				l.bitmapFont = FontRef.I.font;

				if( set_text ) {
					Translate tt = gameObject.GetComponent<Translate> ();
					if (tt) {
						// The Translate id becomes text, or the name without its first four
						// characters when text is empty, but only if the translation table maps
						// either one to something different.
						if (TextManager.translate [text] != text || TextManager.translate [name.Substring (4)] != name.Substring (4)) {
							tt.id = text.IsEmpty () ? name.Substring (4) : text;
						}
					}
				}

				widg = l;
			} else if (is_sprite) {
				UISprite s = gameObject.GetComponent<UISprite> ();
				if (s == null) {
					s = gameObject.AddComponent<UISprite> ();
				}
				
				if (root.atlas.GetSprite (image) != null) {
					if (s.atlas != root.atlas) {
						s.atlas = root.atlas;
					}
				} else if (root.atlasUI != null && root.atlasUI.GetSprite (image) != null) {
					if (s.atlas != root.atlasUI) {
						s.atlas = root.atlasUI;
					}
				}else if (root.bigAtlas.GetSprite (image) != null) {
					if (s.atlas != root.bigAtlas) {
						s.atlas = root.bigAtlas;
					}
				}
				s.spriteName = image;
				widg = s;
			} else {
				UITexture t = gameObject.GetComponent<UITexture> ();
				if (t == null) {
					t = gameObject.AddComponent<UITexture> ();
				}

				Texture _t = LoadTexture (image);
				if (t.mainTexture != _t) {
					t.mainTexture = _t;
				}

				widg = t;
			}
		}



		if (is_label) {
			Text tt = gameObject.GetComponent<Text> ();
			if (tt == null) {
				tt = gameObject.Add<Text> ();
			}
			tt.size = new Vector2 (w * rW, h * rH);
		}

		float l_w = w * rW;
		float l_h = h * rH;

		widg.depth = depth;
		ui_width = Mathf.RoundToInt (l_w);
		ui_height = Mathf.RoundToInt (l_h);

		Vector3 dec_resize = Vector3.zero;
		if( !is_label) {
			// With dontBreakRatio, a nav bar keeps its height and derives its width, recording the
			// change in dec_resize, while other widgets keep their width and derive the height.
			// Example: 300 by 100 with init_ratio 2 becomes 200 by 100 with dec_resize 100, or
			// else 300 by 150.
			if( isNavBar ) {
				if( dontBreakRatio && (float)ui_width/ui_height != init_ratio && init_ratio > 0 ) {
					int tmp = ui_width;
					ui_width = (int)(ui_height*init_ratio);
					dec_resize = new Vector3( tmp-ui_width, 0, 0 );
				}
			} else {
				if( dontBreakRatio && (float)ui_width/ui_height != init_ratio && init_ratio > 0 ) {
					ui_height = (int)(ui_width/init_ratio);
				}
			}
			widg.width = ui_width;
			widg.height = ui_height;
		}


		Transform t_tr = gameObject.transform;
		widg.pivot = pivot;
		Vector2 v = widg.pivotOffset;
		float _x = x + dec_x;

		// The pivot is placed so that the top-left corner lands at the scaled layer x and y.
		// Example: x 10, y 20, ratios 1, size 100 by 40 and pivot offset (0.5,0.5) give (60,-40),
		// whose top-left is (10,-20); z is -depth.
		t_tr.localPosition = new Vector3 (_x * rW + v.x * l_w, - y * rH - (1 - v.y) * l_h, -depth);

		// Only a width that grew, which gives a negative dec_resize, shifts the nav bar, moving it
		// left by that growth.
		if( isNavBar && dec_resize.x < 0 ) {
			t_tr.localPosition += dec_resize;
		}

		AnimLive a = gameObject.GetComponent<AnimLive> ();
		if (a == null) {
			if ( !is_label && ui_width != 0 && ui_height != 0 && l_w != 0 && l_h != 0 ) {
				t_tr.localScale = Vector3.one;
			}
		}

		// During play, widget components that do not match the chosen kind are destroyed.
		if( Application.isPlaying ) {
			UILabel tw_label = gameObject.GetComponent<UILabel> ();
			UISprite tw_sprite = gameObject.GetComponent<UISprite> ();
			UITexture tw_tex = gameObject.GetComponent<UITexture> ();

			if( !is_label ) {
				if( tw_label ) Destroy (tw_label);
			}

			if( is_label || !is_sprite ) {
				if( tw_sprite ) Destroy (tw_sprite);
			}

			if( is_label || is_sprite ) {
				if( tw_tex ) Destroy (tw_tex);
			}
		}
		if (!debug) {
			return;
		}

		// In debug mode a label also gets a UITexture with the same pivot, sized to the label's
		// box.
		if (is_label) {
			UITexture tw = gameObject.GetComponent<UITexture> ();
			if (tw == null) {
				tw = gameObject.AddComponent<UITexture> ();
			}
			tw.pivot = widg.pivot;
			tw.width = ui_width;
			tw.height = ui_height;
		}
	}

	public Texture LoadTexture (string name)
	{
		return root.FindTexture (name);
	}
	private bool cached_is_label;

	private float rW;
	private float rH;

	void LateUpdate ()
	{
		Init ("LateUpdate");
	}

	public UIWidget widg;
	public float init_ratio;
	public bool dontBreakRatio;
	public bool isNavBar;
	public bool break_ratio;
}
