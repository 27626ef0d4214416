// The start: plays the game from MainMenu, reading typed commands (see Host.Command), one a line,
// until the end of input, "quit" or the game's own quit.
using System;
using UnityEngine;

Host.Start ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
	Host.Command (line);
}
