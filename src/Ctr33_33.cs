/*
 * Runs the same panel logic for a KiritoJ. It stays active only on the client that owns its
 * PhotonView and finds a KiritoJ. Each frame it shows Chan while time runs and mau is above 0,
 * without looking for any other object. b1–b3 mirror whether t1–t3 have reached max1–max3, and the
 * public methods forward calls straight to the KiritoJ.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr33_33 : MonoBehaviour {

    public KiritoJ player;
    public GameObject b1, b2, b3,Chan;
   
    void Start () {
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);

        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<KiritoJ>();
    }

    float a, b, c, aMax, bMax, cMax;
    
    void Update () {
        if (player == null)
        {
            player = FindObjectOfType<KiritoJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0 )
        {
            Chan.SetActive(false);
        }
        else if (Time.timeScale > 0)
        {
            Chan.SetActive(true);
        }
        // Example: with max1 = 4, b1 appears once t1 reaches 4 and hides again after Skill1 puts
        // t1 back to 0.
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
