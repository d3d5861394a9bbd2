using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main menu: Goldd with its gold and bounty labels, and PlayServe, which signs in.</summary>
public class MenuScene : Scene
{
	public Text Gold;
	public Text Bounty;

	public override void Build ()
	{
		GameObject canvas = Obj ("Canvas");
		Gold = Label ("score", canvas);
		Bounty = Label ("wantedd", canvas);
		Goldd goldd = Obj ("Goldd", canvas).AddComponent<Goldd> ();
		goldd.score = Gold.gameObject;
		goldd.wantedd = Bounty.gameObject;
		Obj ("PlayServe").AddComponent<PlayServe> ();
	}

	public override void Print ()
	{
		Console.WriteLine ("gold: " + Gold.text);
		Console.WriteLine ("bounty: " + Bounty.text);
	}
}
