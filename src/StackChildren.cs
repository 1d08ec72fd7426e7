/*
 * Stacks the child widgets in a vertical column and resizes the BoxCollider to cover them. It runs
 * when Refresh is called or when refresh is ticked, which Update handles once and then clears.
 */
using UnityEngine;

public class StackChildren : MonoBehaviour {

    BoxCollider box;

    public bool refresh;
    public float space = 10;

    public UIDragObject drag;

    void Start() {
        box = SuckLess.Get<BoxCollider>(gameObject);
    }

    void Update() {
        if (!refresh) return;
        refresh = false;

        Refresh();
    }

    public void Refresh() {

        int i = 0;
        float currentY = 0;
        float minX = 100000, maxX = 0;

        foreach (Transform child in transform) {

            GameObject c = child.gameObject;

            Vector2? topLeft = c.TopLeft();
            Vector2? size = c.UISize(false);

            // Children with no UI size are skipped entirely and do not count as the first child.
            if (size == null) {
                continue;
            }

            Vector2 S = (Vector2) size;

            // The first sized child keeps its own y. Every later child goes to the running y.
            // Example: heights 20 and 30 with space 10 put the second child at -30 and leave
            // currentY at -70.
            if (i != 0) {
                child.localPosition = child.localPosition.WithY(currentY);
            }

            currentY -= S.y + space;

            i++;

            Vector2 tl = (Vector2) (topLeft != null ? topLeft : Vector2.zero);
            float x = tl.x;

            if (x < minX) minX = x;

            if (S.x > maxX) maxX = S.x;
        }

        Vector3 boxSize = box.size;
        Vector3 boxCenter = box.center;

        // The box width is the widest child's width and its height is the final currentY, which is
        // zero or negative. The center is placed half of each from minX and from 0.
        boxSize.x = maxX;
        boxSize.y = currentY;

        boxCenter.x = minX + maxX / 2;
        boxCenter.y = currentY / 2;

        box.size = boxSize;
        box.center = boxCenter;

        drag.restrictWithinPanel = true;
    }
}
