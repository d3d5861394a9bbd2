/*
 * Provides the same kind of control layer as Ctr8, but bound to a JojoJ. It toggles Chan and b1 to
 * b3 from that player's fields every frame and forwards each public button method to the matching
 * JojoJ call.
 */
using UnityEngine;

public class Ctr8_8 : MonoBehaviour
{
    public JojoJ player;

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

    // Use this for initialization
    void Start()
    {
        // Non-owning clients switch this object off in Start, so only the owner's copy keeps
        // updating and receiving button calls.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<JojoJ>();
    }

    // Update is called once per frame
    void Update()
    {
        // The player is searched for again each frame until one is found, which covers a JojoJ
        // that is spawned after Start.
        if(player == null)
        {
            player = FindObjectOfType<JojoJ>();
        }


        // Chan depends only on the paused time scale and on mau. Unlike Ctr8, it does not wait for
        // an object tagged "ene".
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each b object is visible exactly while its t counter is at or above its max. It
        // disappears as soon as the counter is reset below that value.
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

    #region nut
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
