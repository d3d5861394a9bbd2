/*
 * Drives an on-screen control panel for a YohH player. Only the client that owns this object's
 * PhotonView keeps the panel active. Each frame the panel finds the player and the object tagged
 * "ene", then shows or hides Chan and three ready indicators from the player's state. Its public
 * methods forward button presses to the player's action methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Ctr29 : MonoBehaviour {
    public YohH player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    GameObject En;

    float a;
    float b;
    float c;

    float aMax;
    float bMax;
    float cMax;


    // Use this for initialization
    void Start () {
        // Non-owning clients deactivate the panel at start, so its Update and button handlers
        // never run there.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<YohH>();
    }

    // Update is called once per frame
    void Update () {

        // Both lookups are retried every frame until they succeed, so the panel still works when
        // the player or the "ene" object spawns after it.
        if (En==null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }


        if (player==null)
        {
            player = FindObjectOfType<YohH>();
        }

        // Chan stays hidden while time is paused, while no "ene" object exists, or once the
        // player's mau drops to zero or below.
        if (Time.timeScale==0 || En==null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // An indicator shows at equality too; for example, t1 = 5 with max1 = 5 turns b1 on.
        if (player.t1>=player.max1)
        {
            b1.SetActive(true);
        }
        else { b1.SetActive(false); }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else { b2.SetActive(false); }

        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else { b3.SetActive(false); }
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
