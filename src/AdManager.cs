/*
 * Wraps the Heyzap SDK to fetch and show interstitial ads and rewarded (incentivized) videos, only
 * when running on Android or iPhone. Init starts the SDK, installs the two display listeners and
 * prefetches both ad kinds. The show methods display an ad only if the SDK reports one ready, then
 * fetch again. The rewarded listener raises a single registered completion callback when a video
 * is fully watched. The interstitial listener shows the first interstitial that becomes available
 * while Controller.canPlayStartingAd is set. Off-device, nothing is fetched or shown and the
 * rewarded checks report success.
 */
using System;
using UnityEngine;

public static class AdManager { 

    public delegate void AdManagerDelegate();
	/// <summary>
	/// Holds at most one handler, because RegisterRewardVideoCompletion assigns it rather than
	/// adding to it.
	/// </summary>
	public static event AdManagerDelegate RewardedVideoSeenComplete;

    /// <summary>
    /// Dispatches on the state string the SDK passes in; only "available" triggers any action, and
    /// the other branches just log or do nothing.
    /// </summary>
    private static Heyzap.HZInterstitialAd.AdDisplayListener interstialListener = new Heyzap.HZInterstitialAd.AdDisplayListener(delegate(string adState, string adTag)
    {
        if (adState.Equals("show")) { }
        if (adState.Equals("hide")) { }
        if (adState.Equals("click")) { /* user taps ad */ }
        if (adState.Equals("failed")) { Debug.Log("ad failed state= " + adState); /* ad failed to show (e.g., no ad fill) */ }
        if (adState.Equals("available"))
        {   
            Debug.Log("ad fetched= " + adState);
            // Controller.Init sets this flag true only on Android. Clearing it right after the
            // show means later fetches that report "available" do not pop up an ad on their own.
            if(Controller.canPlayStartingAd){
                ShowInterstial();
                Controller.canPlayStartingAd = false;
            }
        }
        if (adState.Equals("fetched_failed")) {Debug.Log("ad fetch failed state= " + adState);}
        if (adState.Equals("audio_starting")) { }
        if (adState.Equals("audio_finished")) { }
    });

    /// <summary>
    /// Only "incentivized_result_complete" leads to a reward; an incomplete result falls through
    /// silently, so no callback runs for a skipped video.
    /// </summary>
    private static Heyzap.HZIncentivizedAd.AdDisplayListener incentivizedListener = new Heyzap.HZIncentivizedAd.AdDisplayListener(delegate(string adState, string adTag)
                                                                                                                       {
        if (adState.Equals("show")) { }
        if (adState.Equals("hide")) { }
        if (adState.Equals("click")) { /* user taps ad */ }
        if (adState.Equals("failed")) { Debug.Log("heyzap failed to load"); /* ad failed to show (e.g., no ad fill) */ }
        if (adState.Equals("available")) { /* ad is finished loading and ready to be shown */ }
        if (adState.Equals("fetched_failed")) { Debug.Log("heyzap fetching failed");}
        if (adState.Equals("incentivized_result_complete"))
        {
            // The null check matters because invoking an event with no handler throws.
            if (RewardedVideoSeenComplete != null) RewardedVideoSeenComplete();
        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
        }
    });

    private static string heyzapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";

    public static void Init()
    {
        // On any other platform, such as the editor, Init does nothing and no listeners are
        // installed.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Heyzap.HeyzapAds.start(heyzapPublisherId, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
            // The listeners are registered before the first fetches below, so those fetch results
            // have a listener to reach.
            Heyzap.HZIncentivizedAd.setDisplayListener(incentivizedListener);
            Heyzap.HZInterstitialAd.setDisplayListener(interstialListener);
            CacheInterstial();
            CacheRewardedVideo();
        }
    }

    public static void RegisterRewardVideoCompletion(AdManagerDelegate del) 
    {
		// Clears the previous handler first, so only the most recently registered callback ever
		// runs.
		UnRegisterRewardVideoCompletion();
        RewardedVideoSeenComplete = del;
    }

    public static void UnRegisterRewardVideoCompletion()
    {
        if (RewardedVideoSeenComplete != null) RewardedVideoSeenComplete = null;
    }

    /// <summary>
    /// Has a side effect: when no video is ready on device, it starts a fetch so a later check may
    /// succeed. Off-device it always reports true so menu flows can proceed.
    /// </summary>
    public static bool IsRewardedVideoAvailable()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            bool isAvailable = Heyzap.HZIncentivizedAd.isAvailable();
            if (!isAvailable) CacheRewardedVideo();
            return isAvailable;
        } else return true;
    }

    /// <summary>
    /// Returns true off-device without showing anything or raising the completion event. On device,
    /// false means no video was ready; IsRewardedVideoAvailable has already started a fetch in that
    /// case.
    /// </summary>
    public static bool ShowRewardedVideo()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
        {
            if (IsRewardedVideoAvailable())
            {
                Heyzap.HZIncentivizedAd.show();
                // CacheRewardedVideo fetches only if the SDK no longer reports a video as
                // available after this show.
                CacheRewardedVideo();
                return true;
            } else return false;
        } else return true;  
    }

    public static void CacheRewardedVideo()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (!Heyzap.HZIncentivizedAd.isAvailable()) Heyzap.HZIncentivizedAd.fetch();
        }
    }

    public static void CacheInterstial()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // When the pro flag is set (on iPhone, per Controller.Init), interstitials are neither
            // fetched nor shown.
            if (!Controller.isProVersion)
            {
                Debug.Log("caching");
                Heyzap.HZInterstitialAd.fetch();    
            }
        }
    }

    public static void ShowInterstial()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (!Controller.isProVersion)
            {
                Debug.Log("Ad Show Interstial");
                // When no interstitial is ready, nothing is shown, but the fetch below still runs
                // so one may be ready next time.
                if (Heyzap.HZInterstitialAd.isAvailable()) Heyzap.HZInterstitialAd.show();
                CacheInterstial();
            }
        }
    }
}
