/*
 * Mirrors the player's state onto on-screen controls and relays button input to the player. Each
 * frame it hides Chan while time is stopped, and shows b1, b2 and b3 only while the player's t1,
 * t2 and t3 have reached max1, max2 and max3; each public method forwards one call to the player.
 */
using UnityEngine;

public class Control1 : MonoBehaviour {
	public Erenn player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;
	// Use this for initialization
	void Start () {
		
		// Overwrites any player assigned in the Inspector with the first Erenn in the scene, so
		// Update and every relay need one to exist.
		player = FindObjectOfType<Erenn> ();

	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0) {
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
