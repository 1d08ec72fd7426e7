using UnityEngine;

/// <summary>
/// Holds the screens found in Start as statics so other classes can reach them; Shop.unlock and
/// doLock use private_zone and shop, so they depend on this Start having run in a scene that
/// assigns them.
/// </summary>
public class Main : MonoBehaviour {
  public static GameObject home;
  public static GameObject ingame;
  public static GameObject hud;
  public static GameObject goodjob_classic;
  public static GameObject goodjob_hardspot;
  public static GameObject goodjob_twoplayers;
  public static GameObject endgame;
  public static GameObject pause;
  public static GameObject quit;
  public static GameObject settings;
  public static GameObject about;
  public static GameObject mode;
  public static GameObject shop;
  public static GameObject private_zone;
  public static GameObject changelog;
  public static GameObject googleplus;

  public static AudioSource[] musics;

  void Start() {
    // The three branches below fill automata.ss, automata.bs and automata.musics as parallel
    // arrays: entry i of each belongs to the same screen, so all three must keep the same length
    // and order.
    Automata automata = SuckLess.Get<Automata>(gameObject);

    // Menu scene. The statics are assigned inside the array initializers, so each Find runs once
    // and fills both the array slot and the static field.
    if (automata.isMenu && !automata.isIG) {
      // The Amazon branch leaves out the GooglePlus screen, giving 7 entries per array instead of
      // 8; adding a screen here means adding a row to ss, bs and musics alike.
      if(CheckAmazon.is_Amazon){
        automata.ss = new GameObject[]{
          home = SuckLess.Find(this, "Home"),
          pause = DDOL_Pause.Instance.gameObject,
          quit = SuckLess.Find(this, "Quit"),
          settings = DDOL_Settings.Instance.gameObject,
          mode = DDOL_Mode.Instance.gameObject,
          shop = SuckLess.Find(this, "Shop"),
          private_zone = PrivateZone.I.gameObject,
        };

        // Same order as ss above: Home pairs with quit and every other screen pairs with home.
        automata.bs = new GameObject[]{
          quit,
          home,
          home,
          home,
          home,
          home,
          home,
        };

        automata.musics = new int[]{
          0, // Page 
          0, // Pause 
          0, // Quit 
          0, // Settings 
          0, // Mode 
          0, // Shop 
          0, // Private Zone 
        };
      }else{
        // Non-Amazon menu: same screens as above plus GooglePlus as the last entry.
        automata.ss = new GameObject[]{
          home = SuckLess.Find(this, "Home"),
          pause = DDOL_Pause.Instance.gameObject,
          quit = SuckLess.Find(this, "Quit"),
          settings = DDOL_Settings.Instance.gameObject,
          mode = DDOL_Mode.Instance.gameObject,
          shop = SuckLess.Find(this, "Shop"),
          private_zone = PrivateZone.I.gameObject,
          googleplus = SuckLess.Find(this, "GooglePlus"),
        };

        automata.bs = new GameObject[]{
          quit,
          home,
          home,
          home,
          home,
          home,
          home,
          home,
        };

        automata.musics = new int[]{
          0, // Page 
          0, // Pause 
          0, // Quit 
          0, // Settings 
          0, // Mode 
          0, // Shop 
          0, // Private Zone 
          0, // Google + 
        };
      }

      // The menu starts on music track 0, matching the first entry of musics.
      automata.currentMusicID = 0;
    }
    else if (!automata.isMenu && automata.isIG) {
      // In-game scene: 9 screens, matched by 9 entries in bs and musics below.
      automata.ss = new GameObject[]{
        ingame = SuckLess.Find(this, "InGame"),
        hud = HUD.I.gameObject,
        goodjob_classic = SuckLess.Find(this, "GoodJob Classic"),
        goodjob_hardspot = SuckLess.Find(this, "GoodJob HardSpot"),
        goodjob_twoplayers = SuckLess.Find(this, "GoodJob TwoPlayers"),
        endgame = EndGame.I.gameObject,
        pause = DDOL_Pause.Instance.gameObject,
        settings = DDOL_Settings.Instance.gameObject,
        mode = DDOL_Mode.Instance.gameObject
      };
      
      // The inline labels are the existing names for each slot; the Pause slot is null.
      automata.bs = new GameObject[]{
        /* HUD */pause,
        /* Pause */null,
        /* Pause2 */home,
        /* Goodjobs */home,
        /* Endgame */home,
        /* InGame */ingame,
        /* Setting */home,
        /* Mode */home,
        /* Shop */home
      };

      // A value of -1 keeps the current track playing. Other values choose a track, so PAUSE to
      // Home switches to track 3.
      automata.musics = new int[]{
        // neg value means no change
        -1, // HUD to PAUSE             
        -1, // PAUSE to PAUSE
        3, // PAUSE to Home           
        3, // GJs to Home             
        3, // Endgame to Home         
        3, // InGame to Home          
        0, // Setting to Home         
        0, // Mode to Home            
        0, // Shop to Home            
      };
    }
    else if (!automata.isMenu && !automata.isIG) {
      // Branch for a scene that is neither menu nor in-game and so holds every screen: 16 entries,
      // with 16 in bs and 16 in musics.
      automata.ss = new GameObject[]{
        home = SuckLess.Find(this, "Home"),
        ingame = SuckLess.Find(this, "InGame"),
        hud = HUD.I.gameObject,
        goodjob_classic = SuckLess.Find(this, "GoodJob Classic"),
        goodjob_hardspot = SuckLess.Find(this, "GoodJob HardSpot"),
        goodjob_twoplayers = SuckLess.Find(this, "GoodJob TwoPlayers"),
        endgame = EndGame.I.gameObject,
        pause = SuckLess.Find(this, "Pause"),
        quit = SuckLess.Find(this, "Quit"),
        settings = SuckLess.Find(this, "Settings"),
        about = SuckLess.Find(this, "About"),
        mode = SuckLess.Find(this, "Mode"),
        shop = SuckLess.Find(this, "Shop"),
        private_zone = SuckLess.Find(this, "Private Zone"),
        changelog = SuckLess.Find(this, "Changelog"),
        googleplus  = SuckLess.Find(this, "GooglePlus")
      };

      automata.bs = new GameObject[]{
        quit,
        pause,
        null,
        home,
        home,
        home,
        ingame,
        home,
        home,
        home,
        settings,
        home,
        home,
        home,
        settings,
        home
      };
      
      automata.musics = new int[]{
        0, // Page 
        -1, // HUD to PAUSE 
        -1, // PAUSE to PAUSE
        3, // PAUSE to Home 
        3, // GJs to Home 
        3, // Endgame to Home 
        3, // InGame to Home 
        0, // Setting to Home 
        0, // Mode to Home 
        0, // Shop to Home 
        0, // Page to Settings 
        0, // Page to Page
        2, // Page to Changelog 
        1, // Changelog to Page 
        1, // Settings to Page 
        1, // About to Page 
      };
    }
  }
  
  
}
