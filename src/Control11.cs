/*
 * Connects on-screen controls and HUD elements to the scene's Gokuu player. Each frame, Update
 * hides Chan while the game is paused (Time.timeScale of zero). It also shows b1, b2 and b3 only
 * while Gokuu's t1, t2 and t3 counters have reached max1, max2 and max3. The public methods
 * forward input to the player unchanged, so Gokuu decides whether each action takes effect.
 */
using UnityEngine;

public class Control11 : MonoBehaviour
{
    public Gokuu player;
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
       // This replaces any Inspector assignment with the first Gokuu found; if none exists, player
       // is null and Update throws on every frame.
       player = FindObjectOfType<Gokuu>();
        
    }

    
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
        // Gokuu resets t1 to 0 when Skill1 starts, so b1 stays hidden until max1 seconds of
        // counting have passed again.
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


    /// <summary>
    /// Gokuu guards each action itself; for example, Left is ignored while sk2 or sk3 is active.
    /// </summary>
    public void cLeft()
    {
        player.Left();
    }


    public void cRight() {

        player.Right();
    }

    public void cThoi()
    {

        player.Thooi();
    }




    public void dJumpp() {
        player.JuMp();
    }

    public void eAttackkkk() {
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
