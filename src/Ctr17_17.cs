/*
 * Runs an on-screen control set for a FriezaJ character, with no "ene" lookup. Chan is hidden only
 * while time is paused or the player's mau is zero or below. Each frame b1, b2 and b3 show only
 * when t1, t2 or t3 has reached max1, max2 or max3. Each public method forwards one call to the
 * player. Start keeps the object active only on the client that owns its PhotonView.
 */
using UnityEngine;

public class Ctr17_17 : MonoBehaviour {
    public FriezaJ player;
    public GameObject b1, b2, b3, Chan;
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
            player = FindObjectOfType<FriezaJ>();
    }
	
	// Update is called once per frame
	void Update () {
        // Retried every frame while null, so a FriezaJ spawned after Start is still found.
        if (player == null)
        {
            player = FindObjectOfType<FriezaJ>();
        }
        if (Time.timeScale == 0 || player.mau <= 0)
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
