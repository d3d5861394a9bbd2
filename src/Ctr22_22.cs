/*
 * Connects UI buttons to a HashiJ: each public method forwards one press to the matching HashiJ
 * method. Start leaves this object active only for the owner of its PhotonView. Update hides Chan
 * while time is paused or mau is at or below zero, and shows b1 to b3 once t1 to t3 reach max1 to
 * max3.
 */
using UnityEngine;

public class Ctr22_22 : MonoBehaviour
{
    public HashiJ player;
    public GameObject b1, b2, b3, Chan;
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
        // FindObjectOfType takes the first active HashiJ found. Update retries while player is
        // null.
        player = FindObjectOfType<HashiJ>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<HashiJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // With max2 = 3, b2 appears 3 s after Skill2 zeroes t2, or 1 s while hoi is held.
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
