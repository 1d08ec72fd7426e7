/*
 * Renames its GameObject after the clip held by its AudioSource, at Start.
 */
using UnityEngine;

public class SoundAutoName : MonoBehaviour {

	void Start () {
        AudioSource a = SuckLess.Get<AudioSource>(gameObject);
        gameObject.name = a.clip.name;
	}
}
