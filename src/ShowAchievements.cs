/*
 * Queues achievement titles and shows them one at a time as a banner. The panel fades in while the
 * banner slides into place, holds, then fades out. Show pushes onto a stack, and Update starts
 * DoShow whenever no banner is running, so the most recently queued title is shown first. Awake
 * keeps a single instance and destroys any later duplicates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowAchievements : MonoBehaviour {

    public GameObject prefab_achievement;

    private const float anim_time = 0.5f;
    private const float wait_before = 1.0f;
    private const float waiting_time = 2.0f;

    Stack<string> stack;
    bool showing_achievement;
    UIPanel panel;
    bool started;

    static ShowAchievements instance = null;
    public static ShowAchievements I { get { return instance; } }

    void Start()
    {
        // Update also calls Start, so the guard keeps repeated calls from recreating the stack or
        // losing queued titles.
        if (started)
            return;

        started = true;

        stack               = new Stack<string>();
        showing_achievement = false;
        panel               = SuckLess.Get<UIPanel>(SuckLess.Get(gameObject, "Camera"), "Panel");
    }

    /// <summary>
    /// Timeline: a 1 s wait, a 0.5 s fade-in, a 2 s hold and a 0.5 s fade-out. The flag stays set
    /// for the whole run, which blocks the next banner.
    /// </summary>
    IEnumerator DoShow(string txt) {

        showing_achievement = true;

        yield return new WaitForSeconds(wait_before);

        GameObject o = (GameObject) GameObject.Instantiate(prefab_achievement);

        o.transform.parent = panel.transform;
        o.transform.localScale = new Vector3(0.4f, 0.4f, 1.0f);
        float shift = 5;

        // While the promo popup is showing, every banner position is moved 85 units lower so the
        // banner stays clear of it.
        if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
            o.transform.localPosition = new Vector3(shift, -shift - 3 * shift - 85, shift);
        else
            o.transform.localPosition = new Vector3(shift, -shift - 3 * shift, shift);

        SuckLess.Get<UILabel>(o, "lbl_achiev_unlock").text = TextManager.translate["has_unlock"];
        SuckLess.Get<UILabel>(o, "lbl_achiev_title").text = SuckLess.IsEmpty(txt) ? "no text?" : txt;

        float t = Time.time;
        while ((Time.time - t) / anim_time < 1)
        {
            float d = (Time.time - t) / anim_time;
            // Ease-out curve. At d = 0.5, e = 0.75: the alpha is 0.75 and the remaining drop is 15
            // × 0.25 = 3.75, giving y = -8.75 on its way to -5.
            float e = 1 - (1 - d) * (1 - d);

            panel.alpha = e;
            if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
                o.transform.localPosition = new Vector3(shift, -shift - 3 * shift * (1 - e) - 85, shift);
            else
                o.transform.localPosition = new Vector3(shift, -shift - 3 * shift * (1 - e), shift);

            yield return null;
        }

        // The loop ends before d reaches 1, so the final alpha and position are set explicitly.
        panel.alpha = 1;
        if (Automata.I.popupPromo != null && Automata.I.popupPromo.isShow)
            o.transform.localPosition = new Vector3(shift, -shift - 85, shift);
        else
            o.transform.localPosition = new Vector3(shift, -shift, shift);
        yield return new WaitForSeconds(waiting_time);

        t = Time.time;
        while ((Time.time - t) / anim_time < 1)
        {
            panel.alpha = 1 - (Time.time - t) / anim_time;
            yield return null;
        }
        panel.alpha = 0;

        GameObject.Destroy(o);
        // Clearing the flag lets the next Update pop the following title.
        showing_achievement = false;
    }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this);
            Destroy(gameObject);
            return;
        }

        instance = this;

        // DontDestroyOnLoad is only applied when the object is a root, so nested instances stay
        // tied to their scene.
        if (!transform.parent)
            DontDestroyOnLoad(this);
    }

    void Update() {
        Start();

        if (showing_achievement) return;
        if (stack.Count == 0) return;

        StartCoroutine(DoShow(stack.Pop()));
    }

    public void Show(string txt) {
        stack.Push(txt);
    }

}
