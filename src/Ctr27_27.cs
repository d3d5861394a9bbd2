/*
 * Shows on-screen controls only on the client that owns this object's PhotonView, finds a LaxusJ
 * in the scene, and every frame switches Chan and the markers b1, b2 and b3 from that player's
 * state. Chan is shown unless timeScale is 0 or player.mau is 0 or below. Each public method
 * passes one button press straight to the matching player method.
 */
using UnityEngine;

public class Ctr27_27 : MonoBehaviour
{
    public LaxusJ player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    float a, b, c, aMax, bMax, cMax;
    void Start()
    {
        // Switching the object off on clients that do not own it stops Update there; Start still
        // finishes the search below.
        if (this.GetComponent<PhotonView>().isMine == true)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        player = FindObjectOfType<LaxusJ>();
    }

    void Update()
    {
        // The search repeats each frame while no LaxusJ has been found, which covers a player that
        // appears after this object starts.
        if (player == null)
        {
            player = FindObjectOfType<LaxusJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }


        // Each marker follows its own pair: t2 against max2 drives b2, and t3 against max3 drives
        // b3.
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
