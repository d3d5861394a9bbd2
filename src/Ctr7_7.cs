/*
 * Same owner-only control panel as Ctr7 but bound to a YusukeJ. Chan shows while time runs and
 * player.mau is above zero, with no check for an "ene" object, and b1 to b3 show once each
 * cooldown t reaches its max. The public methods pass button presses to the player.
 */
using UnityEngine;

public class Ctr7_7 : MonoBehaviour {
	public YusukeJ player;
	public GameObject b1, b2,b3,Chan;
	float a, b, c, aMax, bMax, cMax;
	void Start(){
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<YusukeJ> ();
	}
	void Update(){
		// FindObjectOfType is retried every frame while player is null, so the panel binds once a
		// YusukeJ exists.
		if (player == null) {
			player = FindObjectOfType<YusukeJ> ();
		}
		if (Time.timeScale == 0 || player.mau <= 0) {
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
	//Chay
	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	//Nhay
	public void dJumpp(){
		player.JuMp ();
	}
	//Danh
	public void eAttackkkk(){
		player.ATTACKK ();
	}
	//Hoi skill
	public void fHoi(){
		player.HoiSkil ();
	}
	//thooi hoi
	public void gThoiHoi(){
		player.ThoiHoi ();
	}
	//Skill1
	public void hSkill1(){
		player.Skill1 ();
	}
	//Skill2
	public void iSkill2(){
		player.Skill2 ();
	}
	//Skill3
	public void kSkill3(){
		player.Skill3 ();
	}
}
