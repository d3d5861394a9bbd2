using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wanted run: the fight scene's side against the mobs Khong, HaiQuan and HqBan, with the ally
/// Plaayer and Kiemvang with its gold and score labels. A mob whose health is gone pays its gold
/// and bounty into Kiemvang. The exit button (command exit) calls Kiemvang.LuuVang.
/// </summary>
public class WantedScene : FightScene
{
	public Kiemvang Purse;
	public Text Gold;
	public Text Score;

	/// <summary>Each mob's gold, bounty and place.</summary>
	static readonly object[][] mobs = {
		new object[] { typeof(Khong), 5, 1, 8f },
		new object[] { typeof(HaiQuan), 10, 2, -8f },
		new object[] { typeof(HqBan), 20, 5, 14f },
	};

	public override void Build ()
	{
		base.Build ();
		GameObject canvas = Obj ("Canvas");
		Gold = Label ("score", canvas);
		Score = Label ("diem", canvas);
		Purse = Obj ("Kiemvang", canvas).AddComponent<Kiemvang> ();
		Purse.score = Gold.gameObject;
		Purse.diem = Score.gameObject;
	}

	/// <summary>The ally and the mobs come once the fighter is there, 0.5 s in; the mobs walk at 3.</summary>
	public override void Settle ()
	{
		Host.Run (0.5f);
		UnityEngine.Object.Instantiate (Prefabs.Fighter (typeof(Plaayer), true, 0), new Vector3 (-2, -2, 0), Quaternion.identity);
		foreach (object[] mob in mobs) {
			GameObject prefab = Prefabs.Fighter ((Type)mob [0], false, 0);
			Prefabs.HitBox (prefab, "att", "danh1");
			MonoBehaviour script = (MonoBehaviour)prefab.GetComponent ((Type)mob [0]);
			script.GetType ().GetField ("speed").SetValue (script, 3f);
			script.GetType ().GetField ("gol").SetValue (script, mob [1]);
			script.GetType ().GetField ("bounty").SetValue (script, mob [2]);
			UnityEngine.Object.Instantiate (prefab, new Vector3 ((float)mob [3], -2, 0), Quaternion.identity);
		}
		Host.Run (2);
	}

	public override bool Press (string button, string value)
	{
		if (button != "exit") {
			return base.Press (button, value);
		}
		Purse.LuuVang ();
		Host.Frame ();
		return true;
	}

	public override void Print ()
	{
		base.Print ();
		foreach (object[] mob in mobs) {
			MonoBehaviour script = (MonoBehaviour)UnityEngine.Object.FindObjectOfType ((Type)mob [0]);
			if (script != null) {
				Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  {0} health {1:F1}", Describe (script.gameObject), script.GetType ().GetField ("Mau").GetValue (script)));
			}
		}
		Console.WriteLine ("  gold:" + Gold.text + "  " + Score.text);
	}
}
