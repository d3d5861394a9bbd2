/*
 * Drives on-screen objects from the Kanekii found at start. Each frame it hides Chan while
 * Time.timeScale is zero, and shows b1, b2 and b3 only while the matching timer t1, t2 or t3 has
 * reached its max. Its public methods each forward one call to that Kanekii.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control40 : MonoBehaviour
{
    public Kanekii player;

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

    void Start()
    {
        player = FindObjectOfType<Kanekii>();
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


        // The >= test counts a timer equal to its max as ready. Kanekii's skill methods set the
        // timer back to 0, which turns the matching object off on the next frame.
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
