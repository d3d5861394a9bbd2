/*
 * Runs the same control panel, bound to a YohJ player and with no "ene" lookup. It stays active
 * only for the PhotonView owner. It shows Chan unless time is paused or the player's mau is zero
 * or below. It turns b1–b3 on as each of the player's t1–t3 reaches max1–max3, and it forwards
 * button calls to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Ctr29_29 : MonoBehaviour
{
    public YohJ player;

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
        // Deactivating the panel on other clients stops Update and input here, so only the owner
        // drives this player.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<YohJ>();
    }

    // Update is called once per frame
    void Update()
    {
        // The lookup is retried every frame until a YohJ exists in the scene.
        if (player == null)
        {
            player = FindObjectOfType<YohJ>();
        }

        // Unlike the YohH panel, Chan does not wait for an opponent object here.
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
        else { b1.SetActive(false); }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else { b2.SetActive(false); }

        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else { b3.SetActive(false); }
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
