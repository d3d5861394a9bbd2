/*
 * Drives the control UI each frame: Chan is shown only while Time.timeScale is nonzero, and b1, b2
 * and b3 are shown once the Gintokii timers t1, t2, t3 reach max1, max2, max3. The public methods
 * pass each input event straight to the matching Gintokii method.
 */
using UnityEngine;

public class Control37 : MonoBehaviour {
	public Gintokii player;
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
	void Start() {
		// Takes the first Gintokii found in the scene, replacing any inspector assignment; Update
		// reads it every frame.
		player = FindObjectOfType<Gintokii>();
	}
	// Update is called once per frame
	void Update() {

		if (Time.timeScale == 0) {
			Chan.SetActive(false);
		} else {
			Chan.SetActive(true);
		}

		if (player.t1 >= player.max1) {
			b1.SetActive(true);
		} else {
			b1.SetActive(false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive(true);
		} else {
			b2.SetActive(false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive(true);
		} else {
			b3.SetActive(false);
		}
	}

	public void cLeft() {
		player.Left();
	}
	public void cRight() {
		player.Right();
	}
	public void cThoi() {
		player.Thooi();
	}
	public void dJumpp() {
		player.JuMp();
	}
	public void eAttackkkk() {
		player.ATTACKK();
	}
	public void fHoi() {
		player.HoiSkil();
	}
	public void gThoiHoi() {
		player.ThoiHoi();
	}
	public void hSkill1() {
		player.Skill1();
	}
	public void iSkill2() {
		player.Skill2();
	}
	public void kSkill3() {
		player.Skill3();
	}
}
