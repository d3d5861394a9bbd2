using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for one of the game's scenes. It builds the objects that the
/// scene holds, runs the frames, presses the buttons named on the command line and prints what the
/// scene shows.
///
///   start SCENE [--option=value ...] [command ...]
///
/// Options: --prefs=FILE keeps the saved settings (default game.prefs), --seed=N seeds Random.
/// A command is a button of the scene, or wait=SECONDS to let time run (one second if no value).
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length == 0) {
			Console.Error.WriteLine ("usage: start SCENE [--option=value ...] [command ...]; scenes: " + string.Join (", ", Scene.Names));
			return 2;
		}
		Dictionary<string, string> options = new Dictionary<string, string> ();
		List<string> commands = new List<string> ();
		for (int i = 1; i < args.Length; i++) {
			if (args [i].StartsWith ("--")) {
				string[] kv = args [i].Substring (2).Split ('=', 2);
				options [kv [0]] = kv.Length > 1 ? kv [1] : "";
			} else {
				commands.Add (args [i]);
			}
		}
		Scene scene = Scene.Create (args [0]);
		if (scene == null) {
			Console.Error.WriteLine ("unknown scene " + args [0] + "; scenes: " + string.Join (", ", Scene.Names));
			return 2;
		}
		string value;
		PlayerPrefs.FilePath = options.TryGetValue ("prefs", out value) ? value : "game.prefs";
		UnityEngine.Random.InitState (options.TryGetValue ("seed", out value) ? int.Parse (value) : 1);
		Host.Clear ();
		scene.Options = options;
		scene.Build ();
		scene.Settle ();
		scene.Print ();
		foreach (string command in commands) {
			Console.WriteLine ("> " + command);
			string[] parts = command.Split ('=', 2);
			if (parts [0] == "wait") {
				Host.Run (parts.Length > 1 ? float.Parse (parts [1], CultureInfo.InvariantCulture) : 1f);
			} else if (!scene.Press (parts [0], parts.Length > 1 ? parts [1] : null)) {
				Console.Error.WriteLine ("unknown command " + command);
				return 2;
			}
			scene.Print ();
		}
		return 0;
	}
}
