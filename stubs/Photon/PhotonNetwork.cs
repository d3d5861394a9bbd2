// A plain stand-in for Photon's client and server. The server runs in this process: it keeps the
// rooms, and the other players are played by the host through PhotonServer. What the service
// answers reaches every behaviour of the scene as a message on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ClientState
{
	Disconnected,
	ConnectingToMaster,
	ConnectedToMaster,
	JoinedLobby,
	Joining,
	Joined
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient,
	AllBuffered,
	OthersBuffered
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby ();
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsVisible = true;
}

/// <summary>A room as the server lists it.</summary>
public class RoomInfo
{
	public string name { get; internal set; }
	public bool visible { get; internal set; }
	public int maxPlayers { get; internal set; }

	/// <summary>The player who made it, who is its master client while in it.</summary>
	internal int master;
	internal readonly List<int> players = new List<int> ();

	public int playerCount {
		get { return players.Count; }
	}

	/// <summary>What its players made with PhotonNetwork.Instantiate, sent to whoever joins.</summary>
	internal readonly List<KeyValuePair<int, Spawn>> spawned = new List<KeyValuePair<int, Spawn>> ();

	internal struct Spawn
	{
		public string prefab;
		public Vector3 position;
		public Quaternion rotation;
	}
}

/// <summary>The networked identity of an object: who owns it, and the remote calls it carries.</summary>
public class PhotonView : MonoBehaviour
{
	/// <summary>The player who made the object; 0 for an object of the scene.</summary>
	public int ownerId;

	/// <summary>This player's object: made here, or an object of the scene.</summary>
	public bool isMine {
		get { return ownerId == 0 || ownerId == PhotonNetwork.LocalPlayer; }
	}

	/// <summary>Calls the [PunRPC] method of that name on this object's behaviours with the given
	/// arguments (null means none). The other players' copies are played by the host, so a call for
	/// all runs here and one for the others runs nowhere.</summary>
	public void RPC (string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) {
			return;
		}
		if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) {
			return;
		}
		Host.SendMarked (gameObject, typeof(PunRPC), methodName, parameters ?? new object[0]);
	}
}

public static class PhotonNetwork
{
	/// <summary>The number of the player who plays here; the others are 2 and up.</summary>
	public const int LocalPlayer = 1;

	static ClientState state = ClientState.Disconnected;
	static RoomInfo room;
	static readonly List<GameObject> made = new List<GameObject> ();

	public static ClientState connectionStateDetailed {
		get { return state; }
	}

	public static bool isMasterClient {
		get { return room != null && room.master == LocalPlayer; }
	}

	internal static RoomInfo Room {
		get { return room; }
	}

	/// <summary>The answer of the service, which arrives on the next frame.</summary>
	static void Answer (ClientState next, params string[] messages)
	{
		Host.NextFrame (() => {
			state = next;
			foreach (string message in messages) {
				Host.Broadcast (message);
			}
		});
	}

	public static bool ConnectUsingSettings (string gameVersion)
	{
		if (state != ClientState.Disconnected) {
			return false;
		}
		state = ClientState.ConnectingToMaster;
		Answer (ClientState.ConnectedToMaster, "OnConnectedToMaster");
		return true;
	}

	public static bool JoinLobby ()
	{
		return JoinLobby (TypedLobby.Default);
	}

	/// <summary>The lobby lists the rooms; it can be joined once connected, outside a room.</summary>
	public static bool JoinLobby (TypedLobby lobby)
	{
		if (state != ClientState.ConnectedToMaster) {
			return false;
		}
		Answer (ClientState.JoinedLobby, "OnJoinedLobby");
		return true;
	}

	public static bool LeaveLobby ()
	{
		if (state != ClientState.JoinedLobby) {
			return false;
		}
		state = ClientState.ConnectedToMaster;
		return true;
	}

	/// <summary>The visible rooms, as the lobby lists them; none outside the lobby.</summary>
	public static RoomInfo[] GetRoomList ()
	{
		if (state != ClientState.JoinedLobby) {
			return new RoomInfo[0];
		}
		return PhotonServer.Rooms.FindAll (r => r.visible).ToArray ();
	}

	static bool CanEnter ()
	{
		return state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby;
	}

