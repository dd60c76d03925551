using UnityEngine;

/// <summary>
/// Saves the one-time steps of the menu and the level screens: pointers seen, prompts answered.
/// </summary>
public static class GameData {

	public static void setSettingsStatus(){
		PlayerPrefs.SetInt ("settingStatus", 1);
	}
	public static void setMoreGamesStatus(){
		PlayerPrefs.SetInt ("moreGamesStatus", 1);
	}
	public static void setFbStatus(){
		PlayerPrefs.SetInt ("fbStatus", 1);
	}
	public static void setTwitterStatus(){
		PlayerPrefs.SetInt ("twitterStatus", 1);
	}
	public static void setRateUsTutorialStatus(){
		PlayerPrefs.SetInt ("rateTutorial", 1);
	}
}
