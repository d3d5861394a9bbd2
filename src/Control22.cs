/*
 * Same bridge as Control21, bound to a Hashi. Start replaces any assigned player with the Hashi
 * found by FindObjectOfType. Update hides Chan while Time.timeScale is 0 and shows b1, b2 or b3
 * only while the Hashi's t1, t2 or t3 is at or above max1, max2 or max3. Each public method
 * forwards one button press to the matching Hashi method.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control22 : MonoBehaviour
{


    public Hashi player;

   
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
        player = FindObjectOfType<Hashi>();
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
       
        // The indicators follow the same rule as Control21's, read from the Hashi's counters each
        // frame, so they switch on and off as the counters change.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }

        if(player.t2>= player.max2)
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
