using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the start program as its command line would, and returns what it printed.</summary>
static class StartRun
{
	public static string Run (params string[] args)
	{
		StringWriter output = new StringWriter ();
		TextWriter old = Console.Out;
		Console.SetOut (output);
		try {
			Assert.Equal (0, Program.Main (args));
		} finally {
			Console.SetOut (old);
		}
		return output.ToString ();
	}

	/// <summary>Opens a scene of the start, as its command line would, with settings of its own.</summary>
	public static Scene Open (string scene, params string[] options)
	{
		List<string> args = new List<string> { scene, "--prefs=" + NewPrefs () };
		args.AddRange (options);
		return Program.Open (args.ToArray ());
	}

	/// <summary>A public field of one of the game's scripts.</summary>
	public static object Field (object script, string name)
	{
		return script.GetType ().GetField (name).GetValue (script);
	}

	/// <summary>A settings file of the test's own that does not exist yet.</summary>
	public static string NewPrefs ()
	{
		return Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ("N") + ".prefs");
	}
}
