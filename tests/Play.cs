using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with the given saved prefs (key=value), and plays it through the
/// player's commands. What the game logs is kept in Log.
/// </summary>
public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName ();
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Log = new StringWriter ();

	protected void Start (params string[] saved)
	{
		File.WriteAllLines (prefs, saved);
		Levels.failedBool = AdManager.reviveVideoWatched = probsSpawning.respawnBool = false;
		probsSpawning.numberofBatteries = 0;
		Advertisement.outcome = ShowResult.Finished;
		Console.SetOut (Log);
		Game.Start (prefs);
	}

	/// <summary>From the menu into level index n, its mission box closed.</summary>
	protected void StartLevel (int n, params string[] saved)
	{
		Start (saved);
		Run ("click BtnLevel " + n, "wait 0.1", "click onDone");
	}

	protected static void Finish () => Run ("move Truck 0 0 100", "move Truck 50 0 150", "wait 0.1");

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Game.Run (line);
	}

	protected static GameObject Obj (string name) => Game.Find (name);
	protected static T Get<T> (string name) => Game.Find (name).GetComponent<T> ();
	protected static bool Active (string name) => Game.Find (name).activeSelf;
	protected static int Pref (string key) => PlayerPrefs.GetInt (key);
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (prefs);
	}
}
