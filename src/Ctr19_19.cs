/*
 * Links on-screen controls to the IkakuJ in the scene, in the same way as Ctr19 but with no check
 * for an enemy object. Start keeps the panel active only on the client that owns its PhotonView.
 * Update shows Chan while time runs and player.mau is above zero, and it shows b1, b2 and b3 once
 * each t counter reaches its max. The public methods pass single calls on to player.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class Ctr19_19 : MonoBehaviour {
    public IkakuJ player;
    public GameObject b1, b2, b3, Chan;
    float a, b, c, aMax, bMax, cMax;

    // Use this for initialization
    void Start ()
    {
        if ( GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else gameObject.SetActive(false);
        player = FindObjectOfType<IkakuJ>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // player is searched for again each frame until one exists, so an IkakuJ spawned later is
        // still found.
        if (player == null)
        {
            player = FindObjectOfType<IkakuJ>();
        }
        if (Time.timeScale == 0  ||player.mau <= 0)
        {
           Chan.SetActive(false);
        }
        else Chan.SetActive(true);
        // For example, t2 = 7.9 with max2 = 8 keeps b2 hidden, and it appears once t2 reaches 8.
        if (player.t1  >= player.max1)
        {
            b1.SetActive(true);
        }else b1.SetActive(false);

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }else b2.SetActive(false);
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }else b3.SetActive(false);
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
