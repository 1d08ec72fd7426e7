using System;

/// <summary>
/// A reference to one clip by its clip name (loaded as "Sfx/name"), with the volume factor it
/// plays at.
/// </summary>
[Serializable]
public class RefAudioClip
{
	public string name;
	public float globalMulVolume = 1;

	public RefAudioClip() {
	}

	public RefAudioClip(string name, float globalMulVolume = 1) {
		this.name = name;
		this.globalMulVolume = globalMulVolume;
	}
}
