using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Versus: the fight scene's side (the chosen fighter and its computer allies) against a computer
/// opponent, --opponent=N as numbered in start/Fighters.cs. It adds the other side's health bar
/// HealthEne, HuyDk, and EndFight with its exit panel. --health=N sets both bars' full health
/// (100 by default).
/// </summary>
public class VersusScene : FightScene
{
	public HealthEne EnemyBar;
	public GameObject Ender;
	public GameObject Exit;
	GameObject opponent;

	public override void Build ()
	{
		base.Build ();
		EnemyBar = Bar<HealthEne> ("HealthEne", Option ("health", 100));
		Ender = Obj ("HuyDk");
		Ender.AddComponent<HuyDk> ();
		EndFight end = Obj ("EndFight").AddComponent<EndFight> ();
		Exit = Obj ("exit panel", end.gameObject);
		Exit.SetActive (false);
		end.thoat = Exit;
		Type type = Fighters.Opponent (Option ("opponent", 1));
		if (type == null) {
			throw new ArgumentException ("no computer opponent numbered " + Option ("opponent", 1));
		}
		opponent = Prefabs.Fighter (type, false, Option ("opponent", 1));
	}

	/// <summary>The opponent comes once the fighter is there, 0.5 s in, a few steps away.</summary>
	public override void Settle ()
	{
		Host.Run (0.5f);
		UnityEngine.Object.Instantiate (opponent, new Vector3 (4, -2, 0), Quaternion.identity);
		Host.Run (2);
	}

	public override void Print ()
	{
		base.Print ();
		PrintSide ("ene");
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  health of the other side {0:F1} (bar {1:F2})", HealthEne.Mau, EnemyBar.transform.localScale.x));
		if (!Ender) {
			Console.WriteLine ("  HuyDk has removed its object");
		}
		if (Exit.activeInHierarchy) {
			Console.WriteLine ("  the exit panel shows");
		}
	}
}
