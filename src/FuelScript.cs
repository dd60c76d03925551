using UnityEngine;

/// <summary>
/// The fuel that starting, retrying or going on to a level spends. It is kept as "Fuel", so a spent
/// unit stays spent; a tank that was never saved is full.
/// </summary>
public static class FuelScript {

	public static int Fuel {
		get { return PlayerPrefs.GetInt ("Fuel", 10); }
		set { PlayerPrefs.SetInt ("Fuel", value); }
	}
}
