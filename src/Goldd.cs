/*
 * Loads the saved gold and wanted counts into the shared statics Gold and wan, writing 1000000 and
 * 0 on first run, and saves them back. Update copies the statics into inspector fields but shows
 * the stored PlayerPrefs values, so the labels change only when those keys are written.
 */
using UnityEngine;
using UnityEngine.UI;

public class Goldd : MonoBehaviour {
	public int GoldBegin;
	public static int Gold;
	public static int wan;
	public int vang;
	public int Truynaa;
	public GameObject score;
	public GameObject wantedd;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("golddd") == false) {
			PlayerPrefs.SetInt ("golddd", 1000000);
			Gold = PlayerPrefs.GetInt ("golddd");
		}
		else {
			Gold = PlayerPrefs.GetInt ("golddd");
		}
		if (PlayerPrefs.HasKey ("wantedd") == false) {
			PlayerPrefs.SetInt ("wantedd", 0);
			wan = PlayerPrefs.GetInt ("wantedd");
		}
		else {
			wan = PlayerPrefs.GetInt ("wantedd");
		}
		PlayerPrefs.SetInt ("golddd", Gold);
		PlayerPrefs.SetInt ("wantedd", wan);
	}
	
	// Update is called once per frame
	void Update () {
		vang = Gold;
		Truynaa = wan;
	score.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("golddd") + " K";
		wantedd.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("wantedd");
	}	
}
