/*
 * One achievement row. Its percentage is stored persistently under "achiev_" + index, reported
 * through D.Achieve, and drawn with three labels and an icon. The setter only raises the stored
 * value, capped at 100, and queues a ShowAchievements banner on reaching 100. OnSignIn re-reports
 * the stored value, and Update redraws the row only when the whole-percent value changes.
 */
using UnityEngine;

public class VisualAchievement : MonoBehaviour {

    public int index;
    public string translation;

    public string name, description;

    /// <summary>
    /// Loaded lazily by AcquirePercent, so the percentage property and OnSignIn work even before
    /// Start has run.
    /// </summary>
    Persistant_int percent;

    public PluginProps.Achievement achievID;

    UILabel lbl_name;
    UILabel lbl_description;
    UILabel lbl_percentage;
    UISprite icon;

    int current_percentage = -1;

    public float percentage { get {
        AcquirePercent();
        return percent.Value / 100.0f; } set
        {
            AcquirePercent();

            // Flooring turns 0.456 into 45. Values equal to the stored one also return early, so
            // repeating 0.45 neither re-reports nor shows the banner again.
            int v = Mathf.FloorToInt(100 * value);
            if (v > 100) v = 100;
            if (v <= percent.Value)    // do not downgrade
                return;

            percent.Value = v;

            // Without an achievID the progress is still stored, but no banner appears and nothing
            // is reported.
            if (achievID == null)
                return;

            // "more_games" uses the special res_more_games key. Every other achievement uses its
            // translation key plus "_title".
            if (translation == "more_games")
            {
                if (v >= 100)
                {
                    ShowAchievements.I.Show(TextManager.translate["res_more_games"]);
                }
            }
            else
            {
                if (v >= 100)
                    ShowAchievements.I.Show(TextManager.translate[translation + "_title"]);
            }

            
            // Every increase is reported, partial ones included, not just completion.
            D.Achieve(achievID, v);
        } }

    public void OnSignIn()
    {
        if (achievID == null)
            return;

        AcquirePercent();

        Debug.Log("Achievement.OnSignIn: " + achievID.idIOS + " => " + percent.Value + " ... " + achievID.idAndroid);

        D.Achieve(achievID, percent.Value);
    }

    void AcquirePercent() {
        if (percent == null)
            percent = Memory.Get("achiev_" + index, 0);
    }

	void Start () {
        AcquirePercent();

        lbl_name = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_title");
        lbl_description = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_label");
        lbl_percentage = SuckLess.Get<UILabel>(gameObject, "lbl_achievement_percent");
        icon      = SuckLess.Get<UISprite>(gameObject, "tmp_logo_achievement");
    }

    void Update() {

        // The value is read back through the getter, so the stored 0..100 int is turned into a
        // float and floored again before clamping.
        int p = Mathf.FloorToInt(100 * percentage);

        if (p < 0) p = 0;
        if (p > 100) p = 100;

        if (current_percentage == p)
            return;

        current_percentage = p;

        // With an empty translation, the name and description set in the inspector are shown
        // unchanged.
        if (!SuckLess.IsEmpty(translation))
        {
            if (translation == "more_games")
                name = TextManager.translate["res_more_games"];
            else
                name = TextManager.translate[translation + "_title"];
            description = TextManager.translate[translation + "_descr"];

            // Greedy wrap: words are added until the line passes 40 characters, and a break
            // follows the word that crossed the limit. Lines can therefore exceed 40, and the last
            // word never gets a trailing newline.
            if (description.Length > 40) {
                string des = string.Empty;
                string tmpl = string.Empty;
                string[] splitted_des = description.Split(' ');
                for (int i = 0; i < splitted_des.Length; ++i)
                {
                    if (i == 0)
                        tmpl += splitted_des[i];
                    else
                    {
                        // The length check avoids a leading space when a new line starts right
                        // after a break.
                        tmpl += (tmpl.Length > 0 ? " " : "") + splitted_des[i];
                        if (tmpl.Length > 40 && i != splitted_des.Length - 1) {
                            des += tmpl + "\n";
                            tmpl = string.Empty;
                        }
                    }
                }
                des += tmpl;
                description = des;
            }

            description = description.Substring(0, description.Length);
        }

        lbl_name.text = name;
        lbl_description.text = description;
        lbl_percentage.text = p + "%";
        gameObject.name = "Achievement " + index + ": " + name;

        // The lit icon appears only at exactly 100%. Anything below shows the off variant.
        icon.spriteName          = p == 100 ? "tmp_logo_achievement" : "tmp_logo_achievement_off";
    }
}
