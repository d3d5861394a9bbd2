using UnityEngine;
/// <summary>
/// Bridge between buttons and the Laxxus fighter. It hides Chan while paused and shows b1..b3 once
/// tN reaches maxN.
/// </summary>
public class Control27 : MonoBehaviour {
	public Laxxus player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	void Start () {
		// Takes the first Laxxus found. If none exists at Start, Update throws on player.
		player = FindObjectOfType (typeof(Laxxus)) as Laxxus;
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
