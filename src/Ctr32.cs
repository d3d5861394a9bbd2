/*
 * Drives the on-screen controls for a KenshinH character. Start keeps the object active only on
 * the client whose PhotonView is mine and finds the KenshinH. Update shows Chan only while the
 * game runs, an object tagged "ene" exists and the player's mau is above zero, and it shows b1 to
 * b3 once t1 to t3 reach their max. The public methods forward button presses to the matching
 * KenshinH methods.
 */
using UnityEngine;

public class Ctr32 : MonoBehaviour {
    public KenshinH player; 
	public GameObject b1, b2, b3;
	public GameObject Chan;
	private GameObject En;
	private float a, b, c;
	private float aMax, bMax, cMax;
	void Start(){
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<KenshinH>();
	}
    void Update()
    {
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
				player = FindObjectOfType<KenshinH> ();
		}
		if (Time.timeScale == 0 || En == null || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// b1 stays shown from t1 >= max1 until Skill1 resets t1 to 0.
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
    public void cLeft()
    {
        player.Left();
    }
    public void cRight()
    {
		player.Right();
    }
    public void cThoi()
    {
        player.Thooi();
    }
    public void dJumpp()
    {
        player.JuMp();
    }
    public void eAttackkkk()
    {
        player.ATTACKK();
    }
    public void fHoi()
    {
        player.HoiSkil();
    }
    public void gThoiHoi()
    {
        player.ThoiHoi();
    }
    public void hSkill1()
    {
        player.Skill1();
    }
    public void iSkill2()
    {
        player.Skill2();
    }
    public void kSkill3()
    {
        player.Skill3();
    }

}
