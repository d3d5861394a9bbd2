/*
 * Covers the versus and wanted runs: a hit's effect on the opponent, the delay before the exit
 * panel after the player's side falls, and how a wanted run's kills turn into gold and bounty
 * saved for the menu. HealthEne, HealthPla and Kiemvang hold their values in static members the
 * tests read directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The two single-player runs: versus a computer opponent, and the wanted run.</summary>
public class RunTests
{
	[Fact]
	public void AHitHurtsKnocksBackAndDrainsTheOtherSidesHealthAndBar ()
	{
		// --health=20 sets the full health, so the bar scale is Mau/20, e.g. Mau 15 gives 0.75.
		VersusScene scene = (VersusScene)StartRun.Open ("versus", "--pla1=1", "--pla11=0", "--pla111=0", "--opponent=1", "--health=20");
		ErennE opponent = Object.FindObjectOfType<ErennE> ();
		scene.Press ("right", null);
		Host.Run (0.25f);
		scene.Press ("stop", null);
		scene.Press ("attack", null);
		Host.Run (0.1f);
		Assert.True (opponent.hurt);
		// The opponent either moves right, away from the hit, or has already died.
		Assert.True (opponent.GetComponent<Rigidbody2D> ().velocity.x > 0 || opponent.die, "knocked back away from the hit");
		Host.Run (0.5f);
		Assert.True (HealthEne.Mau < 20);
		Assert.Equal (HealthEne.Mau / 20, scene.EnemyBar.transform.localScale.x, 0.01f);
	}

	[Fact]
	public void WhenThePlayersSideFallsHuyDkGoesAndTheExitPanelShowsTwoSecondsLater ()
	{
		VersusScene scene = (VersusScene)StartRun.Open ("versus", "--pla1=1", "--pla11=0", "--pla111=0", "--opponent=1", "--health=20");
		// At most 6000 frames for the opponent to beat a fighter that does nothing.
		for (int i = 0; i < 6000 && HealthPla.Mau > 0; i++) {
			Host.Frame ();
		}
		Assert.True (HealthPla.Mau <= 0, "the opponent beats a fighter that does nothing");
		Host.Frame ();
		Assert.Equal (0, scene.Health.transform.localScale.x);
		Assert.False (scene.Ender);
		// 1.9 s falls short of two seconds and 2.1 s passes them, bracketing the delay.
		Host.Run (1.9f);
		Assert.False (scene.Exit.activeSelf);
		Host.Run (0.2f);
		Assert.True (scene.Exit.activeSelf);
	}

	[Fact]
	public void AMobThatFallsPaysKiemvangAndLuuVangAddsTheRunToTheSavedTotals ()
	{
		string prefs = StartRun.NewPrefs ();
		PlayerPrefs.FilePath = prefs;
		PlayerPrefs.SetInt ("golddd", 1000);
		PlayerPrefs.SetInt ("wantedd", 7);
		// Program.Open is called directly so the prefs written above are used instead of a new
		// file.
		WantedScene scene = (WantedScene)Program.Open ("wanted", "--prefs=" + prefs, "--pla1=31", "--pla11=0", "--pla111=0");
		Pegas pegas = Object.FindObjectOfType<Pegas> ();
		Khong khong = Object.FindObjectOfType<Khong> ();
		HaiQuan haiQuan = Object.FindObjectOfType<HaiQuan> ();
		HqBan hqBan = Object.FindObjectOfType<HqBan> ();
		// A destroyed Unity object tests false, so the loop ends when Khong is gone.
		for (int i = 0; i < 200 && khong; i++) {
			scene.Press (khong.transform.position.x > pegas.transform.position.x ? "right" : "left", null);
			scene.Press ("stop", null);
			scene.Press ("attack", null);
			Host.Run (0.6f);
		}
		Assert.False (khong, "Khong falls");
		// Khong pays 5 gold and 1 bounty; a HaiQuan or HqBan gone by then adds 10 or 20 gold and 2
		// or 5 bounty, e.g. only HaiQuan gone gives 15 and 3.
		int gold = 5 + (haiQuan ? 0 : 10) + (hqBan ? 0 : 20);
		int bounty = 1 + (haiQuan ? 0 : 2) + (hqBan ? 0 : 5);
		Assert.Equal (gold, Kiemvang.va);
		Assert.Equal (bounty, Kiemvang.wan);
		// The display multiplies: 15 gold shows " 120 K" and bounty 3 shows "Score: 30".
		Assert.Equal (" " + gold * 8 + " K", scene.Gold.text);
		Assert.Equal ("Score: " + bounty * 10, scene.Score.text);

		// After exit the menu shows the saved totals plus the run, 1000 + 120 and 7 + 30 in that
		// example.
		scene.Press ("exit", null);
		string menu = StartRun.Run ("menu", "--prefs=" + prefs);
		Assert.Contains ("gold: " + (1000 + gold * 8) + " K", menu);
		Assert.Contains ("bounty: " + (7 + bounty * 10), menu);
	}
}
