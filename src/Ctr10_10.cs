/*
 * Binds an on-screen control panel to the AceJ fighter found in the scene. Start keeps the panel
 * active only on the client that owns its PhotonView. Update shows or hides Chan and b1–b3 from
 * the fighter's state each frame. Each public method passes one button press to a single fighter
 * method.
 */
using UnityEngine;

public class Ctr10_10 : MonoBehaviour
{
    public AceJ player;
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
    // Use this for initialization
    void Start()
    {
        // Deactivating here also stops Update, so non-owners never poll or drive the fighter.
        if(GetComponent<PhotonView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<AceJ>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            // The lookup is retried every frame until an AceJ exists in the scene.
            player = FindObjectOfType<AceJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // b1 shows once t1 reaches max1, for example t1 = 5 with max1 = 5; b2 and b3 follow t2 and
        // t3 the same way.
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
