/*
 * Runs the owning client's on-screen controls for a YusukeH player. Each frame Chan is shown only
 * while time runs, an "ene"-tagged object exists and player.mau is above zero, and b1 to b3 appear
 * once t1 to t3 reach max1 to max3. The public methods pass button presses straight to the player.
 */
using UnityEngine;

public class Ctr7 : MonoBehaviour {
	public YusukeH player;
	public GameObject b1, b2,b3,Chan;
	GameObject En;
	float a, b, c, aMax, bMax, cMax;
	void Start(){
		// Copies not owned by this client deactivate themselves here, so only the owner's copy
		// updates and takes input.
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<YusukeH> ();
	}
	void Update(){
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
			player = FindObjectOfType<YusukeH> ();
		}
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
