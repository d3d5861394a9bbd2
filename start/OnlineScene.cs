using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The online game: PlayerNetwork with its room name field TenRoom, its canvas and the spawn points
/// h and j, ShowStatusWhenConnectingg, and in the room the health bars tagged "Mau" and "Mau1",
/// ResMulti and PauMulti. The prefabs that PlayerNetwork names (pla, ene, cont, cont1 for fighters
/// 1-35) are in Resources. The other player is played here through the Photon stand-in's server,
/// with fighter --other=N (the same as --pla1 by default). --health=N is the fighters' full health.
/// </summary>
public class OnlineScene : Scene
{
	public const int Pairs = 35;
	public PlayerNetwork Network;
	public ShowStatusWhenConnectingg Status;
	public Text RoomName;
	public GameObject[] Bars;
	public ResMulti Result;
	public PauMulti Pause;
	public string Loaded;
	int other;

	public override void Build ()
	{
		PhotonServer.Reset ();
		SaveChoice ("pla1");
		other = Option ("other", PlayerPrefs.GetInt ("pla1"));
		FightScene.Ground ();
		Network = Obj ("PlayerNetwork").AddComponent<PlayerNetwork> ();
		Network.Canv = Obj ("Canvas");
		RoomName = Label ("TenRoom", Network.Canv);
		Network.TenRoom = RoomName.gameObject;
		Network.h = Obj ("h").transform;
		Network.h.position = new Vector3 (-4, -2, 0);
		Network.j = Obj ("j").transform;
		Network.j.position = new Vector3 (4, -2, 0);
		Network.pla = new string[Pairs];
		Network.ene = new string[Pairs];
		Network.cont = new string[Pairs];
		Network.cont1 = new string[Pairs];
		for (int n = 1; n <= Pairs; n++) {
			Network.pla [n - 1] = Add (Prefabs.Fighter (Fighters.Host (n), true, n));
			Network.ene [n - 1] = Add (Prefabs.Fighter (Fighters.Joiner (n), false, n));
			Network.cont [n - 1] = Add (Prefabs.Panel (Fighters.HostPanel (n)));
			Network.cont1 [n - 1] = Add (Prefabs.Panel (Fighters.JoinerPanel (n)));
		}
		Obj ("other players").AddComponent<OtherClients> ();
		Status = Obj ("Status").AddComponent<ShowStatusWhenConnectingg> ();
		Bars = new GameObject[2];
		foreach (int i in new[] { 0, 1 }) {
			Bars [i] = Obj (i == 0 ? "Mau" : "Mau1");
			Bars [i].tag = Bars [i].name;
		}
		Result = Obj ("ResMulti").AddComponent<ResMulti> ();
		Result.Hwin = Hidden ("Hwin", Result.gameObject);
		Result.Jwin = Hidden ("Jwin", Result.gameObject);
		Result.thoat = Hidden ("thoat", Result.gameObject);
		GameObject pause = Obj ("PauMulti");
		pause.AddComponent<NetworkView> ();
		Pause = pause.AddComponent<PauMulti> ();
		Pause.tenn = "menu";
		Pause.PauMeenu = Hidden ("pause panel", pause);
		SceneManager.Loader = name => {
			Loaded = name;
			Console.WriteLine ("load scene " + name);
		};
	}

	/// <summary>Puts a networked prefab in Resources under its name; a fighter's full health is
	/// --health=N (100 by default).</summary>
	string Add (GameObject prefab)
	{
		prefab.AddComponent<PhotonView> ();
		MonoBehaviour script = prefab.GetComponent<Rigidbody2D> () == null ? null : FightScene.FighterScript (prefab);
		if (script != null) {
			script.GetType ().GetField ("MauMax").SetValue (script, (float)Option ("health", 100));
		}
		Resources.Add (prefab.name, prefab);
		return prefab.name;
	}

	static GameObject Hidden (string name, GameObject parent)
	{
		GameObject go = Obj (name, parent);
		go.SetActive (false);
		return go;
	}

	/// <summary>Connecting and joining the lobby take a frame each.</summary>
	public override void Settle ()
	{
		Host.Run (0.1f);
	}

	/// <summary>Lobby commands: name=TEXT types the room name, create, refresh, join=NAME (the room's
	/// button), random, leave. The other player: open=NAME opens a room with its fighter, arrive joins
	/// this player's room with it. In the room: the panel's buttons, and pause, resume, menu, sound,
	/// page on PauMulti. Each runs two frames, so that the service's answer arrives.</summary>
	public override bool Press (string button, string value)
	{
		switch (button) {
		case "name":
			RoomName.text = value ?? "";
			break;
		case "create":
			Network.CreateRoomm ();
			break;
		case "refresh":
			Network.RefreshHost ();
			break;
		case "join":
			Host.Click (value);
			break;
		case "random":
			Network.JoinRandomm ();
			break;
		case "leave":
			Network.OutRoom ();
			break;
		case "open":
			int opener = PhotonServer.OpenRoom (value);
			PhotonServer.Instantiate (opener, Network.pla [other - 1], Network.h.position);
			PhotonServer.Instantiate (opener, Network.cont [other - 1], Network.Canv.transform.position);
			break;
		case "arrive":
			int joiner = PhotonServer.JoinLocalRoom ();
			if (joiner == 0) {
				Console.WriteLine ("no room of this player's has a free place");
				break;
			}
			PhotonServer.Instantiate (joiner, Network.ene [other - 1], Network.j.position);
			PhotonServer.Instantiate (joiner, Network.cont1 [other - 1], Network.Canv.transform.position);
			break;
		case "other":
			Other (value);
			break;
		case "pause":
			Pause.Dung ();
			break;
		case "resume":
			Pause.Tipp ();
			break;
		case "menu":
			Pause.VeMain ();
			break;
		case "sound":
			Pause.Audioo ();
			break;
		case "page":
			Pause.Likke ();
			break;
		default:
			if (!Prefabs.Buttons.ContainsKey (button)) {
				return false;
			}
			FightScene.PressPanel (Panel (), button);
			return true;
		}
		Host.Frame ();
		Host.Frame ();
		return true;
	}

