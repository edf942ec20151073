/*
 * Drives the levels, then reads console commands against the built game. Main runs frames until
 * the splash levels have loaded level 2, building each level when Application.loadedLevel changes.
 * It then reads "click q r", "right q r" or "wait seconds" lines, presses or waits, runs frames
 * and prints the state.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads each level, runs frames and takes mouse clicks as typed commands.
/// </summary>
public static class Program {
	static void Main () {
		int level = 0;
		Levels.Build (level);
		Console.WriteLine ("level 0");
		// The level is built inside the loop when it changes, so level 2 is built before the loop
		// ends.
		while (level < 2) {
			Engine.Frame ();
			if (Application.loadedLevel != level) {
				level = Application.loadedLevel;
				Console.WriteLine ("level " + level);
				Levels.Build (level);
			}
		}

		Engine.Run (1);
		PrintState ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			int q = 0, r = 0;
			float seconds = 0;
			bool click = words.Length == 3 && (words [0] == "click" || words [0] == "right") && int.TryParse (words [1], out q) && int.TryParse (words [2], out r);
			if (!click && !(words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out seconds))) {
				Console.WriteLine ("can't read: " + line);
				continue;
			}
			if (click && !Levels.Press (words [0] == "click" ? 0 : 1, q, r)) {
				Console.WriteLine ("no tile " + q + " " + r);
				continue;
			}
			// A click leaves seconds at 0 and runs one second, 60 frames; "wait 2" runs three
			// seconds.
			Engine.Run (seconds + 1);
			PrintState ();
		}
	}

	static void PrintState () {
		Console.WriteLine ("turn " + TurnControl.current.GetActiveTurn + ", selected " + TileScript.selectedq + " " + TileScript.selectedr + ", menu " + (Levels.MenuShown ? "shown" : "hidden"));
		foreach (Transform tile in HexMap.current.GetTilesContent.Values) {
			TileScript script = tile.GetComponent<TileScript> ();
			UnitScript unit = script.unitOnTile;
			string onTile = unit == null ? "" : " " + unit.name + (unit.gameObject.activeInHierarchy ? "" : " (inactive)");
			Console.WriteLine ("  " + script.q + " " + script.r + " " + script.tileContent + " " + tile.GetComponent<Renderer> ().material.color.a.ToString ("0.00") + onTile);
		}
	}
}
