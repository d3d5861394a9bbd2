/*
 * Shows or hides on-screen controls for the first VegetaJ found. Chan is visible only while the
 * game is unpaused and player.mau is above zero. b1, b2 and b3 each appear once the matching t
 * counter reaches its max. The OnclickForPhone handlers forward each press to the player
 * unchanged.
 */
using UnityEngine;
public class Ctr3_3 : MonoBehaviour
{
    public VegetaJ player;
    public GameObject b1, b2, b3, Chan;
    float a, b, c, aMax, bMax, cMax;
    private void Start()
    {
        // On clients that do not own this PhotonView, the object disables itself in Start, and its
        // Update never runs there.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<VegetaJ>();
    }
    void Update()
    {
        // Retried every frame, so a VegetaJ created later is still found.
        if (player == null)
        {
            player = FindObjectOfType<VegetaJ>();
        }
        // Unlike a check for a second "ene" object, this only tests pause and mau, so Chan shows
        // as soon as the player lives.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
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


    #region OnclickForPhone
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
    #endregion

}
