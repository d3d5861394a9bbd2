/*
 * Drives the control panel for a GokuH fighter on the client that owns its PhotonView. Update
 * looks up the fighter and an opponent tagged ene, then toggles Chan and b1–b3 every frame. The
 * public methods pass each button press to the matching GokuH method.
 */
using UnityEngine;

public class Ctr11 : MonoBehaviour
{
    public GokuH player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private GameObject En;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;
    // Use this for initialization
    void Start()
    {
        // Non-owners deactivate the panel in Start, which also stops its Update.
        if (GetComponent<PhotonView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<GokuH>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<GokuH>();
        }
        // Chan stays hidden while the game is paused, until an ene object is found, and once mau
        // is zero or below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // GokuH.Skill1 sets t1 to zero, so b1 hides when the skill is used and shows again when t1
        // reaches max1.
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
        {
            b3.SetActive(false);
        }

    }

    public void cLeft()
    {
        // Left both turns and moves the fighter and counts toward its double-tap dash; cThoi stops
        // the movement.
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
