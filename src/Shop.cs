/*
 * Runs the shop screen: an images tab listing unowned levels in a slideshow and, when
 * CheckAmazon.is_Amazon is false, a pack tab. Start wires navigation and buy buttons; a coin
 * purchase deducts NowCost, unlocks the level and saves to the cloud, while money purchases go
 * through InAppManager. The static unlock and lock methods flip a level's availability, adjust the
 * images-bought count and mark both ShopLists for rebuild. Update re-evaluates every frame which
 * slideshow, buttons, price labels and counter are visible from the tab and the slide count.
 */
using UnityEngine;
using System.Collections;

public class Shop : MonoBehaviour {
  Slideshow slideshow;

  Slideshow shop_list;
  ShopList vip_list;

  ButtonSprite shop_next;
  ButtonSprite shop_prev;

  ButtonSprite vip_next;
  ButtonSprite vip_prev;

  UILabel lbl_image_ident;

  Slideshow slideshowPack;
  /// <summary>
  /// 0 is the images tab and 1 the pack tab; navigation, buttons and labels all branch on it.
  /// </summary>
  int tab=0;

  /// <summary>
  /// True only when every level is available; Update uses this to empty the pack tab.
  /// </summary>
  public bool OwnAllImages () {
    foreach (Loader.Level level in Loader.I.levels)
      if(!level.available.Value)
        return false;
    return true;
  }

  /// <summary>
  /// Each missing atlas name gets two leading spaces, so two missing levels "a" and "b" give "  a
  /// b".
  /// </summary>
  public string ImagesNotOwned () {
    string s = string.Empty;
    foreach (Loader.Level level in Loader.I.levels)
      if(!level.available.Value)
        s+="  "+level.atlas;
    return s;
  }

  /// <summary>
  /// Polls ten times a second for as long as its host runs, showing both alert icons only when
  /// money is strictly above the current price.
  /// </summary>
  IEnumerator ShowIndices () {
    // CHECKER
    PSD_Layer ls = SuckLess.Get<PSD_Layer>(GameObject.Find("private_btn_shop_indice"));
    PSD_Layer lj = SuckLess.Get<PSD_Layer>(GameObject.Find("goodjob_icn_alert"));

    while(true) {
      int m = Pref.I.Money.Value;
      bool ok = m>NowCost();
      ls.is_visible=ok;
      lj.is_visible=ok;
      yield return new WaitForSeconds(0.1f);
    }
  }

