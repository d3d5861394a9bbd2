/*
 * Links on-screen controls to an AokijiH. Each public method forwards one press, and Update shows
 * or hides the Chan panel and the b1 to b3 skill indicators from the player's mau and cooldown
 * counters. Start deactivates this object unless its PhotonView is owned locally.
 */
using UnityEngine;

public class Ctr30 : MonoBehaviour
{
    public AokijiH player;
    public GameObject b1;
    public GameObject b2, b3;
    public GameObject Chan;

    float a, b, c, aMax, bMax, cMax;
    GameObject En;
    // Use this for initialization
    void Start()
    {
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // Takes whichever AokijiH FindObjectOfType returns; Update retries while player is null.
        player = FindObjectOfType<AokijiH>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if(player ==  null)
        {
            player = FindObjectOfType<AokijiH>();
        }

        // Chan is hidden while timeScale is 0, before an "ene" object exists, or once mau is at or
        // below 0.
        if (Time.timeScale==0 || En == null|| player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // An indicator shows once its counter reaches the cooldown, e.g. t1 = 6 with max1 = 6.
        if (player.t1>= player.max1)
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
