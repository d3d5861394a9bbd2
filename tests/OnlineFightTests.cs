/*
 * Plays two-player rooms from one side at a time: Room opens the online scene for pair n and
 * either creates a room and has the second player arrive or joins a listed room. This side's
 * controls are pressed directly and the other side's through the "other" button. Fighters gives
 * each pair's host and joiner fighter and panel types, PhotonView.isMine tells which fighter is
 * local, and health is the mau field read by reflection. Beat repeats approach and attack until
 * the loser's chet turns true.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OnlineFightTests
{
	public static IEnumerable<object[]> Pairs ()
	{
		// Pairs run from 1 through OnlineScene.Pairs inclusive.
		for (int n = 1; n <= OnlineScene.Pairs; n++) {
			yield return new object[] { n };
		}
	}

	/// <summary>A room of two with this player as the host (creator) or the joiner of pair n.</summary>
	static OnlineScene Room (int n, bool host, params string[] options)
	{
		List<string> args = new List<string> { "--pla1=" + n };
		args.AddRange (options);
		OnlineScene scene = (OnlineScene)StartRun.Open ("online", args.ToArray ());
		// The host names and creates the room, then arrive brings in the second player; the joiner
		// opens Den and must refresh the list before its join button exists.
		if (host) {
			scene.Press ("name", "Arena");
			scene.Press ("create", null);
			scene.Press ("arrive", null);
		} else {
			scene.Press ("open", "Den");
			scene.Press ("refresh", null);
			scene.Press ("join", "Den");
		}
		return scene;
	}

	static MonoBehaviour Fighter (System.Type type)
	{
		return (MonoBehaviour)Object.FindObjectOfType (type);
	}

	[Theory]
	[MemberData (nameof (Pairs))]
	public void EveryOnlinePairPlaysFromItsPanelAndItsBarFollowsItsHealth (int n)
	{
		// Each pair is played from both sides, so every fighter, panel and bar of the pair is
		// checked.
		foreach (bool host in new[] { true, false }) {
			OnlineScene scene = Room (n, host);
			MonoBehaviour mine = Fighter (host ? Fighters.Host (n) : Fighters.Joiner (n));
			MonoBehaviour theirs = Fighter (host ? Fighters.Joiner (n) : Fighters.Host (n));
			Assert.True (mine.GetComponent<PhotonView> ().isMine);
			Assert.False (theirs.GetComponent<PhotonView> ().isMine);
			Assert.NotNull (scene.Panel ());
			// Only this side's panel type may exist in the scene.
			Assert.False (Object.FindObjectOfType (host ? Fighters.JoinerPanel (n) : Fighters.HostPanel (n)), "the other player's panel stays on its side");

			float x = mine.transform.position.x;
			string toward = host ? "right" : "left";
			// The host presses right and the joiner left, which brings the fighters close enough
			// for the attack below to land.
			scene.Press (toward, null);
			Host.Run (0.1f);
			Assert.True (host ? mine.transform.position.x > x + 0.5f : mine.transform.position.x < x - 0.5f, "a press moves the fighter");
			Host.Run (1);
			scene.Press ("stop", null);
			scene.Press ("attack", null);
			Host.Run (0.5f);
			// Bars holds the host's bar at 0 and the joiner's at 1.
			GameObject theirBar = scene.Bars [host ? 1 : 0];
			Assert.True ((float)StartRun.Field (theirs, "mau") < 100, "a hit hurts the other player's fighter");
			// The bar's x scale is health over 100, e.g. mau 85 gives 0.85, within 0.01.
			Assert.Equal ((float)StartRun.Field (theirs, "mau") / 100, theirBar.transform.localScale.x, 0.01f);

			Host.Run (2);
			// The other side walks toward this fighter, the direction taken from the current
			// positions.
			scene.Press ("other", mine.transform.position.x > theirs.transform.position.x ? "right" : "left");
			Host.Run (1);
			scene.Press ("other", "stop");
			scene.Press ("other", "attack");
			Host.Run (0.5f);
			GameObject myBar = scene.Bars [host ? 0 : 1];
			Assert.True ((float)StartRun.Field (mine, "mau") < 100, "the other player's hit hurts this fighter");
			Assert.Equal ((float)StartRun.Field (mine, "mau") / 100, myBar.transform.localScale.x, 0.01f);
		}
	}

	/// <summary>One side presses toward the other and attacks every 0.6 s until the other falls.</summary>
	static void Beat (OnlineScene scene, MonoBehaviour winner, MonoBehaviour loser, bool local)
	{
		// Stops once chet is true or after 200 rounds, about 120 s of play at 0.6 s a round.
		for (int i = 0; i < 200 && !(bool)StartRun.Field (loser, "chet"); i++) {
			string toward = loser.transform.position.x > winner.transform.position.x ? "right" : "left";
			foreach (string button in new[] { toward, "stop", "attack" }) {
				// Local presses act for this side; "other" presses act for the remote fighter.
				if (local) {
					scene.Press (button, null);
				} else {
					scene.Press ("other", button);
				}
			}
			Host.Run (0.6f);
		}
	}

	[Fact]
	public void ResMultiShowsTheWinnersPanelAndTheExitWhenAFighterFalls ()
	{
		// --health=10 keeps the fight short.
		OnlineScene scene = Room (1, true, "--health=10");
		Beat (scene, Fighter (typeof(ErenH)), Fighter (typeof(ErenJ)), true);
		// One more frame lets the result panel show the fall.
		Host.Frame ();
		Assert.True (scene.Result.Hwin.activeSelf && scene.Result.thoat.activeSelf);
		Assert.False (scene.Result.Jwin.activeSelf);

		// A new room where the joiner's side wins checks the opposite panel.
		scene = Room (1, true, "--health=10");
		Beat (scene, Fighter (typeof(ErenJ)), Fighter (typeof(ErenH)), false);
		Host.Frame ();
		Assert.True (scene.Result.Jwin.activeSelf && scene.Result.thoat.activeSelf);
		Assert.False (scene.Result.Hwin.activeSelf);
	}

	[Fact]
	public void PauMultiShowsAndHidesThePauseMenuLoadsTheMenuTogglesTheSoundAndOpensThePage ()
	{
		OnlineScene scene = Room (1, true);
		scene.Press ("pause", null);
		Assert.True (scene.Pause.PauMeenu.activeSelf);
		scene.Press ("resume", null);
		Assert.False (scene.Pause.PauMeenu.activeSelf);
		// Each sound press toggles the volume between 0 and 1.
		scene.Press ("sound", null);
		Assert.Equal (0, AudioListener.volume);
		scene.Press ("sound", null);
		Assert.Equal (1, AudioListener.volume);
		// menu must load the menu scene, and page must record an opened address.
		scene.Press ("menu", null);
		Assert.Equal ("menu", scene.Loaded);
		scene.Press ("page", null);
		Assert.Equal ("https://studio-page.example/", Application.OpenedURLs [Application.OpenedURLs.Count - 1]);
	}
}
