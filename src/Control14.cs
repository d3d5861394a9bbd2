/*
 * Each frame shows Chan unless Time.timeScale is exactly 0, and shows b1, b2 and b3 only while the
 * Natsuu's t1, t2 and t3 have reached max1, max2 and max3. Each public handler forwards to one
 * Natsuu method.
 */
using UnityEngine;

public class Control14 : MonoBehaviour
{
    public Natsuu player;
    public GameObject b1, b2, b3,Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;
    void Start()
    {
        // This overwrites any Natsuu assigned in the Inspector with the first one found.
        player = FindObjectOfType<Natsuu>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // For example, with max1 = 5, b1 appears once t1 reaches 5 and hides again when
        // Natsuu.Skill1 resets t1 to 0.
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
