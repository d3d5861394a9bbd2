/*
 * Runs the same overlay logic, bound to the first RenjiJ in the scene. Chan depends only on pause
 * state and the player's mau; no "ene" object is looked up. The overlay is active only on the
 * client that owns its PhotonView. b1..b3 appear when t1..t3 reach max1..max3, and the public
 * methods only forward to RenjiJ.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr28_28 : MonoBehaviour
{
    public RenjiJ player;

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



    void Start()
    {
        // Inactive objects get no Update calls, so clients that do not own the view skip all
        // per-frame work.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<RenjiJ>();
    }
    void Update()
    {
        // The RenjiJ is searched for again every frame until one exists, which covers a player
        // spawned after Start.
        if (player == null)
        {
            player = FindObjectOfType<RenjiJ>();
        }
        // Chan is hidden while the game is paused or once mau drops to zero or below.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Because the test is >=, a button appears on the exact frame its counter equals its max.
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
