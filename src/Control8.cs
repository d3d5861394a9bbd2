/*
 * Connects on-screen controls to the Jotaro found at start: each public method forwards to one
 * Jotaro action. Every frame, Update hides Chan while Time.timeScale is zero, and shows b1, b2 or
 * b3 only while the matching Jotaro timer has reached its max.
 */
using UnityEngine;

public class Control8 : MonoBehaviour
{
    public Jotaro player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float aMax;
    private float bMax;
    private float cMax;
    private float a;
    private float b;
    private float c;
    // Start is called before the first frame update
    void Start()
    {
        // Precondition: a Jotaro must exist when this starts, because Update reads player every
        // frame.
        player = FindObjectOfType<Jotaro>();
    }

    // Update is called once per frame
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
        // t1 counts up in Jotaro and Skill1 sets it back to 0, so b1 hides when the skill is used
        // and reappears once t1 reaches max1 again.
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
