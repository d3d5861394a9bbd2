/*
 * Keeps this control panel active only for the local owner of its PhotonView. Each frame it shows
 * or hides Chan and the three b objects from a SaitamaH's mau and its t and max values, and each
 * public method passes its call on to the matching SaitamaH method.
 */
using UnityEngine;

public class Ctr6 : MonoBehaviour {

	public SaitamaH player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	
	GameObject En;

	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;
	
	void Start(){
		// Deactivating the object on clients that don't own the view stops Update and the
		// forwarders there.
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<SaitamaH> ();
	}
		
	void Update () {
		
		// Until an "ene"-tagged object exists, the search repeats every frame and Chan stays
		// hidden.
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
			player = FindObjectOfType<SaitamaH> ();
		}

		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}

		// b1 appears once t1 reaches max1; e.g. with max1 = 5 it shows after t1 has counted to 5.
		if( player.t1 >= player.max1 )
			b1.SetActive (true);
		else 
			b1.SetActive (false);

		if( player.t2 >= player.max2 )
			b2.SetActive (true);
		else 
			b2.SetActive (false);

		if( player.t3 >= player.max3 )
			b3.SetActive (true);
		else 
			b3.SetActive (false);
	}				
			
	#region tac vu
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

	public void	eAttackkkk(){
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
	#endregion
}
