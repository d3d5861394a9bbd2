/*
 * Connects to Photon, lists the open rooms as buttons, and creates or joins a two-player room.
 * Once a room is joined, the creator and the joiner each spawn a different fighter prefab and
 * control prefab, picked from the arrays by the saved choice k.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerNetwork : MonoBehaviour
{
	public GameObject TenRoom;
	public string roomNamee;
	private RoomInfo[] hostList;
	public bool InGame = false;
	private float width;
	private float height;
	public Vector2 scrollPosition = new Vector2(0, 0);
	public GameObject Canv;
	public Transform h;
	public Transform j;
	public string[] pla;
	public string[] ene;
	public string[] cont;
	public string[] cont1;

	public int k;
	// Use this for initialization
	void Start ()
	{
		print("Connecting to server ...");
		PhotonNetwork.ConnectUsingSettings("0.0.0");
		PhotonNetwork.JoinLobby();
		InGame = false;
		// k picks the prefabs as k-1 in OnJoinedRoom, so the saved value must run from 1 to the
		// length of pla, ene, cont and cont1.
		k = PlayerPrefs.GetInt ("pla1");
	}

	void Update()
	{
		width = Screen.width;
		height = Screen.height;  
		// CreateRoomm uses this name, which is copied from the text field on every frame.
		roomNamee = TenRoom.GetComponent<Text> ().text.ToString ();
	}

	void OnGUI()
	{
		if (hostList != null && InGame==false)
		{
			// The view covers the right third of the screen, shifted left by an eighth. At
			// 1920x1080 it starts at x 1040 and is 640 by 945. With 5 rooms the content is
			// 5*135+100 = 775 high.
			scrollPosition = GUI.BeginScrollView(new Rect(2*width/3-width/8,10, width/3, height*7/8), scrollPosition, new Rect(0, 0,width/3, hostList.Length * height/8+100));

			for (int i = 0; i < hostList.Length; i++)
			{
				// Only visible rooms with fewer than two players get a button. Each button keeps
				// its row i, so skipped rooms leave gaps.
				if(hostList[i].visible && hostList[i].playerCount < 2)
				if (GUI.Button(new Rect(0, i * height/8, width/3.5f, height/8),  hostList[i].name))
					{
						PhotonNetwork.JoinRoom(hostList[i].name);
					}
			}
			GUI.EndScrollView();
		}
	}
	public void CreateRoomm()
	{
		RoomOptions roomOptions = new RoomOptions () { MaxPlayers = 2, IsVisible = true };
		// CreateRoom is sent before the name is checked. The checks only choose the log line and
		// whether InGame hides the room list.
		if (PhotonNetwork.CreateRoom (roomNamee, roomOptions, TypedLobby.Default) && roomNamee != null && roomNamee != string.Empty)
		{
			print ("Create room success ...");
			InGame = true;
		}
		else
		{
			print("Create room failed ...");
		}
	}

	void OnCreatedRoom()
	{
		print ("room was created ...");

	}

	public void RefreshHost()
	{
		hostList = PhotonNetwork.GetRoomList();
		if (hostList == null || hostList.Length == 0)
		{
			print("no room");
		}
	}
	public void JoinRandomm()
	{
		// Only RefreshHost sets hostList. Until it has run this logs instead; after it has run,
		// even an empty array lets the random join go ahead.
		if (hostList != null)
		{
			PhotonNetwork.JoinRandomRoom();
		}
		else
		{
			print ("there's no rooms ...");
		}
	}

	void OnConnectedToMaster()
	{
		print("connected to master ...");
		PhotonNetwork.JoinLobby(TypedLobby.Default);
	}
	void OnJoinedLobby()
	{
		print("join lobby");
	}

	void OnJoinedRoom()
	{
		print ("go game ...");


		// The master client, here the room's creator, spawns pla and cont at h. The joiner spawns
		// ene and cont1 at j, and sets InGame so the room list stops drawing.
		if (PhotonNetwork.isMasterClient) {
			PhotonNetwork.Instantiate (pla [k-1], h.transform.position, Quaternion.identity, 0);
			PhotonNetwork.Instantiate (cont [k-1], Canv.transform.position, Quaternion.identity, 0);
		} else {
			PhotonNetwork.Instantiate (ene [k-1], j.transform.position, Quaternion.identity, 0);
			PhotonNetwork.Instantiate (cont1 [k-1], Canv.transform.position, Quaternion.identity, 0);
			InGame = true;
		}
		Canv.SetActive (false);
	}
	public void OutRoom()
	{
		// Leaves the room first, then the lobby.
		PhotonNetwork.LeaveRoom ();
		PhotonNetwork.LeaveLobby ();
	}
}