	/// <summary>Asks the server for a new room and enters it. A room without a name gets one from
	/// the server; a name already taken fails.</summary>
	public static bool CreateRoom (string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!CanEnter ()) {
			return false;
		}
		state = ClientState.Joining;
		RoomInfo made = PhotonServer.Open (roomName, roomOptions ?? new RoomOptions (), LocalPlayer);
		if (made == null) {
			Answer (ClientState.ConnectedToMaster, "OnPhotonCreateRoomFailed");
		} else {
			Enter (made, "OnCreatedRoom", "OnJoinedRoom");
		}
		return true;
	}

	public static bool JoinRoom (string roomName)
	{
		return Join (r => r.name == roomName, "OnPhotonJoinRoomFailed");
	}

	public static bool JoinRandomRoom ()
	{
		return Join (r => r.visible, "OnPhotonRandomJoinFailed");
	}

	/// <summary>Enters the first room that matches and has a free place, or answers that it failed.</summary>
	static bool Join (Predicate<RoomInfo> match, string failed)
	{
		if (!CanEnter ()) {
			return false;
		}
		RoomInfo found = PhotonServer.Rooms.Find (r => match (r) && r.playerCount < r.maxPlayers);
		state = ClientState.Joining;
		if (found == null) {
			Answer (ClientState.ConnectedToMaster, failed);
		} else {
			Enter (found, "OnJoinedRoom");
		}
		return true;
	}

	/// <summary>This player takes a place in the room; on the next frame what the others made there
	/// arrives, then the answer.</summary>
	static void Enter (RoomInfo r, params string[] messages)
	{
		r.players.Add (LocalPlayer);
		Host.NextFrame (() => {
			room = r;
			foreach (KeyValuePair<int, RoomInfo.Spawn> s in r.spawned) {
				Copy (s.Key, s.Value);
			}
		});
		Answer (ClientState.Joined, messages);
	}

	/// <summary>Leaves the room: the server drops this player, and the room's objects leave the scene.</summary>
	public static bool LeaveRoom ()
	{
		if (room == null) {
			return false;
		}
		PhotonServer.Leave (room, LocalPlayer);
		room = null;
		foreach (GameObject go in made) {
			UnityEngine.Object.Destroy (go);
		}
		made.Clear ();
		state = ClientState.ConnectedToMaster;
		Answer (ClientState.ConnectedToMaster, "OnLeftRoom", "OnConnectedToMaster");
		return true;
	}

	/// <summary>Copies the prefab of that name from Resources for this player; the room's other
	/// players get it too.</summary>
	public static GameObject Instantiate (string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		if (room == null) {
			return null;
		}
		RoomInfo.Spawn s = new RoomInfo.Spawn { prefab = prefabName, position = position, rotation = rotation };
		room.spawned.Add (new KeyValuePair<int, RoomInfo.Spawn> (LocalPlayer, s));
		return Copy (LocalPlayer, s);
	}

	internal static GameObject Copy (int owner, RoomInfo.Spawn s)
	{
		GameObject prefab = Resources.Load (s.prefab) as GameObject;
		if (prefab == null) {
			Debug.Log ("PhotonNetwork.Instantiate: no prefab named " + s.prefab + " in Resources");
			return null;
		}
		GameObject copy = UnityEngine.Object.Instantiate (prefab, s.position, s.rotation);
		foreach (PhotonView view in copy.GetComponentsInChildren<PhotonView> ()) {
			view.ownerId = owner;
		}
		made.Add (copy);
		return copy;
	}

	internal static void Reset ()
	{
		state = ClientState.Disconnected;
		room = null;
		made.Clear ();
	}
}

/// <summary>
/// Host: the stand-in's server, with the rooms, and the other players, whom the host plays.
/// </summary>
public static class PhotonServer
{
	/// <summary>The rooms that the server keeps.</summary>
	public static readonly List<RoomInfo> Rooms = new List<RoomInfo> ();
	static int players = PhotonNetwork.LocalPlayer;
	static int names;

	/// <summary>Forgets the rooms and the connection, as a new run of the game.</summary>
	public static void Reset ()
	{
		Rooms.Clear ();
		PhotonNetwork.Reset ();
	}

	internal static RoomInfo Open (string name, RoomOptions options, int player)
	{
		if (string.IsNullOrEmpty (name)) {
			name = "Room " + (++names);
		}
		if (Rooms.Exists (r => r.name == name)) {
			return null;
		}
		RoomInfo room = new RoomInfo { name = name, visible = options.IsVisible, maxPlayers = options.MaxPlayers == 0 ? 255 : options.MaxPlayers, master = player };
		Rooms.Add (room);
		return room;
	}

	internal static void Leave (RoomInfo room, int player)
	{
		room.players.Remove (player);
		room.spawned.RemoveAll (s => s.Key == player);
		if (room.playerCount == 0) {
			Rooms.Remove (room);
		} else if (room.master == player) {
			room.master = room.players [0];
		}
	}

	/// <summary>Another player opens a room and waits in it; it returns that player's number.</summary>
	public static int OpenRoom (string name, int maxPlayers = 2, bool visible = true)
	{
		int player = ++players;
		RoomInfo room = Open (name, new RoomOptions { MaxPlayers = (byte)maxPlayers, IsVisible = visible }, player);
		room.players.Add (player);
		return player;
	}

	/// <summary>Another player joins the room this player is in; it returns that player's number, or
	/// 0 when this player is in no room or the room is full.</summary>
	public static int JoinLocalRoom ()
	{
		RoomInfo room = PhotonNetwork.Room;
		if (room == null || room.playerCount >= room.maxPlayers) {
			return 0;
		}
		int player = ++players;
		room.players.Add (player);
		return player;
	}

	/// <summary>That player makes a copy of the prefab of that name, as its own PhotonNetwork.Instantiate
	/// would; it reaches this player's scene if this player is in that room.</summary>
	public static GameObject Instantiate (int player, string prefabName, Vector3 position)
	{
		RoomInfo room = Rooms.Find (r => r.players.Contains (player));
		RoomInfo.Spawn s = new RoomInfo.Spawn { prefab = prefabName, position = position, rotation = Quaternion.identity };
		room.spawned.Add (new KeyValuePair<int, RoomInfo.Spawn> (player, s));
		return room == PhotonNetwork.Room ? PhotonNetwork.Copy (player, s) : null;
	}
}

namespace Photon
{
	/// <summary>Named only in a using.</summary>
	public class PunBehaviour
	{
	}
}

namespace ExitGames.Client.Photon
{
	/// <summary>Named only in a using.</summary>
	public class PhotonPeer
	{
	}
}
