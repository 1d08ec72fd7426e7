/*
 * Once, in Awake, it multiplies the size and world position of every listed sprite, texture and
 * label by coef.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResizeGameMode : MonoBehaviour {

	public List<UISprite> allSprites ;
	public List<UITexture> allTextures ;
	public List<UILabel> allLabels ;

	public float coef;

	// Use this for initialization
	void Awake () {
		int i;
		for (i=0;i<allSprites.Count;++i){
			// Sizes are truncated to int, so a width of 101 at coef 0.5 becomes 50, and positions
			// scale about the world origin rather than the parent.
			allSprites[i].width = (int)(allSprites[i].width*coef);
			allSprites[i].height = (int)(allSprites[i].height*coef);
			allSprites[i].transform.position *= coef;
		}
		for (i=0;i<allTextures.Count;++i){
			allTextures[i].width = (int)(allTextures[i].width*coef);
			allTextures[i].height = (int)(allTextures[i].height*coef);
			allTextures[i].transform.position *= coef;
		}
		
		for (i=0;i<allLabels.Count;++i){
			allLabels[i].width = (int)(allLabels[i].width*coef);
			allLabels[i].height = (int)(allLabels[i].height*coef);
			allLabels[i].transform.position *= coef;

		}
	}
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}
}
