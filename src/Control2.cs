/*
 * Links on-screen controls to an Ichigoo in the scene. Start finds that Ichigoo, and Update hides
 * Chan while Time.timeScale is zero. Update also shows each of b1, b2 and b3 only while the
 * matching t1, t2 or t3 on that Ichigoo has reached max1, max2 or max3. Each public method
 * forwards exactly one call to the Ichigoo.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control2 : MonoBehaviour
{
    public Ichigoo player;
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

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any value set in the Inspector. If the scene holds several Ichigoo objects,
        // FindObjectOfType returns just one of them.
        player = FindObjectOfType<Ichigoo>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else Chan.SetActive(true);
        // For example, with max1 = 5, b1 appears once t1 reaches 5 and hides again when Skill1
        // sets t1 back to 0.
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
