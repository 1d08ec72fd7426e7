/*
 * Overlays one of five star-face sprites on a target widget. Each frame it follows the target's
 * size, local position, visibility and AnimLive appear scale. Awake stores the target's size
 * against a 112×100 reference, and Start and Update multiply the target's current size by that
 * ratio. For example, a 224-wide target gives coefW = 2 and a star 448 wide.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class StarFace : MonoBehaviour {

    public UIWidget  target;
    public UISprite  me;

    public UIAtlas   atlas;

    public int       star;

    public float     rotation;

    public float     scale = 0.5f;

    public bool      scale_from_size;

    float coefW, coefH;

    int initW = 112, initH = 100;

    string[]  star_names = {
        "common_star_face1",
        "common_star_face2",
        "common_star_face3",
        "common_star_face4",
        "common_star_face5",
    };

    /// <summary>
    /// Indices into star_names: LOOSER (0) selects common_star_face1 and WINNER (4) selects
    /// common_star_face5. The star field must stay within 0..4.
    /// </summary>
    public const int LOOSER      = 0;
    public const int NEAR_LOOSER = 1;
    public const int OK          = 2;
    public const int NEAR_WINNER = 3;
    public const int WINNER      = 4;

    void Awake() {
        // Awake needs target to be assigned in the inspector, since the ratios are read from it
        // before Start.
        coefH = target.GetComponent<UISprite>().height * 1.0f / initH;
        coefW = target.GetComponent<UISprite>().width * 1.0f / initW;
    }

	void Start () {
        me = SuckLess.Get<UISprite>(gameObject);

        me.atlas = atlas;
        me.depth = 100;
        me.width = (int)(target.GetComponent<UISprite>().width * coefW);
        me.height = (int)(target.GetComponent<UISprite>().height * coefH);
    }

    void Update() {
        // Sizes are only reassigned when the int result differs, so an unchanged target leaves the
        // sprite untouched.
        if (me.width != (int)(target.GetComponent<UISprite>().width * coefW))
            me.width = (int)(target.GetComponent<UISprite>().width * coefW);
        if (me.height != (int)(target.GetComponent<UISprite>().height * coefH))
            me.height = (int)(target.GetComponent<UISprite>().height * coefH);

        PSD_Layer l = SuckLess.Get<PSD_Layer>(target.gameObject);
        // A hidden PSD layer makes the star invisible and skips the sprite, position and scale
        // updates for that frame.
        if (!l.is_visible) {
            me.alpha = 0;
            return;
        }
        me.alpha = 1;

        me.spriteName = star_names[star];

        Vector2 nicePosition = Vector3.zero;

        nicePosition += (Vector2)target.transform.localPosition;

        me.transform.localPosition = new Vector3(nicePosition.x, nicePosition.y, -100);

        float s = 1;
        // Without an AnimLive component the factor stays 1 and the star keeps the plain scale,
        // which defaults to 0.5.
        AnimLive al = target.gameObject.GetComponent<AnimLive>();
        if (al != null)
            s = al.appear;
        me.transform.localScale = scale * s * new Vector3(1, 1, 1);
        me.transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }
}