  /// <summary>
  /// The indicator coroutine is started on a separate host object, and only in game or when neither
  /// menu nor in-game is set, so its lifetime follows that host rather than this shop.
  /// </summary>
  void Start(){
    // STATS
    lbl_image_ident = SuckLess.Find<UILabel>(gameObject,"lbl_image_ident");

    // CHECKER
    if(Automata.I.isIG || (!Automata.I.isMenu && !Automata.I.isIG))
      SuckLess.Get<EmptyBehaviour>(GameObject.Find("/CoroutineManager")).StartCoroutine(ShowIndices());

    slideshow = SuckLess.Find<Slideshow>(gameObject,"Slideshow");
    slideshowPack = SuckLess.Find<Slideshow>(gameObject,"Slideshow Pack");

    SuckLess.Find(this,"BTN Shop Next").OnClick().NoSound().Run+=delegate {
      if(tab==0)
        slideshow.Next();
      else if(tab==1)
        slideshowPack.Next();
    };

    SuckLess.Find(this,"BTN Shop Prev").OnClick().NoSound().Run+=delegate {
      if(tab==0)
        slideshow.Prev();
      else if(tab==1)
        slideshowPack.Prev();
    };

    SuckLess.Find(this,"BTN Buy With Coins").OnClick().NoSound().Run+=delegate {
      Debug.Log("buy with coins...");

      // The slide's HasIndex maps the current slide to its level in Loader's list.
      HasIndex h = SuckLess.Get<HasIndex>(slideshow.children[slideshow.current].gameObject);
      int index = h.index;
      Loader.Level level = Loader.I.levels[index];

      int m = Pref.I.Money.Value;
      // The cost is recomputed at purchase time because it depends on how many images have already
      // been bought.
      level.cost = NowCost();
      if(m<level.cost) {
        Extend_Sound.P(MakeSound.I.sfx_menu_popup);
        Debug.LogError("NOT ENOUGH MONEY");
        Automata.I.Alert(TextManager.translate["not_enough_coins"]);
        return;
      }
      
      // unlock below raises nb_images_bought, which makes NowCost higher for the next purchase.
      Pref.I.Money.Value-=level.cost;
      CloudManager.Instance.purchaseCount.val++;

      Extend_Sound.P(MakeSound.I.sfx_menu_buy);
      SuckLess.Get<EmptyBehaviour>(GameObject.Find("/CoroutineManager")).StartCoroutine(CoinLoop());

      Debug.Log("Pref.I.Money.Value: "+Pref.I.Money.Value);

      unlock(level.inappID);

      CloudManager.Instance.saveData();
    };

    // When CheckAmazon.is_Amazon is true, the money and pack buttons and the tab buttons get no
    // handlers.
    if(CheckAmazon.is_Amazon==false) {

      SuckLess.Find(this,"BTN Buy With Money").OnClick().NoSound().Run+=delegate {
        HasIndex h = SuckLess.Get<HasIndex>(slideshow.children[slideshow.current].gameObject);
        int index = h.index;
        Loader.Level level = Loader.I.levels[index];
        InAppManager.Instance.BuyInApp(level.inappID);
      };

      SuckLess.Find(this,"BTN Buy Pack With Money").OnClick().NoSound().Run+=delegate {
        if(slideshowPack.current==0) {
          InAppManager.Instance.BuyInApp(PluginScript.Instance.listInApp[0].identifier);
        }
        else if(slideshowPack.current>=1) {
          // Skips the promo whose number equals currentGame: with currentGame 2, slide 1 maps to
          // promo 1 and slide 2 to promo 3.
          int promo = slideshowPack.current < (int)Automata.I.popupPromo.currentGame
            ? slideshowPack.current
            : slideshowPack.current+1;
          Automata.I.popupPromo.switchPromo(promo);

          // PromoForSpot picks which clicked-promo preference is set; any value other than 2 or 3
          // sets the first one.
          if( Automata.I.popupPromo.PromoForSpot == 1 )
            {
              Pref.I.clickPromo.Value = true;
              Pref.I.clickPromo.Refresh();
            }
          else if( Automata.I.popupPromo.PromoForSpot == 2 )
            {
              Pref.I.clickPromo2.Value = true;
              Pref.I.clickPromo2.Refresh();
            }
          else if( Automata.I.popupPromo.PromoForSpot == 3 )
            {
              Pref.I.clickPromo3.Value = true;
              Pref.I.clickPromo3.Refresh();
            }
          else
            {
              Pref.I.clickPromo.Value = true;
              Pref.I.clickPromo.Refresh();
            }
          string url = "market://"+Automata.I.popupPromo.promoAndroidURL+"&referrer=utm_source%3DSpot2Shop%26utm_medium%3DSpot2Shop%26utm_campaign%3DSpot2Shop";
          Debug.Log( url );
          Application.OpenURL( url );
          PluginScript.Instance.track("ClickPromo/"+Automata.I.popupPromo.track+"/Shop");
        }
      };
      
      
      // Rendering then unrendering lights the chosen tab button and dims the other.
      SuckLess.Find(this,"BTN Shop Images").OnClick().Run+=delegate {
        tab = 0;
        VisualTabRender();
        VisualTabUnRender();
      };
      
      SuckLess.Find(this,"BTN Shop Pack").OnClick().Run+=delegate {
        tab = 1;
        VisualTabRender();
        VisualTabUnRender();
      };
    }
  }

  /// <summary>
  /// Copies the current slide's texture, position and scale onto a new object; no parent is set, so
  /// it sits at the scene root.
  /// </summary>
  public void MoveImageToPrivateZone () {
    UITexture src = SuckLess.Get<UITexture>(slideshow.children[slideshow.current].gameObject);
    UITexture dst = SuckLess.Add<UITexture>(new GameObject("copy of "+src.name));

    dst.mainTexture = src.mainTexture;
    dst.transform.position = src.transform.position;
    dst.transform.localScale = src.transform.localScale;
  }

