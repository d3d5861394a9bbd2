/*
 * Connects UI buttons to a BuuJ: each public method forwards a press to the matching BuuJ method.
 * Start leaves this object active only on the client that owns its PhotonView. Update hides Chan
 * while time is paused or mau is at or below zero, and shows b1 to b3 once the BuuJ cooldowns t1
 * to t3 reach max1 to max3.
 */
using UnityEngine;

public class Ctr21_21 : MonoBehaviour
{
    public BuuJ player;
    public GameObject b1, b2, b3, Chan;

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
    private float a, b, c, aMax, bMax, cMax;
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
        // FindObjectOfType takes the first active BuuJ found. Update retries while player is null.
        player = FindObjectOfType<BuuJ>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<BuuJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // For example, with max3 = 15, b3 appears 15 s after Skill3 zeroes t3, or 5 s if hoi is
        // held throughout.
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
}
