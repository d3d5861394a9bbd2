using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Bind Class To Any GameObject
public class GokuuP : MonoBehaviour {

    //Rigidbody Physics
    private Rigidbody2D mybody;
    private Animator myanim;

    //Movement
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;//check khi nhan vat dung tren mat dat
    public bool doubleJump;//check nhay 2 lan
    public Transform ce;//va cham
    public LayerMask las;// va cham

    //danh thuong
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    //skill
    public bool SS;//onn
    public bool SSS;//siuu onn
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float St = 0;//thoi gian

    public float SSt = 0;
    public float HetS = 0;
    public float t1, t2, t3;//thoi gian hoi chieu tung chieu
    public float max1, max2, max3;//thoi gian toi da hoi chieu

    //Hit,Hurt,Die
    public bool hurt;//bat su kien bi choi
    public bool hurt1;//gai,
    public bool hurt2;//mua shao
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public float demm;
    

    //Hồi
    public bool hoi;
    public float Hoii;
    private float hho;
    //du doaba m
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    //du doan m
    public bool tele;//teliport
    private float a;
    private int m;
    private float b = 1.5f;//giay


    private void Start()
    {
        // This starts the 3 s hold before movement is allowed.
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene"); //robot
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);//bien neu nhu so luong robot lon hon 1 thi random 1 trong số n robot
        }
        else
        {
            m = 0;//neu chi co 1 robot thi m = 0;
        }
        //time ban dau cua chieu
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update()
    {
        // This re-scans when no target was found or the chosen one has been destroyed. m stays
        // inside the new array because the int Range excludes its upper bound.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))//neu so luong robot bang 0 hoac lon han 0 va robot dang ở mc m bị null thìpppj ưu tìn lại ấy,
        {
            plaa = GameObject.FindGameObjectsWithTag("ene"); //robot
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);//bien neu nhu so luong robot lon hon 1 thi random 1 trong số n robot
            }
            else
            {
                m = 0;//neu chi co 1 robot thi m = 0;
            }
        }
        t1 += Time.deltaTime;//time hoi chieu
        t2 += Time.deltaTime;//time hoi chieu
        t3 += Time.deltaTime;//time hoi chieu
        // SS turns on after more than 1.5 s of hoi spent outside SS. Another 1.5 s of hoi with SS
        // on then raises SSS.
        if (St > 1.5f)
        {
            SS = true;//bat dk
        }
        // SSt is reset only when hoi ends. Once it passes 1.5, SS is cleared every frame it gets
        // set again, and SSS stays the mode for the rest of the hoi.
        if(SSt > 1.5f)
        {
            SSS = true;
            SS = false;//tat luon onn
            St = 0;//gan lai bien St = 0
        }
        if (SS || SSS)
        {
            HetS += Time.deltaTime;
            // The 10 s timeout cannot run down during hoi, because hoi resets HetS each frame. It
            // also waits while any skill is active.
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                SSS = false;
                HetS = 0;
            }
        }
        if (SSS)//neu SSS bat thi
        {
            SS = false;//SS tat
        }
        //check hoi
        if (hoi)
        {
            Hoii += Time.deltaTime;//thoi gian hoi
            if (Hoii >= hho)
            {
                hoi = false;//khong hoi nua tat
                Hoii = 0;
            }
            HetS = 0;
            if(!SS)
            {
                St += Time.deltaTime;//thoi gian hoi chieu de bat ray hay siu ray
            }
            else
            {
                St = 0;//tat
                SSt += Time.deltaTime;//bat siu ray
            }
            // This is added on top of the base rate above, so cooldowns run three times as fast
            // during hoi. A max1 of 6 is reached after 2 s instead of 6.
            t1 += 2 * Time.deltaTime;//nang toc do hoi chieu len
            t2 += 2 * Time.deltaTime;//nang toc do hoi chieu len
            t3 += 2 * Time.deltaTime;//nang toc do hoi chieu len
        }
        else
        {
            St = 0;
            SSt = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;//thoi gian bang 3 giay di chuyen
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movement is also held off for the first 3 s after Start, while demm counts up.
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi)
        {
            Movve();
            
        }
        //kiem tra mat dat
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        

        
        // Each frame starts a new coroutine. The flip lands 0.5 s later, and sk2/sk3 are checked
        // when it starts, not when it lands.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)//neu vị trí của nhân vật lớn banj enemy thì
            {//quay lại 
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        
        //sightAtt
        if (!hurt && !sk1 && !sk2 && !sk3)//neu khog tan cong giu thi kiem tra nguoi choi
        {
            // While hurt or in a skill, sightAtt keeps its last value, and the attack below still
            // acts on it.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);//vẽ một đường ở giữa 2 đối tượng
        }
        if (sightAtt)
        {
            Attackk();//tan cong
            // Attacking ends hoi.
            hoi = false;
        }
        else
        {
            att = false;//khong tan cong
        }
        //tele
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        //SKILL
        if (sk1)
        {

            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // sk2 holds the body kinematic with speed and jump at zero for 1.5 s, or 2.5 s in SSS. It
        // then sets speed to 10 and jumpHigh to 12 whatever they were before.
        if (sk2)
        {
            //lửa -> nhanh
            mybody.isKinematic = true;//khi bat cu skj nao la ko nhan vat khong the di chuyen bang phim 
            speed = 0;//xet speed = 0
            jumpHigh = 0;//xet jumpHigh = 0
            demSkil2 += Time.deltaTime;
            if (!SSS)
            {
                if (demSkil2 > 1.5f)
                {
                    mybody.isKinematic = false;
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                if (demSkil2 > 2.5f)
                {
                    mybody.isKinematic = false;
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }


        }
        else
        {
            demSkil2 = 0;
        }
        // sk3 zeroes speed and jump for 2.5 s, blocks movement and turning, and ends with the same
        // fixed 10 and 12.
        if (sk3)
        {
            //lửa -> nhanh
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else
        {
            demSkil3 = 0;
        }
        //HURT
        if (hurt1)
        {
            // This runs every frame until ht1 passes hu1, so TruMau is called once per frame for
            // the whole hurt time. Ending either hurt1 or hurt2 clears hurt and die, even if the
            // other is still counting.
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }

        }
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    //FUNCTION
    IEnumerator XOOay1()
    {
        if (!sk3 && !sk2)//neu bat su kien nay len thi khog guay nha
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk3 && !sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }

    void Aniim()
    {
        //anim
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
        myanim.SetBool("SSS", SSS);
    }

    void Movve()
    {
        // Range(1, 100) gives 1 to 99 and is rolled once per frame, so every branch chance is per
        // frame. Walking has 10 in 99, dashing 11 in 99 when tele is off.
        int c = Random.Range(1, 100);
        if (!hurt)
        {
            if (c >= 1 && c <= 10)
            {
                // A positive x scale means facing right, so velocity follows the current facing.
                if (transform.localScale.x > 0)
                {//quay mat qua trai neu khi nhin sang ben phai
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            //tele
            if (c >= 50 && c <= 60 && !tele)
            {
                // The dash runs at five times speed. Tele then blocks another dash until a exceeds
                // b, 1.5 s later.
                if (transform.localScale.x > 0)
                {//quay mat qua trai neu khi nhin sang ben phai
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            //dungg
            if (c > 10 && c < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (c == 80)//neu c = 80 thi nhay
            {
                Jumpp();//nhay
            }
            if (c == 83 && !att)//neu ko dang tan cong su dung hoi chieu
            {
                //hoi luon khong tan cong nua enemy chet y
                HoiSkil();//hoi
            }
            if (c == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (c == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (c == 40 && t3 >= max3)
            {
                Skill3();
            }
        }

    }
    //skill
    public void HoiSkil()
    {
        // Hoi lasts a random 1 to 3.5 s, unless a hit or an attack ends it sooner.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {
        // On the ground both branches run, so a ground jump also sets doubleJump. It is cleared
        // again in any frame where the ground check still hits.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {//tan cong khi di chuyen
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }

    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;

            sk2 = true;
            // Long Guts
            if (SS)
            {
                if (plaa.Length > 0 && plaa[m] != null)//robot khong null
                {
                    // With a max distance of 1000, this moves straight onto the target's x and y
                    // in one step, keeping this object's z.
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa[m].transform.position.x, plaa[m].transform.position.y, transform.position.z), 1000);
                }
            }
        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        // This runs 0.2 s after touching an "ene" trigger and puts the body at y 3, keeping x.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 3f, transform.position.z), 1000);
    }
    //skill 3
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;

        }
    }
    //collision kiemr tra tu truoc
    private void OnTriggerEnter2D(Collider2D col)
    {
        //thoima
        if (col.tag == "ene")
        {
            StartCoroutine(SKK2());
        }
        if (col.tag == "danh")
        { //bị choi 
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Range(1, 9) gives 1 to 8, so one hit in eight is heavy: die is set and knockback is
            // full speed, otherwise half. The push always points away from the collider and zeroes
            // vertical velocity.
            int a = Random.Range(1, 9);
            if (a == 1)
            {//random de gui hay dai
                die = true;
                if (transform.position.x > col.transform.position.x)//neu robot ben trai
                {//texu di chyen sang trai trung ruy Enemy
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {//neu gui nhe
                if (transform.position.x > col.transform.position.x)//robot ben trai va di chuyen sang trai
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {//hieu ung khi len den tran 
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
    }
    //kiem tra xem ben trong
    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // Stay fires on every physics step inside the trigger, so the 1 in 8 roll and the
        // knockback repeat the whole time.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
    }
}