  /// <summary>
  /// Returns false only when no level has this id; an already available level returns true without
  /// counting it again. Otherwise it marks the level available, flags both lists for rebuild and
  /// adds one to the images-bought count that NowCost reads.
  /// </summary>
  public static bool unlock (string inappID) {
    Loader.Level level = null;
    foreach (Loader.Level l in Loader.I.levels)
      if(l.inappID==inappID) {
        level = l;
        break;
      }

    if(level==null) {
      Debug.Log("could not find "+inappID);
      return false;
    }

    if(level.available.Value==true) {
      Debug.Log("Already unlocked "+inappID);
      return true;
    }

    level.available.Value = true;
    SuckLess.Find<ShopList>(Main.private_zone,"Panel My Images").Refresh();
    SuckLess.Find<ShopList>(Main.shop,"Slideshow").Refresh();

    // ACHIEVEMETNS
    Achievements.I.nb_images_bought.Value++;

    Debug.Log("images_bought: "+Achievements.I.nb_images_bought.Value);

    return true;
  }
  
  /// <summary>
  /// Inverse of unlock, except that the count is decremented without checking whether the level was
  /// available.
  /// </summary>
  public static void doLock (string inappID) {
    Loader.Level level = null;
    foreach (Loader.Level l in Loader.I.levels)
      if(l.inappID==inappID) {
        level = l;
        break;
      }

    if(level==null) {
      Debug.Log("could not find "+inappID);
      return;
    }

    level.available.Value = false;
    SuckLess.Find<ShopList>(Main.private_zone,"Panel My Images").Refresh();
    SuckLess.Find<ShopList>(Main.shop,"Slideshow").Refresh();

    // ACHIEVEMETNS
    Achievements.I.nb_images_bought.Value--;

    Debug.Log("images_bought: "+Achievements.I.nb_images_bought.Value);
  }

  /// <summary>
  /// Only levels that were locked add to the count, so a second call changes nothing.
  /// </summary>
  public static void unlockAll () {
    for(int i=0; i<Loader.I.levels.Length;i++){
      Loader.Level level = Loader.I.levels[i];
      if(level.available.Value==false)
        Achievements.I.nb_images_bought.Value++;
      level.available.Value = true;
    }
    SuckLess.Find<ShopList>(Main.private_zone,"Panel My Images").Refresh();
    SuckLess.Find<ShopList>(Main.shop,"Slideshow").Refresh();
  }

  public static void doLockAll () {
    // Starts at index 2, so the first two levels keep their availability and are not subtracted
    // from the count.
    for(int i=2; i<Loader.I.levels.Length;i++){
      Loader.Level level = Loader.I.levels[i];
      if(level.available.Value==true)
        Achievements.I.nb_images_bought.Value--;
      level.available.Value = false;
    }
    SuckLess.Find<ShopList>(Main.private_zone,"Panel My Images").Refresh();
    SuckLess.Find<ShopList>(Main.shop,"Slideshow").Refresh();
  }

  /// <summary>
  /// Puts the current tab's button in state 1; VisualTabUnRender puts the other one in state 0.
  /// </summary>
  void VisualTabRender () {
    ButtonSprite spr = tab==0
      ? SuckLess.Find<ButtonSprite>(this, "BTN Shop Images")
      : SuckLess.Find<ButtonSprite>(this, "BTN Shop Pack");

    if(spr) spr.state = 1;
  }

  void VisualTabUnRender () {
    ButtonSprite spr = tab!=0
      ? SuckLess.Find<ButtonSprite>(this, "BTN Shop Images")
      : SuckLess.Find<ButtonSprite>(this, "BTN Shop Pack");

    if(spr) spr.state = 0;
  }

  Slideshow images_slideshow;
  Slideshow pack_slideshow;
  ButtonSprite buy_money;
  ButtonSprite buy_pack;

  PSD_Layer lbl_money;
  PSD_Layer lbl_money_pack;

