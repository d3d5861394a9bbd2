/*
 * Acts as the touch control layer for a KizaruOn character. Each public method forwards one button
 * press to a KizaruOn method, while Update keeps the panel's objects in step with that character's
 * state. Start leaves the panel active only where its PhotonView is owned locally, and Update
 * retries the lookups for the character and for the object tagged "ene" every frame until they
 * succeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr15 : MonoBehaviour
{
    public KizaruOn player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    GameObject En;

    float timerA;
    float timerB;
    float timerC;
    float aMax;
    float bMax;
    float cMax;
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
        player = FindObjectOfType<KizaruOn>();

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
            player = FindObjectOfType<KizaruOn>();
        }
        // Chan is hidden while time is paused, while no object tagged "ene" has been found, or
        // once the character's mau is zero or below.
        if (Time.timeScale == 0|| En == null || player.mau <=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each button object appears only once its t counter has reached its max; for example, t1
        // of 4 against max1 of 5 keeps b1 hidden.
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
