/*
 * On-screen control panel for a LuffyOn character. Clients that do not own its PhotonView switch
 * it off, and each UI button forwards to one character method. Update hides Chan while paused,
 * while no object tagged ene exists, or when the character's mau is 0 or less. It shows b1 to b3
 * only once t1 to t3 reach max1 to max3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr26 : MonoBehaviour {

	
	public LuffyOn player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	GameObject En;
	float a, b, c;
	float aMax, bMax, cMax;

	// Use this for initialization
	void Start () {
		
		if (GetComponent<PhotonView> ().isMine) 
		{
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<LuffyOn>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Lookups are retried every frame until they succeed, so the panel keeps working when the
		// enemy or character appears after Start.
		if (En == null) {
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if (player == null) {
			player = FindObjectOfType<LuffyOn>();

		}
		
		if (Time.timeScale == 0  || En == null || player.mau <= 0) {
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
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
	
	public void cLeft() {
		player.Left();
	}
	
	public void cRight() {
		player.Right();
	}
	
	public void cThoi() {
		player.Thooi();
	}
	
	
	public void dJumpp()
	{
		player.JuMp ();
	}
	
	public void eAttackkkk() {
		player.ATTACKK();
	}

	public void fHoi()
	{
		player.HoiSkil ();
	}

	public void gThoiHoi()
	{
		player.ThoiHoi();
	}
	
	public void hSkill1()
	{
		player.Skill1 ();
	}
	
	public void iSkill2()
	{
		player.Skill2 ();
	}
	
	public void kSkill3()
	{
		player.Skill3 ();
	}

}
