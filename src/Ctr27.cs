/*
 * Shows on-screen controls only on the client that owns this object's PhotonView, finds a LaxusH
 * in the scene, and every frame switches Chan and the markers b1, b2 and b3 on or off from that
 * player's state. Chan appears only while the game is not paused, an object tagged "ene" exists
 * and player.mau is above 0. Each public method forwards one button press to the matching player
 * method and adds no checks of its own.
 */
using UnityEngine;

public class Ctr27 : MonoBehaviour
{
    public LaxusH player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    float a, b, c, aMax, bMax, cMax;
    GameObject En; //enemy
    void Start()
    {
       // On clients that do not own the view the object is switched off, so Update never runs
       // there; the player search below still runs in this call.
       if(this.GetComponent<PhotonView>().isMine == true)
        {
            this.gameObject.SetActive(true);
        }
       else
        {
            this.gameObject.SetActive(false);
        }
        player = FindObjectOfType<LaxusH>();
    }

    void Update()
    {
        // The enemy search repeats every frame until an object tagged "ene" exists.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<LaxusH>();
        }
        if (Time.timeScale == 0 ||En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        
        // The test is >=, so with t1 at 5 and max1 at 5, b1 already shows.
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
