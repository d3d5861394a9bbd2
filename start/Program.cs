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
/// Options: --prefs=FILE keeps the saved settings (default game.prefs), --seed=N seeds Random; a
/// scene may take more. A command is a button of the scene, or wait=SECONDS to let time run (one
/// second if no value).
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		Scene scene = args.Length == 0 ? null : Open (args);
		if (scene == null) {
			Console.Error.WriteLine ("usage: start SCENE [--option=value ...] [command ...]; scenes: " + string.Join (", ", Scene.Names));
			return 2;
		}
		scene.Print ();
		foreach (string command in args) {
			if (command == args [0] || command.StartsWith ("--")) {
				continue;
			}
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

	/// <summary>Builds the scene named first with the options that follow, and runs it until it is
	/// ready for the first command. Null for a scene that the start lacks.</summary>
	public static Scene Open (params string[] args)
	{
		Scene scene = Scene.Create (args [0]);
		if (scene == null) {
			return null;
		}
		foreach (string arg in args) {
			if (arg.StartsWith ("--")) {
				string[] kv = arg.Substring (2).Split ('=', 2);
				scene.Options [kv [0]] = kv.Length > 1 ? kv [1] : "";
			}
		}
		string value;
		PlayerPrefs.FilePath = scene.Options.TryGetValue ("prefs", out value) ? value : "game.prefs";
		UnityEngine.Random.InitState (scene.Options.TryGetValue ("seed", out value) ? int.Parse (value) : 1);
		Host.Clear ();
		scene.Build ();
		scene.Settle ();
		return scene;
	}
}
