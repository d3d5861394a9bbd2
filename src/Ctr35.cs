/*
 * Keeps the owning client's control overlay in step with a KoroH character and passes its calls on
 * to it. Start disables the overlay where the PhotonView is not owned. Update then shows or hides
 * Chan and b1, b2, b3 from the player's fields each frame. Each public method forwards one call to
 * the found KoroH.
 */
using UnityEngine;

public class Ctr35 : MonoBehaviour
{

    public KoroH player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    float a, b, c,aMax,bMax,cMax;

   
    // Use this for initialization
    void Start()
    {
        // A disabled object gets no further Update calls, so only the owner's copy keeps polling
        // the player.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
           gameObject.SetActive(false);
        }
        player = FindObjectOfType<KoroH>();
    }

    // Update is called once per frame
    private GameObject En;
    void Update()
    {
        // The search repeats each frame until an object tagged "ene" exists, and Chan stays hidden
        // while none does.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        
        if (player == null)
        {
            player = FindObjectOfType<KoroH>();
        }
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // b1 shows once t1 has reached max1, e.g. t1 = 3.0 with max1 = 3. b2 and b3 follow t2/max2
        // and t3/max3 the same way.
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
