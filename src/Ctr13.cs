/*
 * Drives an on-screen control layer for the first MadaraH found in the scene. Only the PhotonView
 * owner keeps it active. Each frame it shows or hides Chan and the three b objects from the
 * player's mau and its t/max pairs. Its public methods pass button presses straight on to the
 * player.
 */
using UnityEngine;

public class Ctr13 : MonoBehaviour {

	public MadaraH player;
	public GameObject b1,b2,b3;
	public GameObject Chan;

	private GameObject En;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;

	// Use this for initialization
	void Start () 
	{
		// Copies on other clients deactivate themselves, so only the local owner's controls run
		// Update.
		if(GetComponent<PhotonView>().isMine) {
			gameObject.SetActive (true);
		}
		else
		{
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<MadaraH>();
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (En == null) 
		{
			En = GameObject.FindGameObjectWithTag ("ene");
		}


		if (player == null)
		{
			player = FindObjectOfType<MadaraH> ();
		}

		// Chan is hidden while the game is paused (timeScale 0), while no "ene"-tagged object has
		// been found, or once player.mau is 0 or less.
		if (Time.timeScale == 0 || En == null || player.mau <= 0) 
		{
			Chan.SetActive (false);
		}
		else
		{
			Chan.SetActive (true);
		}
			
		
		
		// Each b object is active exactly while its timer has reached its maximum. For example, t1
		// = 4.5 with max1 = 5 keeps b1 hidden, and b1 shows once t1 reaches 5.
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
