using System;

// Starts the game at its main menu and reads the player's commands, one a line, to the end of the input.
// The saved progress goes to the file named as the first argument (playerprefs.txt by default).
Game.Start (args.Length > 0 ? args [0] : "playerprefs.txt");
string line;
while ((line = Console.ReadLine ()) != null) {
	try {
		Game.Run (line);
	} catch (Exception e) {
		Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
	}
}
