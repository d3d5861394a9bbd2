/*
 * Keeps an on-screen control panel tied to the scene's IchigoJ. Start leaves this GameObject
 * active only when its PhotonView is local. Update shows or hides Chan and the three b objects
 * from the player's fields, and the public methods forward button presses to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr2_2 : MonoBehaviour {

	public IchigoJ player;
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
    void Start()
    {
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<IchigoJ>();
    }

	// Update is called once per frame
	void Update () {
		if (player ==null) {
			player = FindObjectOfType<IchigoJ>();
		}
		// Chan is hidden while the game is paused or once player.mau is zero or below.
		if(Time.timeScale==0||player.mau<=0)
		{
			Chan.SetActive (false);
		}
		else
		{
			Chan.SetActive (true);
		}
		// Each b object is shown while its counter is at least its max, e.g. t1 = 2.5 with max1 =
		// 2 shows b1.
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
