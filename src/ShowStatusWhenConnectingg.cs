/*
 * Draws a centred 400 by 100 box with an animated Connecting label and Photon's detailed
 * connection state, using Skin when set. The first custom style of the active skin must exist. The
 * first GUI pass after a room is joined disables the component.
 */
using UnityEngine;

public class ShowStatusWhenConnectingg : MonoBehaviour
{
	// The GUI skin asset to create style from
	public GUISkin Skin;
	public bool vo;
	void Start()
	{
		vo = false;
	}
	void OnGUI()
	{
		
		// If there is a skin, use it
		if (Skin != null)
		{
			GUI.skin = Skin;
		}

		float width = 400;
		float height = 100;

		Rect position = new Rect(
			(Screen.width - width) / 2,
			(Screen.height - height) / 2,
			width,
			height
		);

		GUILayout.BeginArea(position, GUI.skin.box);
		GUILayout.Label("Connecting" + GetConnectingDots(), GUI.skin.customStyles [0]);
		GUILayout.Label("Status: " + PhotonNetwork.connectionStateDetailed);
		GUILayout.EndArea();

		// This pass has already drawn the box; disabling stops the passes after it.
		if (vo == true) {
			this.enabled = false;
		}
	}
	void OnJoinedRoom()
	{
		vo = true;
	}

	string GetConnectingDots()
	{
		string text = string.Empty;
		// Cycles through 0 to 3 dots at three steps per second. At 1.5 s, 4.5 % 4 = 0.5, which
		// floors to 0 dots; at 2 s, 6 % 4 = 2, giving 2 dots.
		int dotAmount = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3 % 4);

		for (int i = 0; i < dotAmount; i++)
		{
			text += " .";
		}

		return text;

	}
}
