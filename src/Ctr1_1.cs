/*
 * Touch-control panel for the ErenJ fighter. It is active only where its PhotonView is owned, and
 * it forwards each button to the ErenJ found in the scene. Update toggles the Chan group and the
 * three skill buttons from the fighter's mau and its t/max timer pairs.
 */
using UnityEngine;

public class Ctr1_1 : MonoBehaviour
{

	public ErenJ player;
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
	void Start()
	{
        // Non-owning clients deactivate the panel, so none of the logic below runs for them.
        if (GetComponent<PhotonView>().isMine)
        {
            this.gameObject.SetActive(true);

        }
        else
        {
            this.gameObject.SetActive(false);
        }
        player = FindObjectOfType<ErenJ>();
    }

	// Update is called once per frame
	void Update()
	{	
        // The fighter is looked up again while the reference is null.
        if(player == null)
        {
            player = FindObjectOfType<ErenJ>();
        }

        // Unlike Ctr1, no "ene" object is required: Chan is hidden only while paused or while mau
        // is at or below zero.
        if (Time.timeScale == 0 || player.mau <= 0) {
			Chan.SetActive (false);
		}else{
			Chan.SetActive (true);
		}
		// A button appears when its timer reaches its max, e.g. t2 = 4 with max2 = 4 shows b2.
		// Skill2 sets t2 to 0, which hides b2 again.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		}else{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		}else{
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		}else{
			b3.SetActive (false);
		}
		
	}
	/// <summary>
	/// Each cLeft or cRight call is one press for the fighter's double-tap count, and cThoi clears
	/// both held directions.
	/// </summary>
	public void cLeft(){
		player.Left();
	}
	public void cRight(){
		player.Right();
	}
	public void cThoi(){
		player.Thooi();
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
