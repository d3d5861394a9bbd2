/*
 * Does the same job as Ctr24 but is bound to NarutoJ. The button methods forward to NarutoJ
 * actions, and Update shows b1–b3 when each t/max pair on the player is reached. Start turns the
 * panel off on clients that do not own its PhotonView.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ctr24_24 : MonoBehaviour
{
    public NarutoJ player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a, b, c;
    private float aMax, bMax, cMax;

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
        player = FindObjectOfType<NarutoJ>();
    }

    // Update is called once per frame
    void Update()
    {
        if(player==null)
        player = FindObjectOfType<NarutoJ>();
        // Unlike Ctr24, this check has no search for an object tagged "ene". Chan is hidden only
        // while paused or once the player's mau is 0 or below.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else Chan.SetActive(true);
        // Button visibility is recomputed from the player's t/max fields every frame. It therefore
        // follows any change to those fields without needing callbacks.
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
