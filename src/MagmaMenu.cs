/*
 * Wires the menu and in-game buttons to their actions and holds the chosen difficulty and mode.
 * Awake keeps a single instance and copies the scene flags from Automata. Start drains the DoStart
 * enumerator, which attaches click handlers by object name in groups gated by isMenu and isIG, and
 * ties the Sound, Music, Tuto and Money preferences to button sprites and labels.
 * SetDifficultyMode pushes difficulty and mode into DDOL_Mode in a menu or in-game scene, or into
 * InGame otherwise. delay_buttonAction and delay_forceCanClick share canClick to throttle link
 * buttons.
 */
using UnityEngine;
using System;
using System.Collections;
using Media;

public class MagmaMenu : MonoBehaviour
{
    /// <summary>
    /// Difficulty IDs, as reported by the difficulty chooser and ModeScreen; SetDifficultyMode maps
    /// 0 to 8 targets and zoom 2, 1 to 6 and 1.8, 2 to 4 and 1.6.
    /// </summary>
    public const int DIFF_EASY = 0;
    public const int DIFF_MEDIUM = 1;
    public const int DIFF_HARD = 2;
    
    /// <summary>
    /// Mode IDs; SetDifficultyMode turns each into a new Mode_ object, and any other value leaves
    /// the current mode object in place.
    /// </summary>
    public const int MODE_CLASSIC = 0;
    public const int MODE_FAST = 1;
    public const int MODE_BLIND = 2;
    public const int MODE_TWO_PLAYERS = 3;
    public const int MODE_FREE = 4;

    /// <summary>
    /// Set in Awake by the first instance; later duplicates destroy themselves before they can
    /// replace it.
    /// </summary>
    private static MagmaMenu instance = null;
    public static MagmaMenu I { get { return instance; } }

    public int difficulty = 0;
    public int mode = 0;

    /// <summary>
    /// Scene flags; when both are false, every block gated as "isMenu || (!isMenu &amp;&amp;
    /// !isIG)" or "isIG || (!isMenu &amp;&amp; !isIG)" runs, so menu and in-game buttons are all
    /// wired.
    /// </summary>
    private bool isMenu = false;
    private bool isIG = false;


    /// <summary>
    /// Cleared by delay_buttonAction and set again 3 seconds later or when the app resumes; while
    /// false, link buttons ignore clicks.
    /// </summary>
    public bool canClick = true;

    /// <summary>
    /// Loaded in DoStart under the key "first_game_ever" with default true; BTN Play reads it to
    /// skip the mode screen.
    /// </summary>
    public Persistant_bool first_game;
    
    /// <summary>
    /// Looked up in Start only in the menu scene, and ss_shopAll only off Amazon, so the handlers
    /// test the same flags before touching them.
    /// </summary>
    private Slideshow ss_privateZone;
    private Slideshow ss_shop;
    private Slideshow ss_shopAll;

    // reference
    private ButtonSprite googleplus;
    /// <summary>
    /// Both are fetched in Start under the same menu and non-Amazon condition that Update tests
    /// before switching their states.
    /// </summary>
    private ButtonSprite googleplusDC;

    // Utilitary
    private string CurrentDifficultyModeInfo()
    {
        // Builds "Difficulty/Mode" for tracking; for example difficulty 1 and mode 2 give
        // "Medium/Blind", and an out-of-range value gives "UnknownDifficulty" or "UnknownMode".
        string ret = string.Empty;

        switch (difficulty)
        {
            case DIFF_EASY:
                ret += "Easy";
                break;

            case DIFF_MEDIUM:
                ret += "Medium";
                break;

            case DIFF_HARD:
                ret += "Hard";
                break;

            default:
                ret += "UnknownDifficulty";
                break;
        }

        ret += "/";

        switch (mode)
        {
            case MODE_CLASSIC:
                ret += "Classic";
                break;

            case MODE_FAST:
                ret += "Fast";
                break;

            case MODE_BLIND:
                ret += "Blind";
                break;

            case MODE_TWO_PLAYERS:
                ret += "TwoPlayers";
                break;

            case MODE_FREE:
                ret += "Free";
                break;

            default:
                ret += "UnknownMode";
                break;
        }

        return ret;
    }

