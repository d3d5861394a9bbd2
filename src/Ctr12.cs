/*
 * Drives an on-screen control panel for the InuyaH player. Each frame it shows or hides Chan and
 * b1–b3 from the player's health and cooldown timers, and its public methods pass input on to the
 * matching player actions. Start disables the panel on any instance whose PhotonView is not owned
 * locally.
 */
using UnityEngine;

public class Ctr12 : MonoBehaviour
{
	public InuyaH player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	GameObject En;
	float a, b, c;
	float aMax, bMax, cMax;

	// Use this for initialization
	void Start ()
	{
		// Only the owning client keeps the panel active, because Unity does not run Update on an
		// inactive object.
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}

		player = FindObjectOfType<InuyaH> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}



		if (player == null) {
			player = FindObjectOfType<InuyaH> ();
		}

		// Chan stays hidden while time is paused, while no object tagged "ene" has been found, or
		// once player health reaches zero.
		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		if (player.t1 >= player.max1) {
			
			b1.SetActive (true);
		} else {
			
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			
			b2.SetActive (true);
		} else {
			
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			
			b3.SetActive (true);
		} else {
			
			b3.SetActive (false);
		}

	}

	public void cLeft ()
	{
		player.Left ();

	}

	public void cRight ()
	{
		player.Right ();
	}

	public void cThoi ()
	{
		player.Thooi ();
	}

	public void dJumpp ()
	{
		player.JuMp ();
	}

	public void eAttackkkk ()
	{
		
		player.ATTACKK ();
	}

	public void fHoi ()
	{
		player.HoiSkil ();
	}

	public void gThoiHoi ()
	{
		player.ThoiHoi ();
	}

	public void hSkill1 ()
	{
		player.Skill1 ();
	}

	public void iSkill2 ()
	{
		player.Skill2 ();
	}

	public void kSkill3 ()
	{
		player.Skill3 ();
	}
}
