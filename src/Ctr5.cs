/*
 * Drives an on-screen control panel for the local KenshiH. Start keeps the panel active only when
 * its PhotonView belongs to this client. Each frame it shows Chan while play can continue, and
 * shows b1, b2 and b3 once the matching skill counters reach their maximums. The public methods
 * are button targets that forward each press straight to the player's actions.
 */
using UnityEngine;

public class Ctr5 : MonoBehaviour {
    public KenshiH player;
	public GameObject b1, b2, b3, Chan;
	private GameObject En;
    private float a, b, c, aMax, bMax, cMax;
    // Use this for initialization
    void Start () {
        if (GetComponent<PhotonView>().isMine)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        player = FindObjectOfType<KenshiH>();
    }
	
	// Update is called once per frame
	void Update () {
		if (En == null) {
			En = GameObject.FindGameObjectWithTag ("ene");
		}
        if (player == null)
        {
            player = FindObjectOfType<KenshiH>();
        }
		// Chan hides when time is paused, when no object tagged ene has been found yet, or when
		// the player's mau has dropped to zero or below.
		if(Time.timeScale == 0 ||En == null||player.mau <=0)
		{
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}
	    if(player.t1 >= player.max1)
		{
			b1.SetActive(true);
		}
		else
		{
			b1.SetActive(false);
		}
		if(player.t2 >= player.max2)
		{
			b2.SetActive(true);
		}
		else
		{
			b2.SetActive(false);
		}
		if(player.t3 >= player.max3)
		{
			b3.SetActive(true);
		}
		else
		{
			b3.SetActive(false);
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
        player.Thooi();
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
        player.HoiSkil();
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