    /// <summary>
    /// The two branches test complementary conditions, so exactly one target receives the settings:
    /// DDOL_Mode in a menu or in-game scene, InGame when both flags are false.
    /// </summary>
    private void SetDifficultyMode()
    {
        if (isMenu || isIG)
        {
            DDOL_Mode.Instance.difficultyID = difficulty;
            DDOL_Mode.Instance.modeID = mode;

            // An unknown difficulty leaves target_nb and zoom_x as they were rather than resetting
            // them.
            switch (difficulty)
            {
                case DIFF_EASY:
                    DDOL_Mode.Instance.target_nb = 8;
                    DDOL_Mode.Instance.zoom_x = 2f;
                    break;

                case DIFF_MEDIUM:
                    DDOL_Mode.Instance.target_nb = 6;
                    DDOL_Mode.Instance.zoom_x = 1.8f;
                    break;

                case DIFF_HARD:
                    DDOL_Mode.Instance.target_nb = 4;
                    DDOL_Mode.Instance.zoom_x = 1.6f;
                    break;

                default:
                    break;
            }

            switch (mode)
            {
                case MODE_CLASSIC:
                    DDOL_Mode.Instance.mode = new Mode_Classic();
                    break;

                case MODE_FAST:
                    DDOL_Mode.Instance.mode = new Mode_Fast();
                    break;

                case MODE_BLIND:
                    DDOL_Mode.Instance.mode = new Mode_Blind();
                    break;

                case MODE_TWO_PLAYERS:
                    DDOL_Mode.Instance.mode = new Mode_TwoPlayers();
                    break;

                case MODE_FREE:
                    DDOL_Mode.Instance.mode = new Mode_Free();
                    break;

                default:
                    break;
            }
        }
        
        if (!isMenu && !isIG)
        {
            switch (difficulty)
            {
                case DIFF_EASY:
                    InGame.I.target_nb = 8;
                    InGame.I.zoom_x = 2f;
                    break;

                case DIFF_MEDIUM:
                    InGame.I.target_nb = 6;
                    InGame.I.zoom_x = 1.8f;
                    break;

                case DIFF_HARD:
                    InGame.I.target_nb = 4;
                    InGame.I.zoom_x = 1.6f;
                    break;

                default:
                    break;
            }

            switch (mode)
            {
                case MODE_CLASSIC:
                    InGame.I.mode = new Mode_Classic();
                    break;

                case MODE_FAST:
                    InGame.I.mode = new Mode_Fast();
                    break;

                case MODE_BLIND:
                    InGame.I.mode = new Mode_Blind();
                    break;

                case MODE_TWO_PLAYERS:
                    InGame.I.mode = new Mode_TwoPlayers();
                    break;

                case MODE_FREE:
                    InGame.I.mode = new Mode_Free();
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Overwrites any value set by the Choose handlers with the ModeScreen selections, then applies
    /// them.
    /// </summary>
    public void CheckModeDiff()
    {
        mode = Main.mode.Get<ModeScreen>().mode.selection;
        difficulty = Main.mode.Get<ModeScreen>().diff.selection;

        SetDifficultyMode();
    }

    private void Awake()
    {
	    // A second copy removes both the component and its GameObject and returns before it can
	    // overwrite the scene flags.
	    if (instance != null && instance != this)
	    {
		    Destroy(this);
		    Destroy(gameObject);
            return;
	    }
	    instance = this;

        // DoStart may later override these from the loaded scene name.
        isMenu = Automata.I.isMenu;
        isIG = Automata.I.isIG;
    }

    private void Start()
    {
        D.track("Home/Start");

        // Creating the enumerator runs none of its body; the loop below drains it within this
        // call, so every handler is attached before Start continues and the yield steps do not
        // spread work over later frames.
        IEnumerator tearDown = DoStart();

        PluginScript.Instance.showPromo();

        var main          = GameObject.Find("/Main");
        // Labels get the current money right away; the Reactive_int set up in DoStart keeps them
        // updated afterwards.
        var coin_lbls     = main.FindAll("LBL Coins").ToArray<GameObject>();
        var credit_lbls   = main.FindAll("lbl_credit").ToArray<GameObject>();
        var cur_money     = Pref.I.Money.Value;

        foreach (var onelbl in coin_lbls)
            onelbl.Get<UILabel>().text = cur_money + " coins";

        foreach (var onelbl in credit_lbls)
            onelbl.Get<UILabel>().text = cur_money + "" ;

        // Touch tear down!
        while (tearDown.MoveNext()) { }

        // These lookups depend on the flags DoStart may have just corrected from the scene name.
        if (isMenu && !isIG)
        {
            ss_privateZone = GameObject.Find("Panel My Images").GetComponent<Slideshow>();
            ss_shop = GameObject.Find("Slideshow").GetComponent<Slideshow>();

            if (!CheckAmazon.is_Amazon)
            {
                ss_shopAll = GameObject.Find("Slideshow Pack").GetComponent<Slideshow>();
            }

            // A non-zero alpha means the black overlay is still showing, so it is rewound with no
            // delay.
            if (DDOL_Background.Instance.blackBackground.GetComponent<UITexture>().alpha != 0f)
            {
                // we go quickly to home, reset black background
                DDOL_Background.Instance.blackBackground.delay = 0f;
                DDOL_Background.Instance.blackBackground.ResetToBeginning();
            }

            if (!CheckAmazon.is_Amazon)
            {
                googleplus = GameObject.Find("BTN Google+").GetComponent<ButtonSprite>();
                googleplus.state = 2;
                googleplusDC = GameObject.Find("BTN Google+ DC").GetComponent<ButtonSprite>();
            }
        }

        // Reads back the difficulty and mode stored in DDOL_Mode, then fades the black background
        // forward after 0.75 seconds.
        if (isIG && !isMenu)
        {
            // ingame scene
            difficulty = DDOL_Mode.Instance.difficultyID;
            mode = DDOL_Mode.Instance.modeID;

            // Background
            DDOL_Background.Instance.blackBackground.delay = 0.75f;
            DDOL_Background.Instance.blackBackground.PlayForward();
        }
	}

    IEnumerator DoStart()
    {
        // The scene name wins when Automata's flags disagree: "Menu" forces menu only and "IG"
        // forces in-game only.
        if (Application.loadedLevelName == "Menu" && !isMenu)
        {
            isMenu = true;
            isIG = false;
        }

        if (Application.loadedLevelName == "IG" && !isIG)
        {
            isMenu = false;
            isIG = true;
        }

        first_game = Memory.Get("first_game_ever", true);

        // Start of the menu, play buttons
        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Go Play".OnClick("g", MakeSound.I.sfx_menu_havefun, false,
                () => {
                    // Reads the ModeScreen selections first, so the tracked string and the started
                    // game use the same values.
                    CheckModeDiff();

                    D.track("/Mode/Play/" + CurrentDifficultyModeInfo());

                    // play!
                    Loader.I.hack_force_level = -1;
                    // hack_force_level is reset to -1 here, unlike Play Current and Retry, which
                    // set a specific level.
                    Loader.I.is_replay = false;

                    if (!isMenu && !isIG)
                    {
                        // force next game for flow_handler
                        InGame.I.NewGame();
                    }

                    if (isMenu)
                        SaveObjects.I.goOut();
                });

            this.Find<Choose>("Choose Difficulty").OnSelect += (d) =>
            {
                difficulty = d;
            };

            this.Find<Choose>("Choose Mode").OnSelect += (d) => 
            {
                mode = d;
            };

            yield return 0;   //big lag here on phone so put yields inside the function

            "BTN Play".OnClick("c", MakeSound.I.sfx_menu_start,
                () =>
                {
                    // After the first game, Play opens the mode screen; on the first game ever it
                    // starts Easy/Free directly without showing it.
                    if (!first_game.Value)
                    {
                        CheckModeDiff();
                        Automata.I.Show(Main.mode);
                    }
                    else
                    {
                        // play with default params = first game ever !
                        difficulty = DIFF_EASY;
                        mode = MODE_FREE;
                        SetDifficultyMode();

                        if (!isMenu && !isIG)
                        {
                            // force next game for flow_handler
                            InGame.I.NewGame();
                        }

                        if (isMenu)
                            SaveObjects.I.goOut();
                    }
                });

            yield return 0;

            // Start of the menu, play buttons
            "BTN Play Current".OnClick(null, MakeSound.I.sfx_menu_havefun,
                () =>
                {
                    SetDifficultyMode();

                    // The level comes from the HasIndex on the slide currently shown in the
                    // private zone slideshow.
                    Slideshow ss = Main.private_zone.Find<Slideshow>("Panel My Images");
                    HasIndex hi = ss.children[ss.current].gameObject.Get<HasIndex>();

                    Loader.I.hack_force_level = hi.index;
                    Loader.I.is_replay = false;

                    if (!isMenu && !isIG)
                    {
                        // force next game for flow_handler
                        InGame.I.NewGame();
                    }

                    if (isMenu)
                        SaveObjects.I.goOut();
                });

            yield return 0;
        }

        // Retry Game
        if (isIG || (!isMenu && !isIG))
        {
            "BTN Retry Game".OnClick("c", MakeSound.I.sfx_menu_havefun,
                () =>
                {
                    // play!
                    Loader.I.is_replay = true;
                    // Replays the level stored in previous_index with is_replay set.
                    Loader.I.hack_force_level = Loader.I.previous_index;

                    InGame.I.NewGame();
                });

            yield return 0;
        }

        //-------------------------------------
        // Buttons on home for Private Zone, Shop, Settings, Highscore ?

        if (isMenu || (!isMenu  && !isIG))
        {
            "BTN Private Zone".OnClick("z", MakeSound.I.sfx_menu_nextpage,
                () => 
                { 
                    // CheckModeDiff is called even though this button only navigates, so the
                    // stored mode follows the ModeScreen selection.
                    CheckModeDiff();

                    // A slideshow still at index -1 has shown nothing yet, so it is refreshed at
                    // once before the page is opened.
                    if (isMenu && !isIG && ss_privateZone.current == -1)
                    {
                        ss_privateZone.InstantRefresh();       // prevent a black image to appear during the slide change on first shop button clicked
                    }

                    // Check if we have enough credits and unlocked images to showshop button image
                    if (Pref.I.Money.Value >= CloudManager.Instance.shopPrice && Achievements.I.nb_images_bought.Value < 8)
                    {
                        Automata.I.shopIndice.gameObject.SetActive(true);
                    }
                    else
                    {
                        Automata.I.shopIndice.gameObject.SetActive(false);
                    }
                    
                    Automata.I.Show(Main.private_zone);
                });

            yield return 0;
        }

        "BTN Shop".OnClick("s", MakeSound.I.sfx_menu_nextpage,
            () => 
            {
                // In the menu the shop page opens directly; in game the player leaves the scene
                // with goShop set instead.
                if (isMenu || (!isMenu && !isIG))
                {
                    if (isMenu && !isIG && ss_shop.current == -1)
                    {
                        ss_shop.InstantRefresh();       // prevent a black image to appear during the slide change on first shop button clicked
                    }

                    if (!CheckAmazon.is_Amazon && isMenu && !isIG && ss_shopAll.current == -1)
                    {
                        ss_shopAll.InstantRefresh();
                    }

                    Automata.I.Show(Main.shop);
                }
                else if (isIG)
                {
                    SaveObjects.I.goOut();
                    SaveObjects.I.goShop = true;
                }
            });

        yield return 0;

        if (isIG || (!isMenu && !isIG))
        {
            "BTN Next Game".OnClick("n", MakeSound.I.sfx_menu_nextpage,
                () =>
                {
                    // if it is not same, replay and gamewin screens
                    CheckModeDiff();

                    //play next
                    InGame.I.ContinueGame();
                });

            yield return 0;

            "BTN New Game".OnClick("N", MakeSound.I.sfx_menu_nextpage,
                () =>
                {
                    InGame.I.NewGame();         // Force new game without modif modes and diffs
                });

            yield return 0;
        }
       
        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Back".OnClick("b", MakeSound.I.sfx_menu_back, Automata.I.OnBack);

            yield return 0;
         }

        if (isIG || (!isMenu && !isIG))
        {
            "BTN Continue".OnClick(
                () =>
                {
                    // When MakeAnim(false) returns false nothing else happens, so the popup stays
                    // open.
                    if (!InGame.I.MakeAnim(false))
                        return;
                    
                    if (isIG && !isMenu)
                    {
                        // In game
                        DDOL_Background.Instance.blackBackground.delay = 0f;
                        DDOL_Background.Instance.blackBackground.PlayForward();
                    }
                    
                    // Close popup : fake back
                    Automata.I.ClosePopup();
                });

            yield return 0;
        }

        // On the menu actually

        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Quit".OnClick(null, MakeSound.I.sfx_menu_nextpage, 
                () => StartCoroutine(delay_buttonAction(D.Quit, MakeSound.I.sfx_menu_nextpage.clip.length)));

