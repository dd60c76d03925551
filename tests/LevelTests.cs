/*
 * Covers the level flow from the menu: start and mission box, time limit, pause, the finish
 * points, failing through a fallen bike, revive, retry, next and menu, and the rating and social
 * rewards, each played as clicks, moves and waits on fresh prefs. Coins, fuel, the unlocked level
 * and flags such as fbStatus are read back as PlayerPrefs ints, while analytics, ads, sounds and
 * opened URLs are read from the captured console log. A level started with BtnLevel n is index n
 * but reports to analytics as Level n+1, as the Level3 and Level1 strings show.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelStartPlacesPlayerAndBikeSetsTheTimeLimitAndWaitsForDone ()
	{
		Start ();
		Run ("click BtnLevel 2", "wait 0.1");
		Assert.Equal (Obj ("InstPoint").transform.position, Obj ("Truck").transform.position);
		Assert.Equal (Obj ("BikePos").transform.position, Obj ("Bike").transform.position);
		Assert.Equal (80, Get<Levels> ("Levels").Timer);
		Assert.Contains ("analytics: Level3 : Started", Log.ToString ());
		// The GamePlay panel stays hidden until onDone closes the mission box.
		Assert.False (Active ("GamePlay"));
		Run ("click onDone");
		Assert.True (Active ("GamePlay") && Active ("DistanceImage") && !Active ("MissionDetailBox"));
	}

	[Fact]
	public void TheTimeLimitRunsWhilePlayedFailsTheLevelAndReviveRestoresIt ()
	{
		StartLevel (0);
		// Paused seconds do not count: after 69 s of waiting with 10 of them paused, 59 s of the
		// 60 s limit have run and nothing has failed yet.
		Run ("click BtnPause", "wait 10", "click BtnResume", "wait 59");
		Assert.False (Active ("GODialog"));
		Run ("wait 1");
		Assert.True (Active ("GODialog"));
		Run ("click BtnRevive");
		Assert.True (Active ("GamePlay") && !Active ("GODialog"));
		Run ("wait 1");
		// Revive resets the timer to 60, so one second later it reads 59 to one decimal place.
		Assert.Equal (59, Get<Levels> ("Levels").Timer, 1);
	}

	[Fact]
	public void PauseFreezesThePlayerAndResumeUndoesIt ()
	{
		StartLevel (0);
		Run ("click BtnPause");
		Assert.True (Active ("PauseDialog") && !Active ("GamePlay"));
		Assert.Equal (RigidbodyConstraints.FreezeAll, Get<Rigidbody> ("Truck").constraints);
		Run ("click BtnResume");
		Assert.True (Active ("GamePlay") && !Active ("PauseDialog"));
		Assert.Equal (RigidbodyConstraints.None, Get<Rigidbody> ("Truck").constraints);
	}

	[Fact]
	public void TheArrowLeadsThroughTheFinishPointsAndTheLastCompletesTheLevel ()
	{
		StartLevel (3, "LevelLock=3");
		// At the start the arrow points along +z, so the x part of its forward vector is 0 to
		// three places.
		Assert.Equal (0, (Obj ("Arrow").transform.rotation * Vector3.forward).x, 3);
		// Reaching z 98 clears the first finish point and turns the arrow toward +x for the next
		// one.
		Run ("move Truck 0 0 98", "wait 0.1");
		Assert.Equal (1, Get<ArrowPointer> ("Arrow").CheckPoint);
		Assert.True ((Obj ("Arrow").transform.rotation * Vector3.forward).x > 0.3f);
		Run ("move Truck 50 0 150", "wait 0.1");
		// The last point resets CheckPoint to 0 and raises LevelLock from 3 to 4, the index plus
		// one.
		Assert.Equal (0, Get<ArrowPointer> ("Arrow").CheckPoint);
		Assert.Equal (4, Pref ("LevelLock"));
		Assert.False (Get<MeshRenderer> ("ArrowMesh").enabled);
		Assert.False (Active ("LCDialog"));
		Run ("wait 3");
		Assert.True (Active ("LCDialog") && Active ("FbRing") && !Active ("TwitterRing"));
		Assert.True (Active ("RateDialog") && Active ("RateCoinsHint"));
		// Completing level index 3 with no coins saved leaves 400 coins.
		Assert.Equal (400, Pref ("Coins"));
		Assert.Contains ("sound: LevelCompleteSound", Log.ToString ());
		Run ("wait 4");
		Assert.Equal (400, Pref ("Coins"));
		// Four more seconds add no coins, and a split into two parts means Level4 : Completed was
		// logged exactly once.
		Assert.Equal (2, Log.ToString ().Split ("Level4 : Completed").Length);
	}

	[Fact]
	public void AtIndexNineNextIsHiddenAndTheRateDialogComesASecondLater ()
	{
		// With fbStatus=1 the completion dialog shows TwitterRing instead of FbRing.
		StartLevel (9, "fbStatus=1");
		Finish ();
		Assert.False (Active ("BtnNext"));
		// Index nine hides BtnNext, still unlocks level 10, and opens the rate dialog at 4 s
		// rather than 3 s.
		Assert.Equal (10, Pref ("LevelLock"));
		Run ("wait 3");
		Assert.True (Active ("TwitterRing") && !Active ("FbRing"));
		Assert.False (Active ("RateDialog"));
		Run ("wait 1");
		Assert.True (Active ("RateDialog"));
	}

	[Fact]
	public void AFallenBikeFailsTheLevelWithTheGameOverDialog ()
	{
		StartLevel (0);
		// Moving the bike to (20,0,40) counts as a fall and fails level index 0, logged as Level1.
		Run ("move Bike 20 0 40", "wait 0.1");
		Assert.True (Active ("GODialog") && !Active ("GamePlay"));
		Assert.Contains ("sound: LevelFailedSound", Log.ToString ());
		Assert.Contains ("analytics: Level1 : Failed", Log.ToString ());
	}

	[Fact]
	public void ReviveAfterAWatchedAdRestoresTheTimeAndPutsTheBikeBack ()
	{
		StartLevel (0);
		Run ("move Bike 20 0 40", "wait 0.1", "click BtnRevive");
		Assert.False (Active ("GODialog"));
		// Revive restores the full 60 s and puts the bike back on BikePos; after 0.1 s the fallen
		// flag is clear, so the fail does not fire again.
		Assert.Equal (60, Get<Levels> ("Levels").Timer);
		Assert.Equal (Obj ("BikePos").transform.position, Obj ("Bike").transform.position);
		Run ("wait 0.1");
		Assert.False (Get<bikeFinishCheck> ("Bike").bikeFallen);
		Assert.False (Active ("GODialog"));
	}

	[Fact]
	public void RetryAndNextSpendFuelAndMenuGoesBack ()
	{
		StartLevel (0);
		Run ("click BtnRetry", "wait 0.1");
		// Unsaved fuel starts at 10 and the level start took one, so Retry takes a second unit
		// down to 8, clears donePressed and logs a video ad.
		Assert.Equal (8, FuelScript.Fuel);
		Assert.False (Get<Levels> ("Levels").donePressed);
		Assert.Contains ("ad: video", Log.ToString ());
		Run ("click BtnNext", "wait 0.1");
		Assert.Equal (7, FuelScript.Fuel);
		// Next moves the saved Level from index 0 to 1.
		Assert.Equal (1, Pref ("Level"));
		Run ("click BtnMenu", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void WithNoFuelNextDoesNothingAndRetryGoesToTheMenu ()
	{
		StartLevel (0, "Fuel=1");
		// The level start spends the only fuel unit, so with 0 left Next keeps Level 0 and the
		// scene, and Retry falls back to the main menu.
		Run ("click BtnNext", "wait 0.1");
		Assert.Equal (0, Pref ("Level"));
		Assert.Equal ("GamePlay", Scene);
		Run ("click BtnRetry", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void RatingOpensTheStoreAndPaysOnce ()
	{
		StartLevel (3);
		Finish ();
		Run ("wait 3", "click onRateUsLater");
		Assert.False (Active ("RateDialog"));
		// The second yes click pays nothing: 400 for the completion plus 50 once gives 450.
		Run ("click onRateUsYes", "click onRateUsYes");
		Assert.Contains ("url: market://details?id=com.example.placeholder", Log.ToString ());
		Assert.Equal (450, Pref ("Coins"));
		Assert.False (Active ("RateCoinsHint"));
	}

	[Fact]
	public void SocialPagesPayOnceAndTwitterOnlyAfterFacebook ()
	{
		StartLevel (0);
		Run ("click Twiter");
		Assert.Equal (0, Pref ("Coins"));
		// Twiter pays nothing before FB; after that, two clicks on each still total only 50 coins.
		Run ("click FB", "click FB", "click Twiter", "click Twiter");
		Assert.Equal (50, Pref ("Coins"));
		Assert.Contains ("url: https://www.facebook.com/SampleGamesPage", Log.ToString ());
	}

	[Fact]
	public void ClosingTheSocialPromptsPaysNothingForGood ()
	{
		StartLevel (0);
		// Closing each prompt with its back button stops both pages from ever paying.
		Run ("click fbBack", "click twitterBack", "click FB", "click Twiter");
		Assert.Equal (0, Pref ("Coins"));
	}

	[Fact]
	public void TheExcavatorTurnsAfterThreeSecondsAndDropsItsLoadASecondLater ()
	{
		StartLevel (1);
		// The excavator starts turning between 2.8 s and 3.1 s after the level opens, and its drop
		// animation is logged by 4.1 s.
		Run ("wait 2.8");
		Assert.False (Get<Rotate> ("Excavator").enabled);
		Run ("wait 0.3");
		Assert.True (Get<Rotate> ("Excavator").enabled);
		Assert.DoesNotContain ("Drop", Log.ToString ());
		Run ("wait 1");
		Assert.Contains ("animation: Excavator Drop True", Log.ToString ());
		Assert.NotEqual (Quaternion.identity, Obj ("Excavator").transform.rotation);
	}

	[Fact]
	public void ALevelWithoutAnExcavatorRunsOn ()
	{
		StartLevel (0);
		// In level index 0 the Rotate on Excavator is still off at 4.2 s, after the time it turns
		// in index 1.
		Run ("wait 4.2");
		Assert.False (Get<Rotate> ("Excavator").enabled);
	}

	[Fact]
	public void BikeButtonsMoveTheBikeAndOnlyAFallBeyondTheMarginFails ()
	{
		StartLevel (0);
		// The two button presses leave the bike at z 41.5.
		Run ("click bikeFwd 2", "click bikeBwd 0.5");
		Assert.Equal (41.5f, Obj ("Bike").transform.position.z, 3);
		// At height 1.5 the bike is within the margin; at 0.5 it counts as fallen and stops being
		// checked.
		Run ("move Bike 20 1.5 41.5");
		Assert.False (Get<bikeFinishCheck> ("Bike").bikeFallen);
		Run ("move Bike 20 0.5 41.5");
		Assert.True (Get<bikeFinishCheck> ("Bike").bikeFallen);
		Assert.False (Get<bikeFinishCheck> ("Bike").toCheck);
	}
}
