/*
 * Builds a slideshow's children from Loader's levels: with private_zone true it lists available
 * levels, otherwise unavailable ones. Refresh only sets a flag; the next Update destroys the old
 * children, creates one UITexture per matching level carrying a HasIndex with that level's index,
 * then refreshes any Slideshow on the same object. Several Refresh calls within one frame
 * therefore cause a single rebuild.
 */
using UnityEngine;

public class ShopList : MonoBehaviour {
  public Texture[] textures;
  public bool private_zone=false;

  void Start () {
    Refresh();
  }
  
  public bool should_refresh=true;
  void Update () {
    ForceRefresh();
  }
  public void Refresh () {
    should_refresh=true;
  }
  public void ForceRefresh () {
    if (!should_refresh)
      return;
    should_refresh = false;

    foreach (Transform child in this.transform) {
      Destroy (child.gameObject);
    }

    Load ();

    Slideshow slideshow = this.gameObject.GetComponent<Slideshow>();
    if (slideshow != null)
      slideshow.Refresh();
  }

  public int Count {
    get { return textures.Length; }
  }

  /// <summary>
  /// The first pass sizes the array, the second fills it and the third creates widgets; all three
  /// must use the same availability filter to stay aligned.
  /// </summary>
  void Load () {
    int count = 0;
    foreach (Loader.Level level in Loader.I.levels) {
      if (level.available.Value == private_zone)
        count++;
    }

    int _n = 0;

    textures = new Texture[count];
    _n = 0;
    foreach (Loader.Level level in Loader.I.levels) {
      if (level.available.Value == private_zone) {
        textures [_n] = level.background;
        _n++;
      }
    }

    _n = 0;
    int _j = 0;
    foreach (Texture tex in textures) {
      UITexture image = SuckLess.Add<UITexture>(new GameObject ("Image " + _n));
      image.gameObject.layer = this.gameObject.layer;
      image.mainTexture = tex;
      // Shows a horizontal band of each background, from 35% to 85% of its height.
      image.uvRect = new Rect(0,0.35f,1,0.50f);
      image.pivot = UIWidget.Pivot.TopLeft;

      while (Loader.I.levels [_j].available.Value != private_zone) _j++;
      HasIndex has_index = SuckLess.Add<HasIndex>(image.gameObject);
      Loader.Level level = Loader.I.levels [_j];
      has_index.index = level.index;
      _j++;
      image.transform.parent = transform;
      _n++;
    }
  }
}
