/*
 * Connects UI buttons to a HashiH: each public method forwards one press to the matching HashiH
 * method. Start deactivates this object unless its PhotonView is owned locally. Each frame Chan is
 * hidden when time is paused, no "ene" object exists or mau is at or below zero. b1 to b3 show
 * once t1 to t3 reach max1 to max3.
 */
using UnityEngine;

public class Ctr22 : MonoBehaviour
{
    public HashiH player;
    public GameObject b1, b2, b3, Chan;
    private float a, b, c, aMax, bMax, cMax;
    GameObject En;
    void Start()
    {
        if (GetComponent<PhotonView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // FindObjectOfType returns the first active HashiH found. Update searches again while
        // player is null.
        player = FindObjectOfType<HashiH>();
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
            player = FindObjectOfType<HashiH>();
        }
        // Any one of these conditions hides Chan.
        if (Time.timeScale == 0 || En == null || player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // HashiH leaves max1 to max3 at 0 unless set, and then the buttons show as soon as the
        // timers are non-negative.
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
