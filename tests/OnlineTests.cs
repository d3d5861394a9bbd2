/*
 * Checks the online scene's lobby and room flow against PhotonServer: connecting, creating a room
 * of two, listing and joining rooms by button, leaving, and random joins. Spawned gives the names
 * of PhotonView objects, inactive ones included, that this client owns or doesn't, which is how
 * the tests see what each side spawned.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	static List<string> Spawned (bool mine)
	{
		List<string> names = new List<string> ();
		// The true argument includes inactive objects, so a hidden panel still counts.
		foreach (PhotonView view in Object.FindObjectsOfType<PhotonView> (true)) {
			if (view.isMine == mine) {
				names.Add (view.name);
			}
		}
		return names;
	}

	[Fact]
	public void ConnectsShowsTheStatusUntilARoomIsCreatedAndTheCreatorSpawnsItsFighterAndPanel ()
	{
		OnlineScene scene = (OnlineScene)StartRun.Open ("online", "--pla1=7");
		Assert.Equal (ClientState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		Assert.Contains ("Status: JoinedLobby", Host.Labels);
		scene.Press ("name", "Arena");
		scene.Press ("create", null);
		Assert.True (PhotonNetwork.isMasterClient);
		RoomInfo room = Assert.Single (PhotonServer.Rooms);
		Assert.Equal ("Arena", room.name);
		Assert.Equal (1, room.playerCount);
		Assert.Equal (2, room.maxPlayers);
		Assert.True (scene.Network.InGame);
		// With --pla1=7 the creator owns YusukeH and its panel Ctr7, in that order.
		Assert.Equal (new[] { "YusukeH(Clone)", "Ctr7(Clone)" }, Spawned (true));
		// Once in game the network canvas and the status label are gone.
		Assert.False (scene.Network.Canv.activeSelf);
		Assert.False (scene.Status.enabled);
		Assert.Empty (Host.Labels);

		// arrive brings in the second player, whose fighter and Ctr7_7 panel aren't owned here.
		scene.Press ("arrive", null);
		Assert.Equal (new[] { "YusukeJ(Clone)", "Ctr7_7(Clone)" }, Spawned (false));
	}

	[Fact]
	public void ListsTheRoomsAndJoinsOneByItsButtonThenLeaves ()
	{
		// --other=2 picks the other player's fighter, IchigoH with panel Ctr2.
		OnlineScene scene = (OnlineScene)StartRun.Open ("online", "--pla1=1", "--other=2");
		scene.Press ("open", "Den");
		scene.Press ("open", "Far");
		// No buttons show until refresh fetches the room list.
		Assert.Empty (Host.Buttons);
		scene.Press ("refresh", null);
		Assert.Equal (new[] { "Den", "Far" }, Host.Buttons);
		scene.Press ("join", "Far");
		Assert.Equal (ClientState.Joined, PhotonNetwork.connectionStateDetailed);
		Assert.False (PhotonNetwork.isMasterClient);
		Assert.Equal (2, PhotonServer.Rooms.Find (r => r.name == "Far").playerCount);
		Assert.Equal (new[] { "ErenJ(Clone)", "Ctr1_1(Clone)" }, Spawned (true));
		Assert.Equal (new[] { "IchigoH(Clone)", "Ctr2(Clone)" }, Spawned (false));
		Assert.False (Object.FindObjectOfType<Ctr2> (), "the other player's panel stays only on its side");

		// Leaving returns to the lobby, drops Far to 1 player and removes every networked object.
		scene.Press ("leave", null);
		Assert.Equal (ClientState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		Assert.Equal (1, PhotonServer.Rooms.Find (r => r.name == "Far").playerCount);
		Assert.Empty (Object.FindObjectsOfType<PhotonView> (true));
	}

	[Fact]
	public void ARandomJoinNeedsAFetchedListAndAnEmptyNameFailsThoughTheServerMakesTheRoom ()
	{
		// A random join before refresh finds no rooms and stays in the lobby; with refresh first
		// it joins Den.
		string output = StartRun.Run ("online", "--prefs=" + StartRun.NewPrefs (), "--pla1=1", "open=Den", "random");
		Assert.Contains ("there's no rooms ...", output);
		Assert.Equal (ClientState.JoinedLobby, PhotonNetwork.connectionStateDetailed);
		output = StartRun.Run ("online", "--prefs=" + StartRun.NewPrefs (), "--pla1=1", "open=Den", "refresh", "random");
		Assert.Equal (ClientState.Joined, PhotonNetwork.connectionStateDetailed);
		Assert.Equal (2, PhotonServer.Rooms [0].playerCount);

		// A create with no name prints a failure, yet the server still makes the room and the
		// player stays out of game.
		output = StartRun.Run ("online", "--prefs=" + StartRun.NewPrefs (), "--pla1=1", "create");
		Assert.Contains ("Create room failed ...", output);
		Assert.Contains ("room was created ...", output);
		Assert.False (Object.FindObjectOfType<PlayerNetwork> ().InGame);
		Assert.Single (PhotonServer.Rooms);
	}
}
