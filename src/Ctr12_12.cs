/*
 * Plays the same control-panel role as Ctr12 but is bound to an InuyaJ player and has no enemy
 * lookup. Start keeps the panel active only for the owning PhotonView, Update toggles Chan and
 * b1–b3 from the player's health and timers, and the public methods forward input to the player.
 */
using UnityEngine;

public class Ctr12_12 : MonoBehaviour
{
	public InuyaJ player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;

	float a, b, c;
	float aMax, bMax, cMax;

	// Use this for initialization
	void Start ()
	{
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}

		player = FindObjectOfType<InuyaJ> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (player == null) {
			player = FindObjectOfType<InuyaJ> ();
		}

		// Chan depends only on the pause state and the player's health here.
		if (Time.timeScale == 0 || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// Each b object appears once its timer reaches the matching max: for example, t1 = 3 with
		// max1 = 3 shows b1.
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
