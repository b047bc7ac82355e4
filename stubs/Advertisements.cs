// STAND-IN for the mobile-ads plug-in's Advertisements; ads are not rebuilt here. The host sets
// whether a rewarded video is ready and whether the player watches it to its end (both true at
// first); offline no video is ready. Showing one reports at once whether it was watched.
using UnityEngine;
using UnityEngine.Events;

public class Advertisements
{
	public static Advertisements Instance { get; } = new Advertisements ();

	public bool videoReady = true;
	public bool videoWatched = true;

	public bool IsRewardVideoAvailable ()
	{
		return videoReady && Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowRewardedVideo (UnityAction<bool> onComplete)
	{
		onComplete (videoWatched);
	}
}
