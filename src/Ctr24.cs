/*
 * Runs the on-screen control panel for the local NarutoH. Each public method forwards one UI
 * button press to the matching NarutoH action. Every frame, Update sets the visibility of the
 * panel object Chan and the three skill buttons b1–b3 from the player's state. Start turns the
 * panel off on any client that does not own its PhotonView, so only the owner sees and uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ctr24 : MonoBehaviour
{
    public NarutoH player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;
    private GameObject En;
    // Use this for initialization
    void Start()
    {
        if (GetComponent<PhotonView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // The player reference is searched for again in Update while it is null, so a NarutoH that
        // spawns after this panel is still picked up.
        player = FindObjectOfType<NarutoH>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if(player==null)
        player = FindObjectOfType<NarutoH>();
        // Chan shows only while time is running, a GameObject tagged "ene" has been found, and the
        // player's mau is above 0.
        if (Time.timeScale == 0||En==null||player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else Chan.SetActive(true);
        // A button shows once its timer tN reaches maxN. NarutoH.Skill1 resets t1 to 0, which
        // hides b1 until t1 climbs back to max1.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
            b1.SetActive(false);
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
            b2.SetActive(false);
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
            b3.SetActive(false);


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
