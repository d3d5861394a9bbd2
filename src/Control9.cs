/*
 * Watches the scene's Sasukee each frame. It shows b1, b2 or b3 only while the matching cooldown
 * t1..t3 has reached max1..max3, and hides Chan while Time.timeScale is 0. Its parameterless
 * public methods forward straight to the player's actions.
 */
using UnityEngine;

public class Control9 : MonoBehaviour
{
    public Sasukee player;
    public GameObject b1, b2, b3,Chan;
    float a,b,c,aMax,bMax,cMax;
    void Start()
    {
        // Replaces any player assigned in the Inspector with the first Sasukee found; Update and
        // every forwarding method below read it, so one must exist in the scene.
        player = FindObjectOfType<Sasukee>();
    }

  
    void Update()
    {
        if(Time.timeScale ==0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        if(player.t1>=player.max1)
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
