/*
 * Relays on-screen input to the first AceH it finds and toggles UI objects by game state. Each
 * public method forwards one control to the matching AceH method. Update shows a skill button only
 * when that skill's cooldown counter has reached its maximum.
 */
using UnityEngine;
using UnityEngine.UI;
public class Ctr10 : MonoBehaviour {

    public AceH player;
    float a;
    float b;
    float c;
    float aMax;
    float bMax;
    float cMax;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    GameObject En;


    // Use this for initialization
    void Start () {

        // Only the owning client keeps these controls active, and other copies switch themselves
        // off.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        
        // FindObjectOfType returns a single AceH, and Update searches again while none is found.
        player = FindObjectOfType<AceH>();
	}
	
	// Update is called once per frame
	void Update () {

        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }

        if (player == null)
        {
            player = FindObjectOfType<AceH>();
        }

        // Chan is hidden while paused, until an "ene" object exists, or once health is zero or
        // below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // With max1 = 5, b1 appears 5 s after Skill1 resets t1, or sooner while hoi speeds up the
        // cooldowns.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }

        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        { b3.SetActive(false); }


    }

    public void cLeft() {
        player.Left();
    }

    public void cRight() {
        player.Right();
    }

    public void cThoi() {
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
    public void hSkill1() {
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
