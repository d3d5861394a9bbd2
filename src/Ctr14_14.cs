/*
 * Runs the on-screen controls for the local player. Start keeps the object active only on the
 * client that owns its PhotonView and finds a NatsuJ. Each frame Update shows or hides Chan and
 * b1–b3 from that player's state. The public methods pass button presses on to it.
 */
using UnityEngine;

public class Ctr14_14 : MonoBehaviour
{

    public NatsuJ player;

    public GameObject b1, b2, b3;

    public GameObject Chan;

    float a, b, c;
    float aMax, bMax, cMax;
    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<PhotonView>().isMine)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);

        player = FindObjectOfType<NatsuJ>();

    }

    // Update is called once per frame
    void Update()
    {
        // If the player is gone, it is searched for again every frame until one is found.
        if (player == null)
        {
            player = FindObjectOfType<NatsuJ>();
        }
        // Chan is hidden while time is paused (timeScale 0) or once the player's mau is zero or
        // below. Unlike Ctr14, no ene object is needed.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);

        }

        // A button object shows only while its counter is at or above its maximum. For example, t2
        // = 5 with max2 = 6 keeps b2 hidden.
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
    /// These handlers only forward to the NatsuJ held in player.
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
