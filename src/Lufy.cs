/*
 * Drives a 2D player character through per-frame flags. Public methods such as Left, Right, JuMp,
 * ATTACKK and the Skill methods mostly set flags, timers or velocity. Update then advances every
 * timer, applies walking and a double-tap dash, ends skills and hurt states when their counters
 * run out, and pushes the flags to the Animator through Aniim. Trigger and collision callbacks set
 * hurt, die and dinh and apply knockback, which Update's movement gate then respects. t1, t2 and
 * t3 are cooldown clocks that Control26 compares with max1 to max3.
 */
using UnityEngine;

public class Lufy : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
   public float speed, jumpHigh;
    /// <summary>
    /// Left and Right set these and Thooi clears both; Update turns them into horizontal velocity.
    /// </summary>
    bool R, L;
   public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays true until attTimer exceeds MaxAttTimer, then Update resets both.
    /// </summary>
    public float attTimer, MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks walking and skills; hurt1 and hurt2 pick which health call Update repeats,
    /// lasting hu1 and hu2 seconds as counted by ht1 and ht2.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    /// <summary>
    /// Set once HealthPla.Mau drops below zero; nothing in this class clears it, and it stops Left
    /// and Right from counting toward a dash.
    /// </summary>
    public bool chet;
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air; it stops L and R from setting velocity.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// c counts direction presses, a times the gap since the first, and b is the 0.5 second window
    /// in which a second press makes a dash.
    /// </summary>
    int c;
    float a;
    private float b = 0.5f;
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // With hoi set, the clocks gain 3 times deltaTime per frame in total, so a 6 second
        // cooldown refills in 2 seconds.
        if(hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if(HealthPla.Mau<0)
        {
            chet = true;
        }
        // Runs before ground is recomputed, so the Animator sees the previous frame's ground
        // value.
        Aniim();
        // Grounded means any collider on the las layers lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // If both L and R are set, R is applied last and wins.
        if(hurt==false&&dinh==false&&die==false)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // The first press sets c to 1 and starts a, and the count resets if a passes b. A second
        // press inside that window makes c 2, so the next frame sets velocity to 15 times speed in
        // the held direction, overriding walking. With speed 10, that is a 150 unit per second
        // burst.
        if (c == 1)
        {
            a = a + Time.deltaTime;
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
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // Skill1 freezes walking and jumping for 0.7 seconds by zeroing speed and jumpHigh, then
        // sets them to the fixed values 10 and 12, not to whatever they held before.
        if(sk1==true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1>0.7f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill2 and Skill3 hold their flags for 3 and 7 seconds; the else branches keep their
        // counters at zero between uses.
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
           if(demSkil2>3)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
           if(demSkil3>7)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // While hurt1 is set, hoi is cancelled and HealthPla.TruMau is called every frame, not
        // once, until ht1 passes hu1; then hurt, die and hurt1 clear.
        if(hurt1==true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
           if(ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same for hurt2 with TruNhiuMau and hu2; because both timers clear the shared hurt flag,
        // the one that ends first lifts the movement lock.
        if (hurt2 == true)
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
    /// <summary>
    /// Copies the state flags into the Animator parameters named in each call, and passes
    /// horizontal speed as an absolute value so facing doesn't affect it.
    /// </summary>
    void Aniim()
    {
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
    /// Faces left at a 3.5 scale and counts toward a dash only when not hurt, dying or chet; R is
    /// left as it was, so only Thooi stops the motion.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);
        L = true;
        if (hurt == false&&die==false&&chet==false)
            c ++;

    }
    public void Right()
    {
        transform.localScale = new Vector3(3.5f, 3.5f, 1);

        R = true;
        if (hurt == false && die == false && chet == false)
            c ++;

    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once while keeping vertical
    /// velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }
    public void HoiSkil()
    {
       
            hoi = true;
        
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// On the ground the first branch jumps; in the air the second allows one extra jump, which
    /// landing re-arms in Update. Both read ground from the last Update.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges a quarter of speed in the facing direction, which comes from the sign of
    /// localScale.x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// A skill starts only when grounded and not hurt, with hoi off and the other two skills idle;
    /// it resets its own clock and plays the AudioSource on ce. Skill3 follows the same rules but
    /// plays no sound.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t1 = 0;
                sk1 = true;
                ce.GetComponent<AudioSource>().Play();
            }
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            if (ground == true)
            {
                t2 = 0;
                sk2 = true;
                ce.GetComponent<AudioSource>().Play();
            }
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t3 = 0;
                sk3 = true;
            }
        }
    }
    /// <summary>
    /// For each hit tag, hurt plus hurt1 or hurt2 is set, and any push goes away from the other
    /// collider's x. Pushes scale with the current speed, so during Skill1, when speed is 0,
    /// horizontal knockback is zero.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes its upper bound, so this gives 1 to 8, and a is 1
            // one time in eight. That case sets die and pushes at full speed; otherwise the push
            // is half speed, and vertical velocity is zeroed either way.
            int a = Random.Range(1, 9);
            if(a==1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }

        }
        // Same roll and knockback as for danh, without a sound.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }

        }
        // Sets hurt2 rather than hurt1, so Update calls TruNhiuMau instead of TruMau.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }

        }
        // Always sets die, with no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
          
            {
                die = true;
            }

        }
        // These tags always set die and launch the body. bay and kik send it away and up by
        // jumpHigh, len sends it straight up and xg straight down at twice jumpHigh, and pun sends
        // it away at twice speed.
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
    /// <summary>
    /// Runs every physics step while the colliders overlap, so box and giu set their hurt flags
    /// again each step, and the cau roll repeats, making die more likely the longer the overlap
    /// lasts.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {

        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            
            {
                die = true;
            }

        }
       
        // giu sets hurt and hurt1 without die or knockback.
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }

        }
    }
    /// <summary>
    /// Called once for each touching collider, so the last call in a step decides dinh; touching a
    /// wall while grounded gives false.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        // Clears dinh only when contact with a wall ends; leaving any other collider leaves it
        // unchanged.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
