/*
 * Every frame, fits this panel to one half of the PSD_UI area below the HUD. The panel's position,
 * clip region, collider and its Contents PSD_Import screen size all take the same width and
 * height.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

	public bool side;

	public Vector3 localPosition;

	public int ecartTop = 0;
	public static float space = 1;

	void Update()
	{

		float top = HUD.I.height + ecartTop;
		float height = PSD_UI.height - top;
		float width = (PSD_UI.width / 2) - space;
		float w2 = width / 2;
		float h2 = height / 2;
		// For example, with PSD_UI.width 1000 and space 1, width is 499. side true puts the panel
		// at x 0, and false puts it at x 501.
		float x = side ? 0 : (PSD_UI.width - width);

		transform.localPosition = localPosition = new Vector3(x, -top , 0);
		UIPanel panel = SuckLess.Get<UIPanel>(this.gameObject);
		panel.baseClipRegion = new Vector4(w2, -h2, width, height);
		BoxCollider collider = SuckLess.Get<BoxCollider>(this.gameObject);
		collider.center = new Vector3(w2, -h2, 0);
		collider.size = new Vector3(width, height, 1);
		
		// The child named Contents gets the panel size as its screen.
		PSD_Import import = SuckLess.Get<PSD_Import>(this.gameObject, "Contents");

		import.real_screen = import.screen = new Vector2(width, height);
	}
	
}
