/*
 * Runs the on-screen controls for the local player. Start leaves the object active only on the
 * client that owns its PhotonView, then finds a NatsuH. Each frame Update shows or hides Chan and
 * b1–b3 from that player's state. The public methods pass button presses on to the player.
 */
using UnityEngine;

public class Ctr14 : MonoBehaviour
{

    public NatsuH player;

    public GameObject b1, b2, b3;

    public GameObject Chan;
    GameObject En;

    float a, b, c;
    float aMax, bMax, cMax;
    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<PhotonView>().isMine)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);

        player = FindObjectOfType<NatsuH>();
    }

    // Update is called once per frame
    void Update()
    {
        // The ene lookup repeats every frame while En is null, so an object tagged later is still
        // found.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<NatsuH>();
        }
        // Chan is hidden while time is paused (timeScale 0), while no ene object exists, or once
        // the player's mau is zero or below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);

        }

        // Each of b1..b3 is shown only while its counter has reached its maximum. For example, t1
        // = 4.0 with max1 = 4.0 shows b1.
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

    /// <summary>
    /// Each handler calls only the matching player method.
    /// </summary>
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
