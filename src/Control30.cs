/*
 * Connects UI to the scene's Aokijii. Update hides Chan while time is paused and shows b1–b3 only
 * while the matching cooldown clock t1–t3 has reached max1–max3, and the public methods pass UI
 * events straight to Aokijii.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control30 : MonoBehaviour {
	public Aokijii player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	void Start () {
		// Only the first Aokijii found is bound, and Update reads it every frame, so one must
		// exist when Start runs.
		player = FindObjectOfType (typeof(Aokijii)) as Aokijii;
	}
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
		if(player.t2 >= player.max2){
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
	public void cLeft() {
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	public void dJumpp() {
		player.JuMp ();
	}
	public void eAttackkkk() {		
		player.ATTACKK ();
	}
	public void fHoi() {
		player.HoiSkil ();
	}
	public void gThoiHoi() {
		player.ThoiHoi ();
	}
	public void hSkill1(){		
		player.Skill1 ();
	}
	public void iSkill2() {		
		player.Skill2 ();
	}
	public void kSkill3() {		
		player.Skill3 ();
	}
}
