/*
 * Captures screenshots. A single one is taken when doit is set, and Start runs an automatic batch
 * that, for each device size, forces levels 0 to 4 in turn and saves a PNG for each.
 */
using System.Collections;
using UnityEngine;

public class Screenshot : MonoBehaviour
{
	public bool doit = false;
	public bool doit_big = false;
	public Screenshot()
	{}
	
	void Start()
	{
		StartCoroutine(CaptureAll());
	}

	void Update()
	{
		if(!doit) return;
		doit = false;
		string filename = "ingame_screenshot.png";
		Application.CaptureScreenshot(filename, 1);
	}

	IEnumerator CaptureAll()
	{
		yield return new WaitForSeconds(2);
		// names, heights and widths are parallel arrays, so entry i of each describes one device.
		string[] names = new string[]{
			"android", "android", "android",
			"iphone4", 
			"iphone5",
			"ipad",
		};
		int[] heights = new int[]{
			480,
			800,
			1600,
			640,
			640,
			1536,
		};
		int[] widths = new int[]{
			800,
			1280,
			2560,
			960,
			1136,
			2048,
		};
		int N = names.Length;
		for(int i = 0; i < N; i++)
		{
			yield return StartCoroutine(SetResolution(widths[i], heights[i]));
			yield return new WaitForSeconds(3);


			for(int level = 0; level < 5; level ++)
			{
				// The level is forced before NewGame, and the wait lets the scene settle before
				// the frame is grabbed.
				Loader.I.hack_force_level = level;
				InGame.I.NewGame();
				yield return new WaitForSeconds(2);
				string lg = "en";
				string path = Application.dataPath + "/../__Screenshots/" + lg + "/";
				if(!System.IO.Directory.Exists(path))
				{
					System.IO.Directory.CreateDirectory(path);
				}
				yield return new WaitForEndOfFrame();
				int width = widths[i];
				int height = heights[i];
				// The file for the iPad at level 0 is "2048x1536.ipad_0" plus the ".png" that
				// DoScreenshot adds.
				DoScreenshot(path + width + "x" +  height + "." + names[i]  + "_" + level, width, height);
			}
		}
	}

	IEnumerator SetResolution (int width, int height )
	{
		int max_width = 800;
		int w = max_width;
		// The window is 800 wide and keeps the target aspect. For 2048x1536, h is
		// ceil(800*1536/2048), which is 600.
		int h = (int) Mathf.Ceil((float)(w*height)/width);

		if(Screen.width != w || Screen.height != h)
		{
			Screen.SetResolution(w,h, false);
			// Ten frames pass so the new resolution takes effect before capturing.
			for(int i = 0; i < 10; i++)
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}

	void DoScreenshot(string name, int width, int height)
	{
		int max_width = 800;
		string filename = name + ".png";
		Debug.Log("Screenshot at " + filename);
		// The supersize factor scales the 800 wide window up. For width 2048, ceil(2.56) is 3, so
		// the image is 2400x1800.
		Application.CaptureScreenshot(filename, (int) Mathf.Ceil((float)width / max_width ));
	}
}
