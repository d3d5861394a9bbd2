/*
 * Relays its public methods to the Lufy found in Start and, each frame, shows Chan only while time
 * runs and shows b1, b2 and b3 once the matching Lufy cooldown clock reaches its max.
 */
using UnityEngine;

public class Control26 : MonoBehaviour
{
   
    public Lufy player;
    public GameObject b1, b2, b3,Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;
    // Start is called before the first frame update
    void Start()
    {
        // Overrides any inspector-assigned player; if no Lufy exists, player is null and every
        // later use throws.
        player = FindObjectOfType<Lufy>();
    }

    // Update is called once per frame
    void Update()
    {
        // Any nonzero time scale, slowed or sped up, counts as running.
        if(Time.timeScale==0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Example: with max1 at 5, b1 appears once t1 reaches 5 and hides when Skill1 resets t1 to
        // 0.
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
