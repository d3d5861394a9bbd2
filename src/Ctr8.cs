/*
 * Runs an on-screen control layer for the local JojoH. Each frame it shows or hides Chan and the
 * objects b1, b2 and b3 based on the player's fields. Its public methods forward each call
 * straight to the matching JojoH action.
 */
using UnityEngine;

public class Ctr8 : MonoBehaviour
{
    public JojoH player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;

    GameObject En;

    float a;
    float b;
    float c;
    float aMax;
    float bMax;
    float cMax;

    // Use this for initialization
    void Start()
    {
        // Clients that do not own this PhotonView deactivate the object here, so Update and the
        // forwarding methods run only on the owner's copy.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<JojoH>();
    }

    // Update is called once per frame
    void Update()
    {

        // Both lookups repeat every frame while they are null. The layer therefore picks up an
        // object tagged "ene" or a JojoH that appears after Start.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }

        if(player == null)
        {
            player = FindObjectOfType<JojoH>();
        }

        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each b object is shown once its t counter reaches the matching max. For example, with
        // max1 = 5, b1 appears when t1 hits 5 and hides again when JojoH.Skill1 resets t1 to 0.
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
