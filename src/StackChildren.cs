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

            Vector2? tl__ = c.TopLeft();
            Vector2? size = c.UISize(false);

            if (size == null) {
                continue;
            }

            Vector2 S = (Vector2) size;

            if (i != 0) {
                child.localPosition = child.localPosition.WithY(currentY);
            }

            currentY -= S.y + space;

            i++;

            Vector2 tl = (Vector2) (tl__ != null ? tl__ : Vector2.zero);
            float x = tl.x;

            if (x < minX) minX = x;

            if (S.x > maxX) maxX = S.x;
        }

        Vector3 center = box.size;
        Vector3 scale = box.center;

        center.x = maxX;
        center.y = currentY;

        scale.x = minX + maxX / 2;
        scale.y = currentY / 2;

        box.size = center;
        box.center = scale;

        drag.restrictWithinPanel = true;
    }
}
