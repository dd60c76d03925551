/*
 * Plays level index 0 and drives the truck through scripted trigger entries, wall exits, moves and
 * waits, then checks the UI, physics and effects that each pickup or wall event leaves, both while
 * its timed effect runs and after it ends. Each test begins with Play.StartLevel, which resets
 * saved prefs and the static pickup and revive flags first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class CarTests : Play
{
	[Fact]
	public void DistanceIsTheStraightLineFromTheStart ()
	{
		StartLevel (0);
		// The point (3,0,4) lies 5 m from the start by sqrt(9 + 16), and the score then reads 10.
		Run ("move Truck 3 0 4");
		Assert.Equal ("Distance: 5m", Get<Text> ("DistanceText").text);
		Assert.Equal ("Score: 10", Get<Text> ("ScoreText").text);
	}

	[Fact]
	public void BatteryBoostsForFiveSeconds ()
	{
		StartLevel (0);
		Run ("enter battery");
		Assert.Equal (0, Get<Rigidbody> ("Truck").drag);
		Assert.True (Get<CameraMotionBlur> ("Main Camera").enabled);
		Assert.Contains ("effect: BatteryEffect", Log.ToString ());
		// The panel is checked at 0.5 s, while the boost still runs; the drag and blur checks
		// after it fall at 5.5 s, just past the five seconds.
		Run ("wait 0.5");
		Assert.Equal (150, Obj ("BatteryPanel").transform.position.x);
		Run ("wait 5");
		Assert.Equal (0.025f, Get<Rigidbody> ("Truck").drag);
		Assert.False (Get<CameraMotionBlur> ("Main Camera").enabled);
		Run ("wait 1.5");
		Assert.Equal (550, Obj ("BatteryPanel").transform.position.x);
	}

	[Fact]
	public void CupGrowsTheCarAndFreesTheHurdlesForEightSeconds ()
	{
		StartLevel (0);
		Run ("enter cup");
		// The growth shows as a y scale of 1.3 and a mass of 1000, against 1 and 500 once the
		// eight seconds end.
		Assert.Equal (1.3f, Obj ("Truck").transform.localScale.y);
		Assert.Equal (1000, Get<Rigidbody> ("Truck").mass);
		Assert.False (Get<Rigidbody> ("Hurdle1").isKinematic);
		Run ("wait 8");
		Assert.Equal (1, Obj ("Truck").transform.localScale.y);
		Assert.Equal (500, Get<Rigidbody> ("Truck").mass);
		Assert.True (Get<Rigidbody> ("Hurdle2").isKinematic);
	}

	[Fact]
	public void LightningProtectsForTenSecondsWithATimerAndBlinking ()
	{
		StartLevel (0);
		Run ("enter lighting");
		Assert.False (Get<MeshRenderer> ("CarBody").enabled);
		Assert.True (Active ("LightObj"));
		Assert.NotNull (Obj ("Eternal Light(Clone)"));
		Run ("wait 1");
		Assert.Equal (-50, Obj ("LightningPanel").transform.position.x);
		Assert.EndsWith ("sec", Get<Text> ("LightTimerText").text);
		Run ("wait 4.1");
		// At 5.1 s the light clone is gone, but the protection flag and LightObj last until 10.2
		// s, and the panel reaches x 550 only by 10.5 s.
		Assert.Null (Obj ("Eternal Light(Clone)"));
		Run ("wait 5.1");
		Assert.False (Get<CarGameManager> ("Truck").lightCollisionBool);
		Assert.False (Active ("LightObj"));
		Run ("wait 0.3");
		Assert.Equal (550, Obj ("LightningPanel").transform.position.x);
	}

	[Fact]
	public void PickupsArePlacedCountedAndRespawned ()
	{
		StartLevel (0);
		// Level index 0 places three batteries; each battery entered lowers the count, and the
		// respawn trigger raises it back.
		Assert.Equal (3, probsSpawning.numberofBatteries);
		Assert.Equal (Obj ("ProbPoint2").transform.position, Obj ("Cup(Clone)").transform.position);
		Run ("enter battery");
		Assert.Equal (2, probsSpawning.numberofBatteries);
		Assert.Null (Obj ("Battery(Clone)"));
		Run ("enter probsRespawn");
		Assert.Equal (3, probsSpawning.numberofBatteries);
		Assert.NotNull (Obj ("Battery(Clone)"));
	}

	[Fact]
	public void AProtectedCarLeavingAWallGoesBackToItsRevivePoint ()
	{
		StartLevel (0);
		// The three-second wait at (0,0,30) lets that spot become the revive point before
		// protection starts and the truck leaves the wall somewhere else.
		Run ("move Truck 0 0 30", "wait 3", "enter lighting", "move Truck 40 0 30", "exit wall");
		Assert.Equal (new Vector3 (0, 0, 30), Obj ("Truck").transform.position);
		Assert.False (Active ("LightningPanel"));
	}

	[Fact]
	public void AnUnprotectedCarLeavingAWallExplodesAndTheLevelFails ()
	{
		StartLevel (0);
		Run ("exit wall", "wait 1");
		Assert.False (Active ("Chasis") || Active ("Wheels"));
		Assert.NotNull (Obj ("CarExplosion(Clone)"));
		// The game over dialog is still hidden one second after the explosion and only shows by
		// 2.1 s.
		Assert.False (Active ("GODialog"));
		Run ("wait 1.1");
		Assert.True (Active ("GODialog"));
	}
}
