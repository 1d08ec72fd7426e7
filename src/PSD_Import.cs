/*
 * Builds PSD_Layer children from a text description of layers. Load takes the canvas size from the
 * first line and the layer count from the second, then reads one comma-separated line per layer
 * starting at the fifth line, creating or reusing a child named after each layer, and finally
 * calls Init on every layer. Setting load triggers one Load from Update, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PSD_Import : MonoBehaviour {

	public bool ratio = true;
	public UIAtlas atlas;
	public UIAtlas atlasUI;
	public UIAtlas bigAtlas;
	public string texturePath;
	public Texture[] textures;
	public TextAsset data;

	public Vector2 size;
	public Vector2 screen;
	public Vector2 real_screen;

	public PSD_Layer[] layers;

	public bool load;
	public bool Static;

	public Texture FindTexture (string name)
	{
		foreach( Texture t in textures ) {
			if( t.name == name ) {
				return t;
			}
		}
		name = "Assets/" + texturePath + "/" + name + ".png";
		return null;
	}

	void Start ()
	{

	}

	void Update ()
	{
		if( load ) {
			Load ();
		}

		load = false;
	}

	public void Clear ()
	{
		foreach( Transform t in transform ) {
			Destroy( t.gameObject );
		}

		layers = null;
	}

	public void Load ()
	{
		if( data == null ) return;
		Quaternion rot = transform.localRotation;
		// Rotation is cleared while the layers are placed and restored at the end.
		transform.localRotation = Quaternion.Euler (0, 0, 0);

		string[] lines = data.text.Split ('\n');
		string[] infos = lines [0].Split (',');


		size = new Vector2 (Parse (infos [0]), Parse (infos [1]));

		int layer_count = Parse (lines [1]);
		int offset = 4;
		// The array is reused when the count matches, because every slot is overwritten below.
		if (layers == null || layers.Length != layer_count) {
			layers = new PSD_Layer[layer_count];
		}

		// Fields in order are name, depth, x, y, w and h; the image name comes from the last
		// field, whatever the field count.
		for (int i = 0; i < layer_count; i++) {
			string[] layer_info = lines [offset + i].Split (',');
			// Spaces and tabs are removed for the child name, which layer.name keeps too.
			string layer_name = layer_info [0].Replace (" ", string.Empty).Replace ("\t", string.Empty);
			GameObject layer_root = Find (layer_name);

			PSD_Layer layer = layer_root.AddOnce<PSD_Layer> ();
			layer.depth = Parse (layer_info [1]);
			layer.x = Parse (layer_info [2]);
			layer.y = Parse (layer_info [3]);
			layer.w = Parse (layer_info [4]);
			layer.h = Parse (layer_info [5]);
			layer.image = layer_info [layer_info.Length - 1].Replace (" ", string.Empty).Replace ("\t", string.Empty);
			layer.name = layer_name;
			layer.root = this;
			layer.Static = Static;
			layer.init = false;

			layers [i] = layer;
		}

		foreach (PSD_Layer layer in layers) {
			layer.Init ("PSD_Import");
		}

		transform.localRotation = rot;
	}

	/// <summary>
	/// Spaces are stripped first, and any text int.Parse rejects yields 0, e.g. " 12" gives 12 and
	/// "abc" gives 0.
	/// </summary>
	public static int Parse (string s)
	{
		s = s.Replace (" ", string.Empty);
		try {
			return int.Parse (s);
		} catch (System.Exception) {
			return 0;
		}
	}

	/// <summary>
	/// Returns the child found under that name, or else a new child placed on this object's layer.
	/// </summary>
	public GameObject Find (string name)
	{
		GameObject go = null;
		Transform t = gameObject.transform.Find (name );
		if (t == null) {
			go = new GameObject ();
			go.name = name;
			go.layer = gameObject.layer;
			go.transform.parent = gameObject.transform;
		} else {
			go = t.gameObject;

		}

		return go;
	}

}