            yield return 0;
        }

        if (isIG || (!isMenu && !isIG))
        {
            "BTN Home".OnClick(null, MakeSound.I.sfx_menu_back, 
                () =>
                {
                    if (isMenu || (!isMenu && !isIG))
                    {
                        Automata.I.Show(Main.home);
                    }
                    else if (isIG)
                    {
                        SaveObjects.I.goOut();
                    }
                });

            yield return 0;

            "BTN Pause".OnClick("p", MakeSound.I.sfx_menu_back, 
                () =>
                {
                    // Pause is ignored when no game is running or when MakeAnim(true) refuses,
                    // before the HUD is hidden.
                    if (InGame.I.NotPlaying)
                        return;

                    if (!InGame.I.MakeAnim(true))
                        return;

                    HUD.I.HideSelf();

                    if (isIG && !isMenu)
                    {
                        // In game
                        DDOL_Background.Instance.blackBackground.delay = 0f;
                        DDOL_Background.Instance.blackBackground.PlayReverse();
                    }

                    Automata.I.ShowPopup(Main.pause);
                });

            yield return 0;
        }
        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Settings".OnClick(null, MakeSound.I.sfx_menu_nextpage, () => Automata.I.Show(Main.settings));

            yield return 0;

            // Show News
            if (!CheckAmazon.is_Amazon)
            {
                "BTN Magma News".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                                () => StartCoroutine(delay_buttonAction(D.News, MakeSound.I.sfx_menu_nextpage.clip.length)));

                yield return 0;
            }

            // Show Privacy Poilicy
            "BTN Privacy Policy".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                () => StartCoroutine(delay_buttonAction(D.PrivacyPolicy, MakeSound.I.sfx_menu_nextpage.clip.length)));

            yield return 0;

            // Show Newsletter
            "BTN Newsletter".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                () => StartCoroutine(delay_buttonAction(D.Newsletter, MakeSound.I.sfx_menu_nextpage.clip.length)));

            yield return 0;
        }

        // Root under which the preference buttons and coin labels are collected once for the
        // handlers below.
        var root        = GameObject.Find("/Main");

        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Sound".OnClick(null, MakeSound.I.sfx_menu_cutsounds, () => Pref.I.Sound.Value = !Pref.I.Sound.Value);
            // The button list is captured once; the handler checks each entry and its ButtonSprite
            // for null so destroyed objects are skipped.
            var sound = root.FindAll("BTN Sound").ToArray<GameObject>();
            Pref.I.Sound.OnChange += delegate(bool v)
            {
                var v_s = v ? 1 : 0;

                foreach (var one_sound in sound)
                {
                    if (one_sound != null)
                    {
                        var buttonSpriteSound = one_sound.GetComponent<ButtonSprite>();

                        if (buttonSpriteSound != null)
                        {
                            buttonSpriteSound.state_factor = v_s;
                        }
                    }
                }
            };
            // Called after the handler is attached, so anything Refresh raises reaches the sprite
            // update.
            Pref.I.Sound.Refresh();

            "BTN Music".OnClick(null, MakeSound.I.sfx_menu_cutsounds, () => Pref.I.Music.Value = !Pref.I.Music.Value);
            var music = root.FindAll("BTN Music").ToArray<GameObject>();
            // Besides the sprites, this handler plays or stops the current music, so toggling
            // takes effect during playback.
            Pref.I.Music.OnChange += delegate(bool v)
            {
                var v_s = v ? 1 : 0;

                foreach (var one_music in music)
                {
                    if (one_music != null)
                    {
                        var buttonSpriteMusic = one_music.GetComponent<ButtonSprite>();

                        if (buttonSpriteMusic != null)
                        {
                            buttonSpriteMusic.state_factor = v_s;
                        }
                    }
                }

                // Change the volume during the sample
                if (Pref.I.Music.Value)
                {
                    if (Automata.I != null)
                    {
                        Automata.I.PlayMusic(Automata.I.currentMusicID);
                    }
                }
                else
                {
                    if (Automata.I != null)
                    {
                        Automata.I.StopMusic(Automata.I.currentMusicID);
                    }
                }
            };
        }

        if (isIG || (!isMenu && !isIG))
        {
            // True while either Music or Sound is on.
            Func<bool> global_sound = () => Pref.I.Music.Value || Pref.I.Sound.Value;

            // No callback Sound/Music
            var glob_sounds = root.FindAll("BTN Global Sound").ToArray<GameObject>();

            "BTN Global Sound".OnClick(null, MakeSound.I.sfx_menu_cutsounds, delegate()
            {
                // Sets both to the opposite of the combined state; for example Music on and Sound
                // off gives true, so both become false, and the next click turns both on.
                var n = !global_sound();

                Pref.I.Music.Value = n;
                Pref.I.Sound.Value = n;

                // Change the volume during the sample
                if (Pref.I.Music.Value)
                {
                    if (Automata.I != null)
                    {
                        Automata.I.PlayMusic(Automata.I.currentMusicID);
                    }
                }
                else
                {
                    if (Automata.I != null)
                    {
                        Automata.I.StopMusic(Automata.I.currentMusicID);
                    }
                }
            });

            Persistant_bool.OnChangeDelegate onchange = delegate(bool x)
            {
                // The argument is ignored and the combined state is recomputed, since either
                // preference can change it.
                var v_s = global_sound() ? 1 : 0;

                foreach (var global_sound_one in glob_sounds)
                {
                    if (global_sound_one != null)
                    {
                        var bsGlobalSound = global_sound_one.GetComponent<ButtonSprite>();

                        if (bsGlobalSound != null)
                        {
                            bsGlobalSound.state_factor = v_s;
                        }
                    }
                }
            };

            // Sound and Music changes both update the sprite, so it follows whichever one a click changes.
            Pref.I.Sound.Do(onchange);
            Pref.I.Music.OnChange += onchange;

            yield return 0;
        }

        if (isMenu || (!isMenu && !isIG))
        {
            "BTN Tuto".OnClick(delegate()
            {
                Pref.I.Tuto.Value = !Pref.I.Tuto.Value;
            });

            // first game setting in cloud !
            CloudManager.Instance.firstGame.val = Pref.I.Tuto.Value;

            // Same sprite pattern as Sound and Music: state_factor is 1 when Tuto is on and 0 when
            // off.
            var tuto = root.FindAll("BTN Tuto").ToArray<GameObject>();
            Pref.I.Tuto.OnChange += delegate(bool v)
            {
                var v_s = v ? 1 : 0;

                foreach (var one_tuto in tuto)
                {
                    if (one_tuto != null)
                    {
                        var buttonSpriteTuto = one_tuto.GetComponent<ButtonSprite>();

                        if (buttonSpriteTuto != null)
                        {
                            buttonSpriteTuto.state_factor = v_s;
                        }
                    }
                }
            };

            Pref.I.Tuto.Refresh();

            yield return 0;
        }

        // Money is wrapped in a Reactive_int whose handler rewrites every coin and credit label
        // with the new amount.
        var react_money = new Reactive_int(Pref.I.Money);
        var all_lbl_coins = root.FindAll("LBL Coins").ToArray<GameObject>();
        var all_lbl_credit = root.FindAll("lbl_credit").ToArray<GameObject>();

        react_money.Do(delegate(float coins)
        {
            foreach (var onelbl in all_lbl_coins)
                onelbl.Get<UILabel>().text = coins + " coins";

            foreach (var onelbl in all_lbl_credit)
                onelbl.Get<UILabel>().text = coins + "";
        });

        yield return 0;

        // Inside game
        if (isIG || (!isMenu && !isIG))
        {
            // Other games is hidden on Amazon
            if (!CheckAmazon.is_Amazon)
            {
                "BTN Other Games".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                                () => StartCoroutine(delay_buttonAction(D.OtherGames, MakeSound.I.sfx_menu_nextpage.clip.length)));
            }
        }

        // inside menu
        if (isMenu || (!isMenu && !isIG))
        {
            // More games is hidden on Amazon
            if (!CheckAmazon.is_Amazon)
            {
                "BTN More Games".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                                () => StartCoroutine(delay_buttonAction(D.MoreGames, MakeSound.I.sfx_menu_nextpage.clip.length)));

                "BTN Other Games".OnClick(null, MakeSound.I.sfx_menu_nextpage,
                                () => StartCoroutine(delay_buttonAction(D.OtherGames, MakeSound.I.sfx_menu_nextpage.clip.length)));
            }

            "BTN Facebook".OnClick(null, MakeSound.I.sfx_menu_nextpage, 
                                () => StartCoroutine(delay_buttonAction(D.Facebook, MakeSound.I.sfx_menu_nextpage.clip.length)));
            
            "BTN Share".OnClick(null, MakeSound.I.sfx_menu_nextpage, 
                                () => StartCoroutine(delay_buttonAction(D.Share, MakeSound.I.sfx_menu_nextpage.clip.length)));

            yield return 0;

            if (!CheckAmazon.is_Amazon)
            {
                // These buttons are looked up by name only off Amazon, matching the non-Amazon
                // checks used in Start and Update.
                var gamecenter = GameObject.Find("BTN Game Center");
                var bn_googleplus = GameObject.Find("BTN Google+");
                var bn_googleplusDC = GameObject.Find("BTN Google+ DC");
                var restore_purchase = GameObject.Find("BTN Restore Purchase");

                restore_purchase.OnClick().Run += delegate()
                {
                    D.RestorePurchases();
                };

                yield return 0;

                // The Game Center button is removed rather than wired.
                gamecenter.Get<ButtonSprite>().SelfDestruct();

                bn_googleplus.OnClick().Run += delegate
                {
                    if (CheckAmazon.is_Amazon)
                    {
                        return;     // BTN Google+ is hidden on Amazon platforms
                    }

                    Automata.I.ShowPopup(Main.googleplus);
                };

                bn_googleplusDC.OnClick().Run += delegate
                {
                    if (CheckAmazon.is_Amazon)
                    {
                        return;     // BTN Google+ is hidden on Amazon platforms
                    }

                    Automata.I.ShowPopup(Main.googleplus);
                };
            }
        }
    }

    void Update()
    {
        // Runs every frame; the state checks make it write only when sign-in changes: signed in
        // gives googleplus 0 and googleplusDC -1, otherwise the reverse.
        if (isMenu && !isIG && !CheckAmazon.is_Amazon)
        {
            // Experimental : Replace Button googleplus by googleplusDC in this interval if is signed in !
        
            if (global::AndroidPlugin.GameServices.isSignedIn() && googleplusDC.state != -1)
            {
                googleplus.state = 0;
                googleplusDC.state = -1;
            }
            else if (!global::AndroidPlugin.GameServices.isSignedIn() && googleplus.state != -1)
            {
                googleplus.state = -1;
                googleplusDC.state = 0;
            }
        }
    }

    /// <summary>
    /// Waits delay seconds (the click sound length in callers) before running onFinish. A click
    /// while canClick is false does nothing, so further clicks within 3 seconds are dropped.
    /// </summary>
    public IEnumerator delay_buttonAction(Action onFinish, float delay)
    {
        if (canClick)
        {
            // Stopping by name cancels a pending reset started by name, so the 3-second window
            // restarts from this click.
            StopCoroutine("delay_forceCanClick");

            canClick = false;
            StartCoroutine("delay_forceCanClick", 3.0f);

            yield return new WaitForSeconds(delay);

            onFinish();
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Started by name from delay_buttonAction so that StopCoroutine with the same name can cancel
    /// it.
    /// </summary>
    public IEnumerator delay_forceCanClick(float delay)
    {
        yield return new WaitForSeconds(delay);

        canClick = true;
    }

    void OnApplicationPause(bool pause)
    {
        // Resuming re-enables link buttons at once instead of waiting for the 3-second reset.
        if (pause == false)
        {
            // Back from widget, set up the button start urgently !
            canClick = true;
        }
    }

}
