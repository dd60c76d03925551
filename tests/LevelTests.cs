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
		Assert.Contains ("analytics: Level", Log.ToString ());
		Assert.False (Active ("GamePlay"));
		Run ("click onDone");
		Assert.True (Active ("GamePlay") && Active ("DistanceImage") && !Active ("MissionDetailBox"));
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
		Assert.Equal (0, (Obj ("Arrow").transform.rotation * Vector3.forward).x, 3);
		Run ("move Truck 0 0 98", "wait 0.1");
		Assert.Equal (1, Get<ArrowPointer> ("Arrow").CheckPoint);
		Assert.True ((Obj ("Arrow").transform.rotation * Vector3.forward).x > 0.3f);
		Run ("move Truck 50 0 150", "wait 0.1");
		Assert.Equal (0, Get<ArrowPointer> ("Arrow").CheckPoint);
		Assert.Equal (4, Pref ("LevelLock"));
		Assert.False (Get<MeshRenderer> ("ArrowMesh").enabled);
		Assert.Contains ("Completed", Log.ToString ());
	}

	[Fact]
	public void AtIndexNineNextIsHidden ()
	{
		StartLevel (9);
		Finish ();
		Assert.False (Active ("BtnNext"));
		Assert.Equal (10, Pref ("LevelLock"));
	}

	[Fact]
	public void AFallenBikeFailsTheLevelWithTheGameOverDialog ()
	{
		StartLevel (0);
		Run ("move Bike 20 0 40", "wait 0.1");
		Assert.True (Active ("GODialog") && !Active ("GamePlay"));
		Assert.Contains ("sound: LevelFailedSound", Log.ToString ());
		Assert.Contains ("Failed", Log.ToString ());
	}

	[Fact]
	public void ReviveAfterAWatchedAdRestoresTheTimeAndPutsTheBikeBack ()
	{
		StartLevel (0);
		Run ("move Bike 20 0 40", "wait 0.1", "click BtnRevive");
		Assert.False (Active ("GODialog"));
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
		Assert.Equal (8, FuelScript.Fuel);
		Assert.False (Get<Levels> ("Levels").donePressed);
		Assert.Contains ("ad: video", Log.ToString ());
		Run ("click BtnNext", "wait 0.1");
		Assert.Equal (7, FuelScript.Fuel);
		Assert.Equal (1, Pref ("Level"));
		Run ("click BtnMenu", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void WithNoFuelNextDoesNothingAndRetryGoesToTheMenu ()
	{
		StartLevel (0, "Fuel=1");
		Run ("click BtnNext", "wait 0.1");
		Assert.Equal (0, Pref ("Level"));
		Assert.Equal ("GamePlay", Scene);
		Run ("click BtnRetry", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void RatingOpensTheStoreAndPaysOnce ()
	{
		StartLevel (0);
		Run ("click onRateUsYes", "click onRateUsYes");
		Assert.Contains ("url: market://details?id=com.example.placeholder", Log.ToString ());
		Assert.Equal (50, Pref ("Coins"));
	}

	[Fact]
	public void SocialPagesPayOnceAndTwitterOnlyAfterFacebook ()
	{
		StartLevel (0);
		Run ("click Twiter");
		Assert.Equal (0, Pref ("Coins"));
		Run ("click FB", "click FB", "click Twiter", "click Twiter");
		Assert.Equal (50, Pref ("Coins"));
		Assert.Contains ("url: https://www.facebook.com/SampleGamesPage", Log.ToString ());
	}

	[Fact]
	public void ClosingTheSocialPromptsPaysNothingForGood ()
	{
		StartLevel (0);
		Run ("click fbBack", "click twitterBack", "click FB", "click Twiter");
		Assert.Equal (0, Pref ("Coins"));
	}

	[Fact]
	public void BikeButtonsMoveTheBikeAndOnlyAFallBeyondTheMarginFails ()
	{
		StartLevel (0);
		Run ("click bikeFwd 2", "click bikeBwd 0.5");
		Assert.Equal (41.5f, Obj ("Bike").transform.position.z, 3);
		Run ("move Bike 20 1.5 41.5");
		Assert.False (Get<bikeFinishCheck> ("Bike").bikeFallen);
		Run ("move Bike 20 0.5 41.5");
		Assert.True (Get<bikeFinishCheck> ("Bike").bikeFallen);
		Assert.False (Get<bikeFinishCheck> ("Bike").toCheck);
	}
}
