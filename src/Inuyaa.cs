/*
 * Runs a player-controlled 2D character. Outside callers such as Control12 call the public methods
 * (Left, Right, Thooi, JuMp, ATTACKK, HoiSkil, ThoiHoi, Skill1–3), which set flags. Update turns
 * those flags into Rigidbody2D velocity, timers and Animator parameters each frame. Cooldown
 * counters t1–t3 rise every frame and go back to zero when their skill starts, and each skill flag
 * clears itself after a fixed time. Trigger and collision callbacks set hurt, die and dinh, which
 * block walking and drain HealthPla each frame until hu1 or hu2 seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

// Bind Class To Any GameObject
public class Inuyaa : MonoBehaviour {

    //Rigidbody Physics
    private Rigidbody2D mybody;
    private Animator myanim;

    //Movement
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
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Skill1–3 reset these counters but never compare them with max1–max3, so any cooldown check
    /// is done by code that reads both, as Control12 does to light its buttons.
    /// </summary>
    public float t1, t2, t3;//thoi gian hoi chieu tung chieu
    public float max1, max2, max3;//thoi gian toi da hoi chieu

    //Hit,Hurt,Die
    public bool hurt;//bat su kien bi choi
    public bool hurt1;//gai
    public bool hurt2;//mua shao
    /// <summary>
    /// hu1 and hu2 are how many seconds a hurt1 or hurt2 state keeps draining health; ht1 and ht2
    /// are the running counters for those states.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die marks a knock-back hit and blocks walking until the hurt timer ends; chet is set once
    /// HealthPla.Mau drops below zero and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;
    //Hồi
    public bool hoi;
    //pinfh Tuog
    public bool dinh;//tuong

    /// <summary>
    /// c counts Left/Right presses for the dash. One press opens a b = 0.5 s window timed by a, and
    /// a second press inside that window triggers the burst.
    /// </summary>
    private int c;
    private float a;//thoi gian doi
    private float b = 0.5f;//giay

    // Use this for initialization
    void Start () {
        //time ban dau cua chieu
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent <Rigidbody2D>();
        myanim = GetComponent <Animator>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        //check hoi
        if(hoi)
        {
            // While hoi is set, the cooldowns advance three times as fast: one deltaTime above
            // plus two here. For example, at deltaTime 0.02, t1 grows by 0.06 each frame.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // The test is strict, so health exactly at 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is recomputed below, so the "ground" parameter shows last
        // frame's value.
        Aniim();
       
        //kiem tra mat dat
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

        //xoay phai trai
        if (!hurt && !dinh && !die)
        {
            // L and R can both be true at once; R is assigned last, so it wins. Both stay set
            // until Thooi clears them.
            if (L)
            {
                // di trai
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);

            }

            if (R)
            {
                // di phai
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        //ATTACK
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        //delay bac thang
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                // di trai
                mybody.velocity = new Vector2(15 * -speed, mybody.velocity.y);

            }

            if (R)
            {
                // di phai
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        //SKILL
        if (sk1)
        {
            
            demSkil1 += Time.deltaTime;
            // MoveTowards with a step of 100 snaps y straight to -3.8 every frame while the skill
            // runs.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            // Skill 1 ends just after 1 s, skill 2 after 2 s and skill 3 after 1.5 s, each
            // measured by its own counter.
            if (demSkil1 > 1)
            {                
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            // Zeroing the counter while the skill is off keeps leftover time from cutting the next
            // use short.
            demSkil1 = 0;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }

        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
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
        // Both hurt paths clear hurt and die when they expire. If hurt1 and hurt2 overlap, the
        // first to expire clears hurt while the other keeps draining.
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


    //func 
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

    }


    /// <summary>
    /// Facing flips through the sign of the x scale even while hurt; only the dash counter is
    /// guarded.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            //bậc thang
            c++;
        }

    }

    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }

    }

    /// <summary>
    /// Releasing a direction clears both L and R and zeroes the horizontal speed, keeping the
    /// vertical speed.
    /// </summary>
    public void Thooi()// gong la nhu cu thoi
    {
        R = false;
        L = false;

        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    //func hoi
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    public void JuMp()
    {

        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        // Requiring !ground means a jump from the ground does not use up the double jump in the
        // same call.
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //danh
    public void ATTACKK()
    {
        // att stays true until attTimer passes MaxAttTimer in Update; calling again while att is
        // set does not restart attTimer.
        att = true;
        if (transform.localScale.x > 0)
        {
            //di chuyen chuc xiu
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    //skill1
    public void Skill1()
    {
        // The call is ignored when hurt, while another skill or recovery is active, or in the air.
        // It does not check sk1 itself, so calling again during the skill resets t1 but not
        // demSkil1.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
        
    }
    //skill 2
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
           
            sk2 = true;
        }
    }
    //skill3
    //kunai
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
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(int, int) excludes the maximum, so a is 1 to 8. A heavy knock-back at
            // full speed therefore has a 1 in 8 chance; otherwise the push is at half speed, away
            // from the collider's x.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        // "da" acts like "danh" but plays no sound.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        // "cau" acts like "da" but uses the hurt2 timer and TruNhiuMau.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }
        // "box" sets the heavy-hit flags without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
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
        // "len" and "xg" launch straight up or down at twice jumpHigh.
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh*2);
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
            // "pun" launches like "kik" but with twice the horizontal speed.
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }
    }
    //kiem tra xem ben trong
    private void OnTriggerStay2D(Collider2D col)
    {

        // Stay runs every physics step while overlapping, so these flags are set again after the
        // hurt timer clears; staying inside keeps health draining, and "cau" rolls the 1 in 8
        // chance again each step.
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }

        }
    }
    //kiem tra xem va cham tuong
    private void OnCollisionStay2D(Collision2D col)
    { 
        // With several contacts, the last callback in a step decides dinh, because any non-wall
        // contact sets it false.
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    //kiem tra k va cham nua
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
