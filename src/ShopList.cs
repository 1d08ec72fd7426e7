using UnityEngine;

/// <summary>
/// Builds one child image for each level whose availability equals private_zone: owned levels for
/// the collection, unowned ones for the shop.
/// </summary>
public class ShopList : MonoBehaviour {
  public Texture[] textures;
  public bool private_zone=false;

  void Start () {
    Refresh();
  }
  
  /// <summary>
  /// Refresh only sets a flag, so any number of calls in a frame lead to a single rebuild in the
  /// next Update.
  /// </summary>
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

    int _i = 0;
    // Old children are destroyed and the list is loaded again from scratch.
    foreach (Transform child in this.transform) {
      Destroy (child.gameObject);
      _i++;
    }

    Load ();

    Slideshow X = this.gameObject.GetComponent<Slideshow>();
    if (X != null)
      X.Refresh();
  }

  public int Count {
    get { return textures.Length; }
  }

  /// <summary>
  /// Two passes over the levels: the first sizes the array and the second fills it in level order.
  /// </summary>
  void Load () {
    int X = 0;
    foreach (Loader.Level _l in Loader.I.levels) {
      if (_l.available.Value == private_zone)
        X++;
    }

    int _n = 0;

    textures = new Texture[X];
    _n = 0;
    foreach (Loader.Level _l in Loader.I.levels) {
      if (_l.available.Value == private_zone) {
        textures [_n] = _l.background;
        _n++;
      }
    }

    _n = 0;
    int _j = 0;
    foreach (Texture tex in textures) {
      UITexture _TU = SuckLess.Add<UITexture>(new GameObject ("Image " + _n));
      _TU.gameObject.layer = this.gameObject.layer;
      _TU.mainTexture = tex;
      // Shows only a horizontal band of each texture: 50% of its height, starting 35% up from the
      // bottom.
      _TU.uvRect = new Rect(0,0.35f,1,0.50f);
      _TU.pivot = UIWidget.Pivot.TopLeft;

      while (Loader.I.levels [_j].available.Value != private_zone) _j++;
      HasIndex he = SuckLess.Add<HasIndex>(_TU.gameObject);
      Loader.Level lel = Loader.I.levels [_j];
      he.index = lel.index;
      _j++;
      _TU.transform.parent = transform;
      _n++;
    }
  }
}
