/*
 * Drives an on-screen control panel for a KiritoH. The panel stays active only where its
 * PhotonView is owned locally. It looks up a KiritoH and an object tagged "ene", and each frame
 * shows Chan only while time runs, that object exists and mau is above 0. b1–b3 follow the
 * KiritoH's t1–t3: each appears once its timer reaches max1–max3 and hides when the matching skill
 * call puts the timer back to 0. The public methods pass each call straight to the KiritoH.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr33 : MonoBehaviour {

    public KiritoH player;
    public GameObject b1, b2, b3,Chan;
    GameObject En;
    void Start () {
        if (GetComponent<PhotonView>().isMine)
        {
             gameObject.SetActive(true);
            
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<KiritoH>();
    }

    float a, b, c, aMax, bMax, cMax;
    
    void Update () {
        // Both lookups repeat every frame while their field is null, so a KiritoH or "ene" object
        // that appears later is still picked up.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<KiritoH>();
        }
        if (Time.timeScale == 0 || En == null || player.mau<= 0)
        {
            Chan.SetActive(false);
        }
        else if(Time.timeScale >0&& En !=null)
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
