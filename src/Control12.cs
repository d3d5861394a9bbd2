using UnityEngine;
using UnityEngine.UI; 


/// <summary>
/// UI glue: each public method is a button handler that forwards to the Inuyaa found at Start.
/// </summary>
public class Control12 : MonoBehaviour {
    public Inuyaa player;
    
    
    //khi dung chieu thi chuyen mau cua nut
    public GameObject b1, b2, b3, Chan;//nut chan
    private float a, b, c;//chieu
    private float aMax, bMax, cMax;// nhap hang tuong ung



    // Use this for initialization
    void Start ()
    {
        // This replaces any player set in the inspector with the first Inuyaa in the scene.
        player = FindObjectOfType<Inuyaa>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        //dung game thi an nut chan
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        //neu dung chieu nut se chuyen mau
		if(player.t1 >= player.max1)//hoa 1
        {
            // The button is shown once the cooldown counter reaches its maximum, meaning the skill
            // is ready.
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2)//hoa 2
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3)//hoa 3
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }
    }

    public void cLeft()//Trai
    {
        player.Left();
    }

    public void cRight()//Phai
    {
        player.Right();
    }

    public void cThoi()//Thoi
    {
        player.Thooi();
    }
    public void dJumpp()//Nhay
    {
        player.JuMp();
    }
    public void eAttackkkk()//Danh thuong
    {
        player.ATTACKK();
    }
    public void fHoi()//Bat dau hoi
    {
        // Hoi stays on until gThoiHoi is called, so the two must be wired as press and release.
        player.HoiSkil();
    }
    public void gThoiHoi()//ket thuc hoi
    {
        player.ThoiHoi();
    }
    public void hSkill1()//rasengan
    {
        player.Skill1();
    }
    public void iSkill2()//Nong
    {
        player.Skill2();
    }
    public void kSkill3()//Shairingan
    {
        player.Skill3();
    }
}
