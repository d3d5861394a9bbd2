/*
 * Polls the scene's Dioo every frame and shows b1, b2 and b3 only while the matching timer t1, t2
 * or t3 has reached its max. It hides Chan while Time.timeScale is 0. Its parameterless methods
 * pass straight through to Dioo's actions, so UI events can drive the character.
 */
using UnityEngine;

public class Control16 : MonoBehaviour
{
    public Dioo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;

    private float a;
    private float b;
    private float c;

    private float aMax;
    private float bMax;
    private float cMax;

    private void Start()
    {
        // Replaces any Inspector value with the first Dioo found in the scene; Update dereferences
        // player every frame, so a Dioo must exist.
        player = FindObjectOfType<Dioo>();
    }
    private void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // With max1 at 5, b1 stays hidden while t1 is 4 and appears once t1 reaches 5; Dioo.Skill1
        // resets t1 to 0, which hides it again.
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
