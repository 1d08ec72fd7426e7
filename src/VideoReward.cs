using System;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded video: the callback gets the result when the plugin reports the video ended.
/// </summary>
public class VideoReward
{
	static VideoReward instance;

	public static VideoReward Instance {
		get {
			if (instance == null) instance = new VideoReward();
			return instance;
		}
	}

	public const int video_index = 0;

	public void Show(Action<ShowResult> callback) {
		MyEventHandler.onvideoend += callback;
		AndroidPlugin.Adskit.showVideoAd(video_index);
	}
}