  /// <summary>
  /// Re-finds buttons and labels and recomputes visibility every frame, so the shop follows tab and
  /// slide state without events. In the pack tab with all images owned, count is forced to 0, which
  /// hides both slideshows, the buy buttons and price labels, and shows the coming-soon layer.
  /// </summary>
  void Update(){
    VisualTabRender();

    if(images_slideshow==null) images_slideshow = SuckLess.Find<Slideshow>(Main.shop,"Slideshow");
    if(!CheckAmazon.is_Amazon)
        if(pack_slideshow==null) pack_slideshow = SuckLess.Find<Slideshow>(Main.shop,"Slideshow Pack");

    // shop_list is the slideshow whose child count drives navigation and buy visibility; if it is
    // null, Update stops at the check below.
    if(tab==0) {
      shop_list = images_slideshow;
        images_slideshow.Visible(true);
        if(!CheckAmazon.is_Amazon)
            pack_slideshow.Visible(false);
    }
    else if(tab==1) {
      shop_list = pack_slideshow;
    }

    if(!shop_list) return;

    int count = shop_list.children.Count;

    if(tab==1 && OwnAllImages()) {
      count=0;
      
      if(!CheckAmazon.is_Amazon)
        pack_slideshow.Visible(false);
      images_slideshow.Visible(false);
    }
    else if(tab==0) {
      if(!CheckAmazon.is_Amazon)
          pack_slideshow.Visible(false);
      
      images_slideshow.Visible(true);
    }
    else if(tab==1) {
      images_slideshow.Visible(false);
      
      if(!CheckAmazon.is_Amazon)
          pack_slideshow.Visible(true);
    }
    
    shop_next= SuckLess.Find<ButtonSprite>(this, "BTN Shop Next");
    shop_prev= SuckLess.Find<ButtonSprite>(this, "BTN Shop Prev");

    {
      // Navigation needs at least two slides, buying at least one.
      bool ok = count>1;
      shop_next.SetVisible(ok);
      shop_prev.SetVisible(ok);
    }
    
    {
      ButtonSprite b = SuckLess.Find<ButtonSprite>(this, "BTN Buy With Coins");
      if(CheckAmazon.is_Amazon==false) {
            buy_money= SuckLess.Find<ButtonSprite>(this, "BTN Buy With Money");
            buy_pack= SuckLess.Find<ButtonSprite>(this, "BTN Buy Pack With Money");
      }

      bool ok = count>0;
      SuckLess.Find<UILabel>(this, "lbl_price_left").text = ""+NowCost();

      b.SetVisible(tab==0 && ok);
      
      if(CheckAmazon.is_Amazon==false) {
        if(buy_money)
            buy_money.SetVisible(tab==0 && ok);
        
        if(buy_pack)
            buy_pack.SetVisible(tab==1 && ok);
      }
    }

    {
      PSD_Layer price_left = SuckLess.Find<PSD_Layer>(this, "lbl_price_left");
            if(CheckAmazon.is_Amazon==false) {
            lbl_money= SuckLess.Find<PSD_Layer>(this, "lbl_price_right");
            lbl_money_pack= SuckLess.Find<PSD_Layer>(this, "lbl_price_pack");
      }

      bool ok = count>0;

      price_left.is_visible = (tab==0 && ok);
      
      if(CheckAmazon.is_Amazon==false) {
        if(lbl_money)
            lbl_money.is_visible = (tab==0 && ok);
        
        if(lbl_money_pack)
            lbl_money_pack.is_visible = (tab==1 && ok);
      }
    }

    string price = string.Empty;

    if(tab==0) {
        int index = slideshow.current;
        // An out-of-range slide index leaves the price empty and skips the label update.
        if(index >= 0 && index < slideshow.children.Count) {
            Transform slide = slideshow.children[slideshow.current];
            if(slide == null)
                return;
            
            HasIndex h = SuckLess.Get<HasIndex>(slide.gameObject);
            int i = h.index;
            Loader.Level level = Loader.I.levels[i];
            price = level.price;
            if(CheckAmazon.is_Amazon==false)
                if(lbl_money) SuckLess.Get<UILabel>(lbl_money.gameObject).text = price;
        }
    }
    else {
      // The pack price label is written only while the first pack slide is shown.
      price = InAppManager.Instance.pack001_price;
      if(slideshowPack.current==0 && CheckAmazon.is_Amazon==false)
        if(lbl_money_pack) SuckLess.Get<UILabel>(lbl_money_pack.gameObject).text = price;
    }

      PSD_Layer coin_icon = SuckLess.Find<PSD_Layer>(this,"shop_icn_coin");
      coin_icon.is_visible = (tab==0 && count>0);

      PSD_Layer coming_soon = SuckLess.Find<PSD_Layer>(this,"lbl_comingsoon");
      coming_soon.is_visible = (count==0);
    
    // Stat
    SuckLess.Get<PSD_Layer>(lbl_image_ident.gameObject).is_visible=count>0;

    // Shows a 1-based position, so slide 0 of 5 reads "1 / 5"; the first pack slide instead counts
    // all images in the images slideshow, using the singular word for exactly one.
    if(tab==0)
    lbl_image_ident.text = ((slideshow.current+1)+" / "+count);
    else if(slideshowPack.current == 0){
      int all = images_slideshow.children.Count;
      string imag = all==1?TextManager.translate["image"]:TextManager.translate["images"];
      lbl_image_ident.text = all+" "+imag;
      
      lbl_money_pack.GetComponent<UILabel>().text = TextManager.translate["buy"];
    }
    else if(slideshowPack.current == 1){
      lbl_image_ident.text = string.Empty;
      lbl_money_pack.GetComponent<UILabel>().text = TextManager.translate["download"];
    }
  }

