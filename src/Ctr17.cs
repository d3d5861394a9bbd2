/*
 * Drives an on-screen control set for a FriezaH character. Each frame it finds the FriezaH
 * instance and the first object tagged "ene". It hides Chan while time is paused, while no such
 * object exists, or while the player's mau is zero or below. It shows b1, b2 or b3 only once the
 * matching t counter has reached its max. Each public parameterless method forwards one call to
 * the player. Start deactivates the object unless its PhotonView belongs to the local client.
 */
using UnityEngine;

public class Ctr17 : MonoBehaviour {
    public FriezaH player;
    public GameObject b1, b2, b3, Chan;
    GameObject En;

    float a = 0, b = 0, c = 0, aMax, bMax, cMax;
    // Use this for initialization
    void Start () {
        if (gameObject.GetComponent<PhotonView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else 
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<FriezaH>();
	}
	
	// Update is called once per frame
	void Update () {
        // Both lookups are retried every frame while the reference is null, so objects spawned
        // after Start are still picked up.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<FriezaH>();
        }
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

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
