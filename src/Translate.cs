using UnityEngine;

/// <summary>
/// Shows translate[id] on the label of its object whenever the id is set.
/// </summary>
public class Translate : MonoBehaviour
{
	public string id;
	UILabel lbl;

	void Update() {
		if (string.IsNullOrEmpty(id)) return;
		if (lbl == null) lbl = GetComponent<UILabel>();
		if (lbl == null) return;
		string text = TextManager.translate[id];
		if (lbl.text != text) lbl.text = text;
	}
}