  /// <summary>
  /// Price of the next image, truncated to a multiple of 100 and also copied into
  /// CloudManager.shopPrice. The question reward is 8+60=68 and the time reward 2*(8+60)=136;
  /// NB_SPOTS/2 is integer division, so Ceil sees an already truncated value (7 spots give 3,
  /// reward 24). Then current_level is 2*(68+24+136)=456; with no images bought, 2*456*1/100
  /// truncates to 9, giving 900, and after one purchase 1824/100 gives 1800.
  /// </summary>
  int NowCost ()
  {
    int level_index = Achievements.I.nb_images_bought.Value;

    int BASE_REWARD_PER_LEVEL = 8;
    int MAX_QUESTIONS_PER_ROUND = 60;
    int NUMBER_SPOT_PER_LEVEL = Loader.NB_SPOTS;
    int INGAME_MAX_TIME = 60;
    int LEVEL_COST_FACTOR = 2;
    
    int reward_from_question = BASE_REWARD_PER_LEVEL + (int) Mathf.Max(0, Mathf.Ceil(MAX_QUESTIONS_PER_ROUND));
    int reward_from_spot = BASE_REWARD_PER_LEVEL * (int) Mathf.Ceil(NUMBER_SPOT_PER_LEVEL/2);
    int reward_from_time = 2 * (BASE_REWARD_PER_LEVEL + (int) Mathf.Max(0, Mathf.Ceil(INGAME_MAX_TIME)));
    int current_level = LEVEL_COST_FACTOR * (reward_from_question + reward_from_spot + reward_from_time);

    int RESULT = Mathf.RoundToInt(2 * current_level * (level_index + 1) / 100) * 100;
    CloudManager.Instance.shopPrice = RESULT;
    return RESULT;
  }

  IEnumerator CoinLoop() {
    yield return new WaitForSeconds(0.5f);
    yield return new WaitForSeconds(1.5f);
  }
  /// <summary>
  /// Switches to the pack tab on its second slide, hiding the first pack slide and dimming the
  /// images tab button; Update then applies the tab's visibility.
  /// </summary>
  public void goPromo() {
    tab=1;
    slideshowPack.current=1;
    slideshowPack.children[0].gameObject.SetActive(false);
    slideshowPack.children[1].gameObject.SetActive(true);
    SuckLess.Find<ButtonSprite>(this, "BTN Shop Images").state = 0;
  }
}
