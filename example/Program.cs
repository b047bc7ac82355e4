// The start: builds the game scene and plays the host's part, one typed command a line.
using System;

GameScene scene = new GameScene ();
Console.WriteLine ("Game scene ready. Commands: enter|exit NAME [car|ai], click NAME, wait SECONDS, net on|off, video ready|skip|none, turn NAME X Y Z, show [NAME]");
string line;
while ((line = Console.ReadLine ()) != null) {
	try {
		scene.Do (line);
	} catch (Exception e) {
		// Unity logs a script's exception and goes on with the game.
		Console.WriteLine ("exception: " + e);
	}
}
