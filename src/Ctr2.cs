/*
 * Keeps an on-screen control panel in step with the IchigoH found in the scene, and its public
 * methods forward button presses to that player. Start deactivates this GameObject unless its
 * PhotonView is local, so the panel on other clients stops updating. Update fetches player and En
 * again for as long as either is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr2 : MonoBehaviour {

	public IchigoH player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	private GameObject En;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	// Use this for initialization
	void Start () {
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
            else
            {
                gameObject.SetActive(false);
            }
		player = FindObjectOfType<IchigoH>();
	}

	// Update is called once per frame
	void Update () {
		if (En == null) {
			En=GameObject.FindGameObjectWithTag("ene");
		}
		if (player ==null) {
			player = FindObjectOfType<IchigoH>();
		}
		// Chan is hidden while the game is paused, while no object tagged "ene" exists, or once
		// player.mau reaches zero or below.
		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// Each b object appears once its counter reaches the matching max, e.g. t2 = 4 with max2 =
		// 4 shows b2.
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
