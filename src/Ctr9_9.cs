/*
 * Owner-only touch panel bound to a SasukeJ fighter. Each frame it toggles the panel Chan and the
 * markers b1 to b3 from the fighter's fields. Each public method forwards one button press to the
 * matching fighter method.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr9_9 : MonoBehaviour {
	public SasukeJ player;
	public GameObject b1,b2,b3;
	public GameObject Chan;
	float a,b,c;
	float aMax, bMax,cMax;


	// Use this for initialization
	void Start () {

		if (GetComponent<PhotonView> ().isMine) {

			gameObject.SetActive (true);
		} else {

			gameObject.SetActive (false);
		}

		player = FindObjectOfType<SasukeJ> ();

	}

	// Update is called once per frame

	void Update () {
		if (player == null) {
			player = FindObjectOfType<SasukeJ> ();

		}
		// Unlike the SasukeH panel, this one needs no object tagged "ene"; Chan is hidden only by
		// a paused timeScale or by mau at or below zero.
		if (Time.timeScale == 0||player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);

		}

		// b1 to b3 compare t1 to t3 against max1 to max3, and each marker shows from the moment
		// its timer reaches its limit.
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

	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}

	public void dJumpp(){
		player.JuMp ();
	}

	public void eAttackkkk(){
		
		player.ATTACKK ();

	}
	public void fHoi(){
		player.HoiSkil ();

	}
	public void gThoiHoi(){
		player.ThoiHoi ();

	}
	public void hSkill1(){
		player.Skill1 ();
	}
	public void iSkill2(){
		player.Skill2 ();
	}
	public void kSkill3(){
		player.Skill3 ();
	}
}