	/// <summary>The other player presses a button of its panel, as on its own side, where its panel
	/// shows.</summary>
	static void Other (string button)
	{
		string[] target;
		if (button == null || !Prefabs.Buttons.TryGetValue (button, out target)) {
			throw new ArgumentException ("no button " + button);
		}
		foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView> (true)) {
			if (!view.isMine && view.name.StartsWith ("Ctr")) {
				Host.Send (FightScene.FighterScript (view.gameObject), target [1]);
			}
		}
	}

	/// <summary>The other players' clients, which the stand-in plays here. Each frame each sends,
	/// as its fighter does for its own copy, the animation state of its fighter to all (Aniim),
	/// so that this scene's copy shows its attacks and its fall.</summary>
	class OtherClients : MonoBehaviour
	{
		static readonly string[] state = { "ground", "att", "sk1", "sk2", "sk3", "hurt", "die", "hoi", "chet" };
		static readonly string[] super = { "SS", "SSS" };

		void Update ()
		{
			foreach (PhotonView view in FindObjectsOfType<PhotonView> ()) {
				if (view.isMine) {
					continue;
				}
				MonoBehaviour fighter = FightScene.FighterScript (view.gameObject);
				MethodInfo aniim = fighter.GetType ().GetMethod ("Aniim", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (aniim == null) {
					continue;
				}
				List<object> args = new List<object> ();
				foreach (string name in state) {
					args.Add (fighter.GetType ().GetField (name).GetValue (fighter));
				}
				args.Add (Mathf.Abs (view.GetComponent<Rigidbody2D> ().velocity.x));
				for (int i = 0; args.Count < aniim.GetParameters ().Length; i++) {
					args.Add (fighter.GetType ().GetField (super [i]).GetValue (fighter));
				}
				view.RPC ("Aniim", PhotonTargets.AllBuffered, args.ToArray ());
			}
		}
	}

	/// <summary>This player's panel in the room, or null.</summary>
	public MonoBehaviour Panel ()
	{
		foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView> ()) {
			if (view.isMine && view.name.StartsWith ("Ctr")) {
				return FightScene.FighterScript (view.gameObject);
			}
		}
		return null;
	}

	public override void Print ()
	{
		Console.WriteLine ("time " + Time.timeSinceLevelLoad.ToString ("F2", CultureInfo.InvariantCulture) + ", " + PhotonNetwork.connectionStateDetailed + (PhotonNetwork.isMasterClient ? ", master client" : ""));
		if (Status.enabled && Host.Labels.Count > 0) {
			Console.WriteLine ("  status panel: " + string.Join (" | ", Host.Labels));
		}
		if (Host.Buttons.Count > 0) {
			Console.WriteLine ("  room buttons: " + string.Join (", ", Host.Buttons));
		}
		foreach (RoomInfo room in PhotonServer.Rooms) {
			Console.WriteLine ("  room on the server: " + room.name + " (" + room.playerCount + "/" + room.maxPlayers + (room.visible ? "" : ", hidden") + ")");
		}
		foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView> (true)) {
			Console.WriteLine ("  spawned " + view.name + (view.isMine ? " for this player" : " for player " + view.ownerId) + (view.gameObject.activeSelf ? "" : ", hidden"));
		}
		if (PhotonNetwork.connectionStateDetailed != ClientState.Joined) {
			return;
		}
		foreach (string tag in new[] { "pla", "ene" }) {
			GameObject go = GameObject.FindGameObjectWithTag (tag);
			if (go != null) {
				MonoBehaviour fighter = FightScene.FighterScript (go);
				Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  {0}, health {1:F1}", FightScene.Describe (go), fighter.GetType ().GetField ("mau").GetValue (fighter)));
			}
		}
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  bars: Mau {0:F2}, Mau1 {1:F2}", Bars [0].transform.localScale.x, Bars [1].transform.localScale.x));
		FightScene.PrintPanel (Panel ());
		foreach (GameObject shown in new[] { Result.Hwin, Result.Jwin, Result.thoat, Pause.PauMeenu }) {
			if (shown.activeSelf) {
				Console.WriteLine ("  " + shown.name + " shows");
			}
		}
		Console.WriteLine ("  sound volume " + AudioListener.volume + (Loaded == null ? "" : "; scene loaded: " + Loaded));
	}
}
