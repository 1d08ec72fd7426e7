/*
 * Shows an in-game hint. It picks the toFind object nearest a reference point, pulses a marker
 * over it and animates a pointer, until that object appears in found_targets. Update hides both
 * sprites unless the game is in-game, at least 0.5 s of play has passed, Pref Tuto is on and no
 * popup is open. After shouldStart is set, Init chooses the target, and finding it turns Tuto off
 * and increments nb_done_tuto.
 */
using UnityEngine;

public class Tuto_Classic : MonoBehaviour {

    public bool shouldStart;

    public bool             running;
    public GameObject       pointer;
    public GameObject       toFind;
    public GameObject       found;
    public Vector3          target;

    Vector3 initTweenTo;

    public Transform HandTargetMove;

    void Start() {
        initTweenTo = HandTargetMove.localPosition;

        Hide();
    }

    void Init() {

        // A chosen target is kept. Init only searches again while toFind is null.
        if (running && toFind != null) return;
        running = true;

        toFind = null;
        float mini = 1000000;
        Vector3 targ = Vector3.zero;

        Vector3 S = SuckLess.Get<UIPanel>(SuckLess.Get(InGame.I.gameObject, "Camera"), "Panel").transform.lossyScale;

        // The reference point is InGame's local position plus half the PSD_UI width and height,
        // scaled by the panel's world scale.
        Vector3 position = InGame.I.transform.localPosition + new Vector3(S.x * PSD_UI.width / 2, S.y * PSD_UI.height / 2, 1);

        foreach (GameObject go in InGame.I.toFind) {

            // Each candidate is measured at its world position offset by half its scaled UI size,
            // with y flipped. The smallest squared distance wins, and ties keep the earlier
            // object.
            Vector2 s = (Vector2)go.UISize(false);
            s = s.InvY();
            s.Scale(go.transform.lossyScale);
            
            Vector3 p = go.transform.position;
            p += (Vector3)(0.5f * s);

            float m = (position - p).sqrMagnitude;

            if (m < mini) {
                mini = m;
                targ = p;
                toFind = go;
            }

        }

        target = targ;
    }

    public bool Found() {
        foreach (GameObject go in InGame.I.found_targets)
            if (go == toFind) return true;
        return false;
    }

    public void Hide() {
        SuckLess.Get<UISprite>(pointer).alpha = 0;
        SuckLess.Get<UISprite>(found).alpha = 0;
    }

    void Update() {

        if (Automata.I.current != Main.ingame || HUD.I.TimeUsed() < 0.5f || !Pref.I.Tuto.Value || Automata.I.popup != null) {
            Hide();
            return;
        }

        if (!shouldStart) return;
        Init();

        if (Found()) {
            Pref.I.Tuto.Value = false;
            Achievements.I.nb_done_tuto.Value++;
            Hide();
            return;
        }

        pointer.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

        UISprite s = SuckLess.Get<UISprite>(pointer);

        // a swings between 0 and 1 about every 4.19 s (2π / 1.5), so the pointer's alpha runs
        // between 0.5 and 1.
        float a = 0.5f * (1 + Mathf.Sin(Time.time * 1.5f));
        float alpha = s.alpha = 1 - 0.5f * a;

        // The tween endpoints are rewritten only when the marker has moved, so an unchanged marker
        // does not restart them every frame.
        if (pointer.GetComponent<TweenPosition>().from != found.transform.localPosition)
        {
            HandTargetMove.localPosition = initTweenTo + found.transform.localPosition;
            pointer.GetComponent<TweenPosition>().from = found.transform.localPosition;
            pointer.GetComponent<TweenPosition>().to = HandTargetMove.localPosition;
        }

        float c = 0.4f;
        // a is remapped to 0.2..0.6, so the marker scale 2 - a pulses between 1.4 and 1.8,
        // opposite to the alpha.
        a = c * a + 0.2f;
        found.transform.localScale = new Vector3(1, 1, 1);
        found.transform.position = target;
        SuckLess.Get<UISprite>(found).alpha = alpha;
        found.transform.localScale = new Vector3(2 - a, 2 - a, 1);
    }
}
