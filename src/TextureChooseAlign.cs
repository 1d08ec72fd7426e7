/*
 * Slides a texture's UV x offset to follow the sibling Choose selection, recomputing only when the
 * selection changes.
 */
using UnityEngine;

public class TextureChooseAlign : MonoBehaviour {

    public UITexture texture;

    int prevIndex = -1;

	void Start () {}

    void Update() {

        Choose c = SuckLess.Get<Choose>(gameObject);
        Select(c.selection);

    }

    void Select(int index) {
        if (prevIndex == index) return;
        prevIndex = index;

        Rect r = texture.uvRect;
        // Index 0, 1 and 2 give x = 1/3, 0 and -1/3.
        r.x = (1 - index) / 3f;
        texture.uvRect = r;
    }
}
