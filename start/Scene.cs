using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One scene of the start: the objects that the game's scene holds, the buttons that can
/// be pressed on it, and what it prints.</summary>
public abstract class Scene
{
	public static readonly string[] Names = { "menu", "fight", "versus", "wanted", "online" };

	public static Scene Create (string name)
	{
		switch (name) {
		case "menu":
			return new MenuScene ();
		case "fight":
			return new FightScene ();
		case "versus":
			return new VersusScene ();
		case "wanted":
			return new WantedScene ();
		case "online":
			return new OnlineScene ();
		default:
			return null;
		}
	}

	public Dictionary<string, string> Options = new Dictionary<string, string> ();

	/// <summary>Makes the scene's objects.</summary>
	public abstract void Build ();

	/// <summary>Runs the frames that the scene needs before the first command.</summary>
	public virtual void Settle ()
	{
		Host.Frame ();
	}

	/// <summary>Presses a button of the scene; false for one it lacks.</summary>
	public virtual bool Press (string button, string value)
	{
		return false;
	}

	/// <summary>Prints what the scene shows.</summary>
	public abstract void Print ();

	protected int Option (string name, int fallback)
	{
		string value;
		return Options.TryGetValue (name, out value) ? int.Parse (value) : fallback;
	}

	/// <summary>Saves the fighters chosen on the command line, as the choosing screen would.</summary>
	protected void SaveChoice (params string[] keys)
	{
		foreach (string key in keys) {
			string value;
			if (Options.TryGetValue (key, out value)) {
				PlayerPrefs.SetInt (key, int.Parse (value));
			}
		}
	}

	/// <summary>A new object of the scene, under parent if one is given.</summary>
	protected static GameObject Obj (string name, GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		return go;
	}

	/// <summary>A UI text label.</summary>
	protected static Text Label (string name, GameObject parent = null)
	{
		return Obj (name, parent).AddComponent<Text> ();
	}
}
