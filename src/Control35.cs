/*
 * Connects on-screen buttons to the Korro player and keeps the button visuals in step with it.
 * Start finds the Korro in the scene. Each frame, Update hides Chan while Time.timeScale is zero
 * and shows b1, b2 and b3 only once Korro's t1..t3 reach max1..max3. The public methods forward
 * presses to Korro's actions.
 */
using UnityEngine;

public class Control35 : MonoBehaviour
{
    public Korro player;
    float a;
    float b;
    float c;
    float aMax;
    float bMax;
    float cMax;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    void Start()
    {
        player = FindObjectOfType<Korro>();
    }

    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
         {
            Chan.SetActive(true);
        } 
    // Example: with max1 = 5, b1 appears 5 seconds after Skill1 resets t1. While Korro's hoi is
    // set, t1 grows at triple rate, so this takes about 1.67 seconds.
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
