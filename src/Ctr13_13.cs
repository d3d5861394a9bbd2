/*
 * Runs an on-screen control layer for the first MadaraJ in the scene, kept active only on the
 * PhotonView owner. Update toggles Chan from the pause state and player.mau, and toggles each b
 * object from its matching t/max pair. The public methods forward button presses to the player
 * unchanged.
 */
using UnityEngine;

public class Ctr13_13 : MonoBehaviour {

	public MadaraJ player;
	public GameObject b1,b2,b3;
	public GameObject Chan;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;

	// Use this for initialization
	void Start () 
	{
		// Only the owning client keeps this object active.
		if(GetComponent<PhotonView>().isMine) {
			gameObject.SetActive (true);
		}
		else
		{
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<MadaraJ>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		if (player == null)
		{
			player = FindObjectOfType<MadaraJ> ();
		}

		// Here Chan depends only on the pause state and player.mau; no "ene" lookup takes part.
		if (Time.timeScale == 0 || player.mau <= 0) 
		{
			Chan.SetActive (false);
		}
		else
		{
			Chan.SetActive (true);
		}
		
		
		
		// bN is active exactly while tN >= maxN, and this is checked again every frame.
		if (player.t1 >= player.max1)
		{
			b1.SetActive (true);
		}
		else 
		{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2)
		{
			b2.SetActive (true);
		}
		else 
		{
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3)
		{
			b3.SetActive (true);
		}
		else 
		{
			b3.SetActive (false);
		}
	}

	public void cLeft()
	{
		player.Left ();
	}


	public void cRight()
	{
		player.Right ();
	}


	public void cThoi()
	{
		player.Thooi ();
	}

	public void dJumpp()
	{
		player.JuMp ();
	}

	public void eAttackkkk()
	{
		player.ATTACKK ();
	}

	public void fHoi()
	{
		player.HoiSkil ();
	}

	public void gThoiHoi()
	{
		player.ThoiHoi ();
	}

	public void hSkill1()
	{
		player.Skill1();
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
