/*
 * Drives an on-screen control panel for the locally owned player: it stays active only when its
 * PhotonView belongs to this client and passes each button handler to the first ErzaH found in the
 * scene. Each frame it shows or hides the control group and the three skill buttons from that
 * player's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr4 : MonoBehaviour
{
    public ErzaH player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private GameObject En;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;

    // Use this for initialization
    void Start()
    {
        // A deactivated object gets no Update calls, so only the owning client's panel ever drives
        // the player.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<ErzaH>();
    }

    // Update is called once per frame
    void Update()
    {
        // Both searches repeat every frame while their target is missing, so the panel works even
        // if the enemy or player spawns after Start.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<ErzaH>();
        }
        // Chan is hidden while the game is paused (timeScale 0), while no "ene"-tagged object
        // exists, or once the player's health mau is zero or below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // A skill button shows once its charge reaches the maximum; with max1 = 5, b1 appears when
        // t1 reaches 5 and hides after Skill1 resets t1 to 0.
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
    /// Each public handler below makes exactly one call on the player, so the button order is set
    /// by the UI wiring, not here.
    /// </summary>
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
