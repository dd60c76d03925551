using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the interstitial and rewarded ads through Unity Ads, and opens the maker's other games.
/// </summary>
public class AdManager : MonoBehaviour {

	// Set only by a rewarded ad watched to the end; the refill and the revive wait for it.
	public static bool reviveVideoWatched;

	public void ShowUnityAds(){
		Advertisement.Show ("video");
	}
	public void ShowInterstial(){
		ShowUnityAds ();
	}
	public void ShowChartboost(){
		ShowUnityAds ();
	}
	public void ShowUnityRewardedAd(){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show ("rewardedVideo", options);
	}
	void HandleShowResult(ShowResult result){
		if (result == ShowResult.Finished)
			reviveVideoWatched = true;
	}
	public void getMoreGames(){
		Application.OpenURL ("market://search?q=pub:SampleGames");
	}
}
