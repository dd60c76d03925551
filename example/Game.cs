/*
 * Drives the game without a display. Start resets the engine, opens the saved-values file, hands
 * Build to SceneManager as its builder and asks for the main menu. Run turns each text command
 * into a click, key press, move, trigger message or wait, and then runs frames. SceneManager calls
 * Build at the end of any frame with a load pending; Build creates the scene's objects through
 * Obj, Add, Point and Panel and fills the scripts' public fields, so their Start and Update find
 * the objects, tags and positions they look up. Show prints the scene, the fuel, the saved values
 * or one object's components.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = UnityEngine.Object;

/// <summary>
/// The engine host's part: builds the scenes with the objects, names, tags and wiring that the scripts
/// expect, runs the frames, and turns a player's commands into input.
/// </summary>
public static class Game
{
	/// <summary>
	/// Kept so that Show can print the saved-values file as it stands on disk.
	/// </summary>
	static string prefsFile;

	public static void Start (string prefsPath)
	{
		prefsFile = prefsPath;
		Engine.Reset ();
		PlayerPrefs.Open (prefsPath);
		SceneManager.Builder = Build;
		SceneManager.LoadScene ("MainMenu");
		Engine.Frame (); // loads the first scene at its end
		// Frame collects the behaviours to start at its beginning, so the scene built at the end
		// of the first frame gets its Awake, Start and first Update only in this second frame.
		Engine.Frame ();
	}

	/// <summary>Runs one command line, then a frame (wait runs its own; a key is down for one frame, then up for one).</summary>
	public static void Run (string line)
	{
		// Empty entries are dropped, so a blank or all-space line gives an empty array;
		// FirstOrDefault then yields null, and that case returns without running a frame.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault ()) {
		case null:
			return;
		case "click":
			Click (w [1], w.Length > 2 ? w [2] : null);
			break;
		case "key":
			// Hold marks the next frame as the key's down frame, so GetKeyDown is true only in the
			// Frame call just below. After Release, the shared Frame at the end is the frame with
			// the key up.
			Input.Hold (Enum.Parse<KeyCode> (w [1]));
			Engine.Frame ();
			Input.Release ();
			break;
		case "move":
			// Sets the world position directly, and nothing moves it back because the engine has
			// no physics. Find also reaches inactive objects; an unknown name gives null, and the
			// exception surfaces as the error line that Program prints.
			Find (w [1]).transform.position = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
			break;
		case "enter":
		case "exit":
			// The collider passed is from the first active object with that tag. For "enter
			// battery", the inactive original is skipped and the first spawned clone is used,
			// since Instantiate copies the tag.
			GameObject.FindWithTag ("Player").SendMessage (w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameObject.FindWithTag (w [1]).GetComponent<Collider> ());
			break;
		case "wait":
			// Counts frames, not game seconds: "wait 1" gives 1 / 0.02 = 50 frames, and "wait
			// 0.005" rounds 0.25 down to none. With a timeScale of 0 the frames still run while
			// game time stands still.
			for (int i = (int)Math.Round (Number (w [1]) / Engine.Step); i > 0; i--)
				Engine.Frame ();
			// Returns rather than breaking, because the wait has already run its own frames.
			return;
		case "show":
			Show (w.Length > 1 ? w [1] : null);
			return;
		default:
			Console.WriteLine ("unknown command: " + line);
			return;
		}
		// Each command that breaks out of the switch gets one frame, so its effect is handled
		// before the next line is read.
		Engine.Frame ();
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any system locale.
	/// </summary>
	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	/// <summary>What a UI button does: calls that public method on the scene's script that has it.</summary>
	static void Click (string method, string number)
	{
		// Only behaviours on active objects are searched, in creation order. DeclaredOnly skips
		// inherited methods such as StartCoroutine, so only a script's own public methods can be
		// clicked, and the first script declaring the name wins.
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour> ()) {
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m == null)
				continue;
			// The text argument is converted to the first parameter's type, so "click X 3" passes
			// the int 3 to X(int). Reflection wraps a throwing method's exception, which is why
			// Program prints the inner message.
			m.Invoke (script, number == null ? null : new[] { Convert.ChangeType (number, m.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
		Console.WriteLine ("no button calls " + method);
	}

	/// <summary>An object of the scene by name, active or not.</summary>
	public static GameObject Find (string name)
	{
		// Matches the first object in creation order, inactive ones included; gives null when none
		// has the name.
		return Object.FindObjectsOfType<Transform> (true).Select (t => t.gameObject).FirstOrDefault (o => o.name == name);
	}

	static void Show (string name)
	{
		if (name == null) {
			// Only active objects are listed here, unlike Find.
			Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name + ": " + string.Join (", ", Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject.name)));
			Console.WriteLine ("fuel " + FuelScript.Fuel);
			Console.WriteLine ("prefs " + (File.Exists (prefsFile) ? string.Join (", ", File.ReadAllLines (prefsFile)) : ""));
			return;
		}
		GameObject o = Find (name);
		Console.WriteLine (o.name + " active=" + o.activeSelf + " position=" + o.transform.position + " scale=" + o.transform.localScale + " rotation=" + o.transform.rotation);
		// Lists public fields, static ones included, of primitive, enum or string type only. This
		// is how probsSpawning.numberofBatteries shows up while arrays and object references do
		// not.
		foreach (Component c in o.GetComponents<Component> ())
			Console.WriteLine ("  " + c.GetType ().Name + " " + string.Join (" ", c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.Where (f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof (string)).Select (f => f.Name + "=" + f.GetValue (c))));
	}

	static void Build (string scene)
	{
		// LoadingScene builds nothing itself. Its request for GamePlay is made after
		// SceneManager.Load has cleared the pending name, so GamePlay replaces it at the end of
		// the next frame. Any other name builds an empty scene.
		if (scene == "MainMenu")
			MainMenuScene ();
		else if (scene == "GamePlay")
			GamePlayScene ();
		else if (scene == "LoadingScene")
			SceneManager.LoadScene ("GamePlay");
	}

	static GameObject Obj (string name, bool active = true, string tag = "Untagged")
	{
		// Every new GameObject is registered in the engine's object list, so it is visible to
		// finds and frames at once.
		GameObject o = new GameObject (name) { tag = tag };
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, bool active = true, string tag = "Untagged") where T : Component, new()
	{
		return Obj (name, active, tag).AddComponent<T> ();
	}

	static Transform Point (string name, float x, float y, float z)
	{
		Transform t = Obj (name).transform;
		t.position = new Vector3 (x, y, z);
		return t;
	}

	static GameObject Panel (string name)
	{
		// Adding a RectTransform replaces the object's default Transform, so transform and this
		// component are the same.
		RectTransform r = Add<RectTransform> (name);
		r.position = new Vector3 (550, 0, 0); // off screen until it slides in
		return r.gameObject;
	}

	static void MainMenuScene ()
	{
		// SoundManager and AdManager survive scene loads, so building them only when no active
		// AdManager exists keeps a return to the menu from making a second pair.
		if (GameObject.Find ("AdManager") == null) {
			Object.DontDestroyOnLoad (Add<AudioSource> ("SoundManager"));
			Object.DontDestroyOnLoad (Add<AdManager> ("AdManager"));
		}
		MainMenu menu = Add<MainMenu> ("MainMenu");
		menu.gameObject.AddComponent<AudioSource> ();
		menu.MenuDialog = Obj ("MenuDialog");
		// Only MenuDialog starts active; the other dialogs stay hidden until a script turns them
		// on.
		menu.LevelDialog = Obj ("LevelDialog", false);
		menu.SettingsDialog = Obj ("SettingsDialog", false);
		menu.RefillDialog = Obj ("RefillDialog", false);
		menu.BtnSoundOn = Obj ("BtnSoundOn");
		menu.BtnSoundOff = Obj ("BtnSoundOff");
		menu.CarSelection = Obj ("CarSelection");
		menu.BtnLock = Obj ("BtnLock");
		menu.BtnSelect = Obj ("BtnSelect");
		menu.BtnBuy = Obj ("BtnBuy");
		menu.BtnClick = new AudioClip { name = "BtnClick" };
		menu.BtnLevels = Enumerable.Range (0, 10).Select (i => Obj ("LevelLock" + i)).ToArray ();
		menu.Ctrls = new[] { Obj ("CtrlButtons"), Obj ("CtrlTilting"), Obj ("CtrlSteering") };
		menu.TruckNum = 1;
		menu.Trucks = new[] { Obj ("Truck1"), Obj ("Truck2"), Obj ("Truck3") };
		menu.txtCoins = Add<Text> ("txtCoins");
		menu.txtPrice = Add<Text> ("txtPrice");
		menu.playBtnPointer = Obj ("playBtnPointer", false);
		menu.settingPointer = Obj ("settingPointer", false);
		menu.moreGamesPointer = Obj ("moreGamesPointer", false);
		menu.Settings = Add<Button> ("BtnSettings");
		menu.MoreGames = Add<Button> ("BtnMoreGames");
	}

	static void GamePlayScene ()
	{
		GameObject camera = Obj ("Main Camera");
		camera.AddComponent<AudioListener> ();
		camera.AddComponent<CameraMotionBlur> ().enabled = false;

		LevelManager manager = Add<LevelManager> ("LevelManager");
		manager.InstPoint = Point ("InstPoint", 0, 0, 0);
		// ArrowPointer steps through these in array order, first (0, 0, 100) and then (50, 0,
		// 150).
		manager.finishPoint = new[] { Point ("FinishPoint1", 0, 0, 100), Point ("FinishPoint2", 50, 0, 150) };
		manager.bikePlatform = Point ("BikePlatform", 20, 2, 40);
		manager.bikePos = Point ("BikePos", 20, 3, 40);
		manager.bikeParkPoint = Point ("BikeParkPoint", 20, 0, 60);

		Levels level = Add<Levels> ("Levels");
		level.PauseDialog = Obj ("PauseDialog", false);
		level.LCDialog = Obj ("LCDialog", false);
		level.GODialog = Obj ("GODialog", false);
		level.GamePlay = Obj ("GamePlay", false);
		level.missionDetailBox = Obj ("MissionDetailBox");
		level.DistanceImage = Obj ("DistanceImage", false);
		level.BusCam = Obj ("BusCam");
		level.CurrentCam = camera;
		level.Cam = new[] { level.CurrentCam, level.BusCam };
		level.nxtBtn = Obj ("BtnNext");
		level.bikeFwdBtn = Obj ("BtnBikeFwd");
		level.bikeBwdBtn = Obj ("BtnBikeBwd");
		level.rateDialog = Obj ("RateDialog", false);
		level.img = Obj ("RateCoinsHint", false);
		level.getCoins = Obj ("GetCoins", false);
		level.fbCoins = Obj ("FbCoins", false);
		level.twitterCoins = Obj ("TwitterCoins", false);
		level.fbRing = Obj ("FbRing", false);
		level.twitterRing = Obj ("TwitterRing", false);
		level.levelCompleteSound = Add<AudioSource> ("LevelCompleteSound");
		level.levelFailedSound = Add<AudioSource> ("LevelFailedSound");
		level.bikeSound = Add<AudioSource> ("BikeSound");
		level.LCSound = new AudioClip { name = "LCSound" };
		// The excavator loads the truck in level index 1.
		Rotate excavator = Add<Rotate> ("Excavator");
		excavator.enabled = false;
		excavator.transform.position = new Vector3 (30, 0, 80);
		// Index 0 is null because only level index 1 has an excavator.
		level.Escavtor = new[] { null, excavator.transform };
		level.EscavatorAnim = new[] { null, excavator.gameObject.AddComponent<Animator> () };

		// Placed at BikePos (y = 3), so bikeFinishCheck counts the bike as fallen once its y drops
		// below 3 - 2 = 1.
		GameObject bike = Add<bikeFinishCheck> ("Bike", true, "bike").gameObject;
		bike.transform.position = manager.bikePos.position;
		level.bike = bike;

		Transform arrow = Add<ArrowPointer> ("Arrow").transform;
		arrow.position = new Vector3 (0, 3, 0);
		Add<MeshRenderer> ("ArrowMesh").transform.parent = arrow;

		probsSpawning spawner = Add<probsSpawning> ("ProbsSpawner");
		spawner.points = new[] { Point ("ProbPoint1", 0, 0, 20), Point ("ProbPoint2", 0, 0, 40), Point ("ProbPoint3", 0, 0, 60) };
		// The originals stay inactive; probsSpawning places active clones at the three points,
		// each carrying its original's tag.
		spawner.probs = new[] { Add<Collider> ("Battery", false, "battery").gameObject, Add<Collider> ("Cup", false, "cup").gameObject, Add<Collider> ("Lightning", false, "lighting").gameObject };
		Add<Collider> ("ProbsRespawn", true, "probsRespawn");

		// The "Player" tag is what the enter and exit commands and ArrowPointer look up.
		Rigidbody truck = Add<Rigidbody> ("Truck", true, "Player");
		truck.mass = 500;
		truck.drag = 0.025f;
		CarDistance distance = truck.gameObject.AddComponent<CarDistance> ();
		distance.distanceText = Add<Text> ("DistanceText");
		distance.ScoreText = Add<Text> ("ScoreText");
		CarGameManager car = truck.gameObject.AddComponent<CarGameManager> ();
		car.Car = truck.transform;
		car.rigidBody = truck;
		car.myCar = truck.gameObject;
		car.chasis = Obj ("Chasis");
		car.wheels = Obj ("Wheels");
		car.CarBody = Add<MeshRenderer> ("CarBody").gameObject;
		car.CarDoors = Add<MeshRenderer> ("CarDoors").gameObject;
		car.FL = Add<MeshRenderer> ("FL").gameObject;
		car.FR = Add<MeshRenderer> ("FR").gameObject;
		car.BL = Add<MeshRenderer> ("BL").gameObject;
		car.BR = Add<MeshRenderer> ("BR").gameObject;
		// Both fields get the same spawner instance.
		car.probsspawningScript = car.probsSpawningScript = spawner;
		car.lightCollisionTimerText = Add<Text> ("LightTimerText");
		car.lightobj = Obj ("LightObj");
		car.barrierHurdles = new[] { Obj ("Hurdle1"), Obj ("Hurdle2") };
		foreach (GameObject hurdle in car.barrierHurdles)
			hurdle.AddComponent<Rigidbody> ().isKinematic = true;
		car.walls = new[] { Add<Collider> ("Wall", true, "wall").gameObject };
		car.revivePoint = Point ("RevivePoint", 0, 0, 0);
		car.CarExplosion = Add<ParticleSystem> ("CarExplosion");
		car.BatteryEffect = Add<ParticleSystem> ("BatteryEffect");
		car.LightningEffect = Add<ParticleSystem> ("Eternal Light");
		car.CupEffect = Add<ParticleSystem> ("CupEffect");
		car.spawnPoint = Point ("SpawnPoint", 0, 0, 0);
		car.batteryEffectPoint = Point ("BatteryEffectPoint", 0, 1, 0);
		car.LightningEffectPoint = Point ("LightningEffectPoint", 0, 1, 0);
		car.cupEffectPoint = Point ("CupEffectPoint", 0, 1, 0);
		car.batteryCollisionPanel = Panel ("BatteryPanel");
		car.CupCollisionPanel = Panel ("CupPanel");
		car.LightningCollisionPanel = Panel ("LightningPanel");
	}
}
