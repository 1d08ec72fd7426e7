/*
 * Drives the private-zone screen, which has two tabs: the player's images in a slideshow, and
 * achievements. Start wires the tab and slideshow buttons, then a coroutine opens the images tab
 * one frame later. ShowTab switches every scene object tagged "Images" or "Achievements" on or off
 * and updates the title and both tab button states. Update runs each frame to keep the active tab
 * button highlighted and to show the play count and found-spot tally of the level behind the
 * current slide.
 */
using UnityEngine;
using System.Collections;

public class PrivateZone : Stage {
  static PrivateZone instance = null;
  public static PrivateZone I { get { return instance; } }
  
  public bool visibleImages = true;

  void Awake() {
    if(instance != null && instance!=this) {
      Destroy(this);
      Destroy(gameObject);
      return;
    }
    else {
      instance = this;
    }
  }
  
  GameObject btn_achievement,btn_myImages;
  UILabel title;

  GameObject[] images;
  GameObject[] achiev;

  void Start () {
    title = SuckLess.Find<UILabel>(this,"lbl_titre");

    // Tag lookups search the whole scene and return only active objects, so these arrays are
    // captured once here and later toggled by ShowTab.
    images = GameObject.FindGameObjectsWithTag("Images");
    achiev = GameObject.FindGameObjectsWithTag("Achievements");

    btn_achievement = SuckLess.RecChild(gameObject,"BTN Achievements");
    btn_myImages = SuckLess.RecChild(gameObject,"BTN My Images");

    btn_achievement.gameObject.OnClick("a").Run+=delegate {
      ShowTab(false);
    };

    btn_myImages.gameObject.OnClick("i").Run+=delegate {
      ShowTab(true);
    };


    StartCoroutine(DoShowFirstTab());

    {
      Slideshow pannel = SuckLess.Find<Slideshow>(gameObject,"Panel My Images");
      SuckLess.Find(this,"BTN Images Next").OnClick().NoSound().Run+=delegate {
        pannel.Next();
      };

      SuckLess.Find(this,"BTN Images Prev").OnClick().NoSound().Run+=delegate {
        pannel.Prev();
      };
    }
  }


  /// <summary>
  /// Yielding 0 defers the first ShowTab call to the next frame.
  /// </summary>
  public IEnumerator DoShowFirstTab () {
    yield return 0;
    ShowTab(true);
  }

  public void RefreshAchievements () {
    StackChildren stack = SuckLess.Find<StackChildren>(gameObject,"Contents");
    stack.Refresh();
  }

  /// <summary>
  /// True shows the images tab; false shows the achievements tab and also rebuilds the achievement
  /// list.
  /// </summary>
  public void ShowTab (bool b) {
    visibleImages = b;

    foreach (GameObject img in images)
      img.SetActive(b);

    foreach (GameObject a in achiev)
      a.SetActive(!b);

      
    ButtonSprite spr_img = SuckLess.Get<ButtonSprite>(SuckLess.RecChild(gameObject,"BTN My Images"));
    ButtonSprite spr_ach  = SuckLess.Get<ButtonSprite>(SuckLess.RecChild(gameObject,"BTN Achievements"));

    if(visibleImages) {
      title.text = TextManager.translate["my images"];
      spr_img.state=1;
      spr_ach.state=0;
    }
    else {
      title.text = TextManager.translate["res_google_achievements"];
      spr_ach.state=1;
      spr_img.state=0;
      RefreshAchievements();
    }
  }

  ButtonSprite btnspr_myImages;
  ButtonSprite btnspr_achievs;
  Slideshow panelMyImages;
  UILabel lbl_played;
  UILabel lbl_spots;

  /// <summary>
  /// Button states are forced every frame so the active tab stays highlighted even if something
  /// else resets it; only the active one is set here, and ShowTab clears the other.
  /// </summary>
  void Update (){
    if(btnspr_myImages==null)
      btnspr_myImages = SuckLess.Get<ButtonSprite>(SuckLess.RecChild(gameObject,"BTN My Images"));

    if(btnspr_achievs==null)
      btnspr_achievs = SuckLess.Get<ButtonSprite>(SuckLess.RecChild(gameObject,"BTN Achievements"));

    if(visibleImages)
      btnspr_myImages.state=1;
    else
      btnspr_achievs.state=1;


    // Level Stats
    if(panelMyImages==null)
      panelMyImages = SuckLess.Find<Slideshow>(gameObject,"Panel My Images");

    if(!panelMyImages.children.Contains(panelMyImages.current))return;
    Transform t = panelMyImages.children[panelMyImages.current];
    if(!t)return;
    // HasIndex holds the level index that ShopList stored on each slide, linking the slide back to
    // Loader's level list.
    int levelIndex = SuckLess.Get<HasIndex>(t.gameObject).index;
    Loader.Level level = Loader.I.levels[levelIndex];

    int foundSpotCount = 0;
    foreach (Persistant_bool b in level.found_spots)
      if(b.Value) foundSpotCount++;

    if(!lbl_played) lbl_played = SuckLess.Find<UILabel>(gameObject,"lbl_countplayed");
    if(!lbl_spots)  lbl_spots  = SuckLess.Find<UILabel>(gameObject,"lbl_countspots");

    lbl_played.text = ""+level.nb_played.Value;
    // For example, 3 found spots out of 7 shows "3 / 7".
    lbl_spots.text = foundSpotCount+" / "+(level.found_spots.Length);
  }
}
