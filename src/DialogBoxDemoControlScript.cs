using UnityEngine;

/// <summary>
/// The rating dialog, on CloudManager's object. Its buttons "BTN Rate", "BTN Later" and "BTN Never"
/// sit under dialbox. Rate opens the game's store page and never asks again, Later closes it, Never
/// stops the prompt for good; closing brings the banner back when one was shown before.
/// </summary>
public class DialogBoxDemoControlScript : MonoBehaviour
{
	public GameObject dialbox;
	public bool havePub;

	bool wired;

	void Awake() {
		// Inactive until shown.
		if (dialbox != null && dialbox.activeSelf) {
			dialbox.SetActive(false);
		}
	}

	public void show() {
		if (!dialbox.activeSelf) {
			dialbox.SetActive(true);
		}
		if (wired) return;
		wired = true;
		Wire("BTN Rate", Rate);
		Wire("BTN Later", Close);
		Wire("BTN Never", Never);
	}

	void Wire(string name, RunClick.ClickEvent f) {
		GameObject button = SuckLess.RecChild(dialbox, name);
		if (button == null) {
			Debug.LogWarning("rating dialog: no " + name);
			return;
		}
		button.OnClick().Run += f;
	}

	public void Rate() {
		Application.OpenURL("market://details?id=" + D.package_name);
		CloudManager.Instance.neverAsk.val = true;
		Close();
	}

	public void Never() {
		CloudManager.Instance.neverAsk.val = true;
		Close();
	}

	public void Close() {
		dialbox.SetActive(false);
		// Automata hid banner 1 before showing the dialog.
		if (havePub) {
			PluginScript.Instance.showPub(1, 0, 0);
		}
	}
}
