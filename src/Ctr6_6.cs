/*
 * Same panel for a SaitamaJ: it stays active only for the owner of its PhotonView and shows Chan
 * while time runs and mau is above zero. It shows b1 to b3 once each t reaches its max, and each
 * public method passes its call on to the matching SaitamaJ method.
 */
using UnityEngine;

public class Ctr6_6 : MonoBehaviour {

	public SaitamaJ player;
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


	void Start(){
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<SaitamaJ> ();
	}

	void Update () {

		// If Start found no SaitamaJ, the search repeats every frame until one exists.
		if (player == null) {
			player = FindObjectOfType<SaitamaJ> ();
		}

		// Unlike Ctr6, no "ene" object is needed for Chan to show.
		if (Time.timeScale == 0 ||  player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}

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
