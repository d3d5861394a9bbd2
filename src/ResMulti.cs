using UnityEngine;

public class ResMulti : MonoBehaviour {
	public GameObject Hwin;
	public GameObject Jwin;
	public GameObject thoat;
	public int h;
	public GameObject plaa;
	public GameObject open;
	// Update is called once per frame
	void Update () {
		// Both fighters are looked up by tag every frame; nothing is checked until both have been
		// spawned.
		plaa = GameObject.FindGameObjectWithTag ("pla");
		open = GameObject.FindGameObjectWithTag ("ene");
		if (plaa == null || open == null) {
			return;
		}
		if (open.GetComponent<Animator>().GetBool("chet") == true || plaa.GetComponent<Animator>().GetBool("chet") == true) {
		
			KetThuc ();
		}
	}
	/// <summary>
	/// If both fighters are down at once, both win panels are shown.
	/// </summary>
	public void KetThuc()
	{
		if (open.GetComponent<Animator> ().GetBool ("chet") == true) {
			Hwin.SetActive (true);
			thoat.SetActive (true);

		}
		if (plaa.GetComponent<Animator> ().GetBool ("chet") == true) {
			Jwin.SetActive (true);
			thoat.SetActive (true);

		}
	}
}
