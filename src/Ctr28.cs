/*
 * Shows a control overlay only on the client that owns its PhotonView, and binds it to the first
 * RenjiH found in the scene. Each frame it toggles Chan by pause state, by whether an object
 * tagged "ene" exists, and by the player's mau. It shows b1, b2 and b3 when the player's t1..t3
 * reach max1..max3. The public methods take no arguments and only forward to the matching RenjiH
 * method.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr28 : MonoBehaviour
{
    public RenjiH player;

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



    void Start()
    {
        // A deactivated GameObject receives no Update calls, so on clients that do not own this
        // view none of the per-frame logic below runs.
        if (GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<RenjiH>();
    }
    void Update()
    {
        // Both lookups repeat every frame until they succeed, so an "ene" object or a RenjiH that
        // appears after Start is still picked up.
        if(En==null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if(player==null)
        {
            player = FindObjectOfType<RenjiH>();
        }
        // Any one of these hides Chan: the game is paused (timeScale 0), no "ene" object has been
        // found yet, or mau is at zero or below.
        if (Time.timeScale == 0 || En==null || player.mau <=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // The test is >=, so with max1 = 5 a t1 of 4.9 keeps b1 hidden and 5.0 shows it; b2 and b3
        // follow the same rule.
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
