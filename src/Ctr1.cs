/*
 * Touch-control panel for the ErenH fighter. Start keeps the panel active only on the client that
 * owns its PhotonView. The public methods forward button events to the ErenH found in the scene.
 * Each frame, Update shows or hides the Chan group and the three skill buttons from that fighter's
 * state.
 */
using UnityEngine;

public class Ctr1 : MonoBehaviour
{

	public ErenH player;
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
	// Use this for initialization
	void Start()
	{
        // On other clients the panel is deactivated here, so its Update never runs there.
        if (GetComponent<PhotonView>().isMine)
        {
            this.gameObject.SetActive(true);

        }
        else
        {
            this.gameObject.SetActive(false);
        }
        player = FindObjectOfType<ErenH>();

    }

	// Update is called once per frame
	void Update()
	{
		// The search for the object tagged "ene" repeats every frame until one is found; until
		// then Chan stays hidden.
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
        if(player == null)
        {
            player = FindObjectOfType<ErenH>();
        }
        // Chan is hidden while the game is paused (timeScale 0), while no "ene" object exists, or
        // while the fighter's mau is at or below zero.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
        	Chan.SetActive (false);
        }else{
			Chan.SetActive (true);
		}
		// A skill button shows only once its timer reaches its max. For example, t1 = 2.5 with
		// max1 = 3 keeps b1 hidden. Skill1 sets t1 back to 0, which hides b1 again.
		if (player.t1 >= player.max1)
        {
			b1.SetActive (true);
		}else{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2)
        {
			b2.SetActive (true);
		}else{
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3)
        {
			b3.SetActive (true);
		}else{
			b3.SetActive (false);
		}
		
	}
	/// <summary>
	/// Each cLeft or cRight call counts as one press toward the fighter's double-tap dash, and
	/// cThoi releases both directions.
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
		player.ThoiHoi();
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
