/*
 * Drives the main menu on fresh or given prefs: first-run defaults and the guide pointers, level
 * locks, sound, the control choice, truck browsing and buying, level selection with fuel, and the
 * fuel refill reached through rewarded ads. Results are read as PlayerPrefs ints, active objects,
 * the active scene and lines in the captured log, and Advertisement.outcome, reset to Finished by
 * Play.Start, decides whether a rewarded ad counts.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstOpeningShowsThePlayPointerSavesDefaultsAndShowsAnAdLater ()
	{
		Start ();
		Assert.True (Active ("playBtnPointer"));
		Assert.False (Get<Button> ("BtnSettings").enabled || Get<Button> ("BtnMoreGames").enabled);
		// An empty pref file is saved as Sound 1, LevelLock 0 and Coins 0, and every level lock
		// from 1 to 9 shows.
		Assert.Equal (new[] { 1, 0, 0 }, new[] { Pref ("Sound"), Pref ("LevelLock"), Pref ("Coins") });
		Assert.True (Active ("LevelLock1") && Active ("LevelLock9"));
		// The opening ad is logged between 1.9 s and 2.1 s.
		Run ("wait 1.9");
		Assert.DoesNotContain ("ad: video", Log.ToString ());
		Run ("wait 0.2");
		Assert.Contains ("ad: video", Log.ToString ());
	}

	[Fact]
	public void PointersFollowInOrderPlaySettingsMoreGames ()
	{
		Start ();
		Run ("click BtnPlay", "wait 0.1");
		Assert.Equal ("GamePlay", Scene);
		Run ("click BtnMenu", "wait 0.1");
		// Each return to the menu shows the next pointer only once the previous one's button was
		// used, in the order play, settings, more games, and both extra buttons are enabled after
		// the first level.
		Assert.True (Active ("settingPointer") && !Active ("playBtnPointer") && !Active ("moreGamesPointer"));
		Assert.True (Get<Button> ("BtnSettings").enabled && Get<Button> ("BtnMoreGames").enabled);
		Run ("click BtnSettings");
		Assert.False (Active ("settingPointer"));
		Run ("click BtnPlay", "wait 0.1", "click BtnMenu", "wait 0.1");
		Assert.True (Active ("moreGamesPointer"));
		Run ("click moreGames");
		Assert.False (Active ("moreGamesPointer"));
		Assert.Contains ("url: market://search?q=pub:SampleGames", Log.ToString ());
	}

	[Fact]
	public void LevelButtonsFollowLevelLock ()
	{
		Start ("LevelLock=2");
		// Lock k is hidden once k is at most LevelLock, so LevelLock=2 opens 1 and 2 and keeps 3
		// locked.
		Assert.False (Active ("LevelLock1") || Active ("LevelLock2"));
		Assert.True (Active ("LevelLock3"));
	}

	[Fact]
	public void SoundButtonsMuteAndUnmuteTheMenuAndSoundManager ()
	{
		Start ();
		// The button named SoundOn turns sound off: it saves 0 and mutes both sources, and
		// SoundOff saves 1 again.
		Run ("click SoundOn");
		Assert.Equal (0, Pref ("Sound"));
		Assert.True (Active ("BtnSoundOff") && !Active ("BtnSoundOn"));
		Assert.True (Get<AudioSource> ("MainMenu").mute && Get<AudioSource> ("SoundManager").mute);
		Run ("click SoundOff");
		Assert.Equal (1, Pref ("Sound"));
		Assert.False (Get<AudioSource> ("MainMenu").mute || Get<AudioSource> ("SoundManager").mute);
	}

	[Fact]
	public void ControlChoiceIsSavedShownAndAppliedInALevel ()
	{
		Start ();
		Run ("click BtnSettings");
		Assert.True (Active ("SettingsDialog"));
		Assert.Equal (1, Pref ("settingStatus"));
		Run ("click BtnBack", "click BtnSettings", "click SteeringCtrl");
		// SteeringCtrl saves Control 2, and the level then steers with the steering wheel in
		// RCC_Settings, not the accelerometer.
		Assert.Equal (2, Pref ("Control"));
		Assert.True (Active ("MenuDialog") && !Active ("SettingsDialog"));
		Assert.True (Active ("CtrlSteering") && !Active ("CtrlButtons"));
		Run ("click BtnLevel 0", "wait 0.1");
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering);
	}

	[Fact]
	public void TrucksWrapShowLockOrBuyAndBuyingPaysAndUnlocks ()
	{
		Start ("Coins=600");
		// PrevTruck from the first truck wraps to Truck3, whose price of 800 is above the 600
		// coins, so only BtnLock shows.
		Run ("click PrevTruck");
		Assert.True (Active ("Truck3") && Active ("BtnLock"));
		Assert.Equal ("800", Get<Text> ("txtPrice").text);
		Run ("key RightArrow");
		Assert.True (Active ("Truck1") && Active ("BtnSelect"));
		// A held key moves just one truck, from Truck1 to Truck2, which is buyable and saved as
		// CurrentTruck 2.
		Input.Hold (KeyCode.RightArrow);
		Run ("wait 0.1");
		Input.Release ();
		Assert.True (Active ("BtnBuy") && !Active ("BtnLock"));
		Assert.Equal (2, Pref ("CurrentTruck"));
		Run ("click btnBuy");
		// 600 coins minus the price leave 100, so Truck2 costs 500; buying sets Truck2Lock to 1
		// and swaps Buy for Select.
		Assert.Equal (100, Pref ("Coins"));
		Assert.Equal (1, Pref ("Truck2Lock"));
		Assert.True (Active ("BtnSelect") && !Active ("BtnBuy"));
	}

	[Fact]
	public void CarSelectOpensTheLevelListWithAnAdAndBackReturns ()
	{
		Start ();
		Run ("click CarSelect");
		Assert.True (Active ("LevelDialog") && !Active ("CarSelection"));
		Assert.Contains ("ad: video", Log.ToString ());
		Run ("click BtnLBack");
		Assert.True (Active ("MenuDialog") && !Active ("LevelDialog"));
	}

	[Fact]
	public void StartingALevelSpendsFuelAndGoesThroughLoadingToGamePlay ()
	{
		Start ();
		Run ("click BtnLevel 2");
		// Starting a level spends one of the 10 fuel units and goes through LoadingScene for 0.1 s
		// before GamePlay.
		Assert.Equal ("LoadingScene", Scene);
		Assert.Equal (9, FuelScript.Fuel);
		Assert.Equal (2, Pref ("Level"));
		Run ("wait 0.1");
		Assert.Equal ("GamePlay", Scene);
	}

	[Fact]
	public void WithNoFuelALevelOpensTheRefillDialogAndAWatchedAdFillsTheTankOncePerVisit ()
	{
		Start ("Fuel=0");
		Run ("click BtnLevel 2");
		Assert.Equal ("MainMenu", Scene);
		Assert.True (Active ("RefillDialog"));
		// A finished rewarded ad fills the fuel to 10; a second refill in the same menu visit,
		// after fuel is set to 0, gives nothing.
		Run ("click RefillEngery");
		Assert.Equal (10, FuelScript.Fuel);
		Assert.False (Active ("RefillDialog"));
		PlayerPrefs.SetInt ("Fuel", 0);
		Run ("click BtnLevel 2", "click RefillEngery");
		Assert.Equal (0, FuelScript.Fuel);
		Run ("click RefillBack");
		Assert.False (Active ("RefillDialog"));
	}

	[Fact]
	public void ASkippedRewardedAdRefillsAndRevivesNothing ()
	{
		Start ("Fuel=1");
		// A skipped ad leaves the fuel at 1, and after the bike falls the revive leaves the game
		// over dialog showing.
		Advertisement.outcome = ShowResult.Skipped;
		Run ("click RefillEngery");
		Assert.Equal (1, FuelScript.Fuel);
		Run ("click BtnLevel 0", "wait 0.1", "click onDone", "move Bike 20 0 40", "click BtnRevive", "wait 0.1");
		Assert.True (Active ("GODialog"));
	}
}
