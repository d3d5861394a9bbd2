/*
 * Runs an on-screen control panel for a KizaruOnE character. On clients that do not own its
 * PhotonView it switches itself off. On the owner it updates each frame which indicators are
 * visible, from the character's timers and health, and each public button method forwards to one
 * character method.
 */
using UnityEngine;

public class Ctr15_15 : MonoBehaviour
{
    public KizaruOnE player;

    public GameObject b1,b2,b3;

    public GameObject Chan;

    void Start()
    {
        if(GetComponent<PhotonView>().isMine)
        gameObject.SetActive(true);
        else
        gameObject.SetActive(false);
        // Takes the first KizaruOnE found in the scene; Update repeats this search while player is
        // still null.
        player = FindObjectOfType<KizaruOnE>();
    }

    // Update is called once per frame
    void Update()
    {
        if(player == null)
        player = FindObjectOfType<KizaruOnE>();
        if(Time.timeScale == 0 || player.mau <=0)
        {
             Chan.SetActive(false);
        }
        else 
        {
            Chan.SetActive(true);
        }
        // A ready indicator shows once its timer reaches its limit, e.g. t1 = 3.2 with max1 = 3
        // turns b1 on until Skill1 resets t1 to 0.
        if(player.t1>=player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        if(player.t2>=player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if(player.t3>=player.max3)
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
