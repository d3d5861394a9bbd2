/*
 * Drives a player-controlled fighter. Public methods called from outside set movement, jump,
 * attack and skill flags, and Update turns those flags into Rigidbody2D velocity, timers and
 * Animator parameters each frame. Trigger and collision callbacks set the hurt, die and dinh flags
 * and apply knockback. While a hurt flag is set, Update drains health through HealthPla and clears
 * the flags when that hit's timer runs out. The paths share the same flags, so a skill, a hit or a
 * wall contact can block movement the input asked for. Rigidbody2D and Animator must be on the
 * same object, since Start fetches them once.
 */
using UnityEngine;

public class Kenshiro : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. Left and Right set them and Thooi clears both, and Update turns them
    /// into velocity every frame.
    /// </summary>
    private bool R;
    private bool L;

    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;


    /// <summary>
    /// Set by ATTACKK and cleared by Update once attTimer passes MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Active-skill flags. sk1 and sk2 end after 2 seconds and sk3 after 2.5, timed by demSkil1 to
    /// demSkil3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Seconds since each skill last started. Skill1 to Skill3 reset them, and Update advances them
    /// at triple speed while hoi is set.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skills. hurt1 or hurt2 chooses which health call runs each frame
    /// and whether hu1 or hu2 ends the hit.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    /// <summary>
    /// die marks a heavy hit and clears when the hurt timer expires. chet is set once HealthPla.Mau
    /// drops below zero and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;



    public bool hoi;


    /// <summary>
    /// True while touching a wall in the air, and it stops the L/R velocity writes in Update.
    /// </summary>
    public bool dinh;


    /// <summary>
    /// Double-tap dash state: c counts direction presses, a times the gap after the first press,
    /// and b is the 0.5 second window for the second press.
    /// </summary>
    float b = 0.5f;
    int c;
    float a;

    // Start is called before the first frame update
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {

        // The extra 2x while hoi is set makes the timers run at triple speed, so 1 second of hoi
        // adds 3 seconds.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }



        // The test is strictly below zero, so a health of exactly 0 does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
            // ground is only recomputed after this call, so the Animator receives the previous
            // frame's ground value.
            Aniim();


        // Grounded when any collider on the las layers lies within 0.1 units of the ce point.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // Input velocity applies only when not hurt, not pinned to a wall and not knocked down.
        // When both L and R are set, R wins because it is written last.
        if (!hurt)
        {
            if (!dinh)
            {
                if (!die)
                {
                    if (L == true)
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    }
                    if (R == true)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);
                    }
                }
            }

           
        }
      

        // Touching ground restores the second jump that JuMp allows.
        if (ground)
        {
            doubleJump = false;
        }

        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // After one press the code waits up to b seconds for a second press. If none comes, c and
        // a reset.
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
            // A second press within the window sets velocity to 15 times speed in the held
            // direction, so speed 10 gives 150. c and a then reset.
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }


        //Ki skill
        if (sk1 == true)
        {
            // Each skill stays active for a fixed time, and its counter is zeroed whenever the
            // skill is off.
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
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
        if (sk3 == true)
        {
            // sk3 roots the fighter by zeroing speed and jumpHigh, which also zeroes any knockback
            // from hits. On expiry they are set to 10 and 12, replacing any inspector values.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5)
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




        //bi danh
        if (hurt1 == true)
        {
            // Each frame of a light hit cancels hoi and calls HealthPla.TruMau, so the number of
            // calls depends on hu1 and the frame rate. When ht1 passes hu1, hurt and die clear.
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
        if (hurt2 == true)
        {
            // Heavy hits follow the same path with TruNhiuMau and hu2. Whichever of hurt1 or hurt2
            // ends first clears the shared hurt flag.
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


    void Aniim()
    {
        // Copies the state flags into Animator parameters, with speed sent as the absolute
        // horizontal velocity.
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

    public void Left()
    {
        if (sk3 == false)
        {
            // Facing is stored as the sign of localScale.x, which ATTACKK reads. Left and Right do
            // nothing while sk3 is active.
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);

            L = true;
            if (hurt == false && die == false && chet == false)
            {
                // Presses count toward the double-tap dash only while the fighter is not hurt,
                // knocked down or dead.
                c += 1;
            }
        }
      
    }

    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);

            R = true;

            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }

        
    }

    public void Thooi()
    {
        R = false;
        L = false;

        // Releasing direction input stops horizontal motion at once but keeps vertical velocity.
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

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
        // A jump from the ground leaves doubleJump false. Once airborne, one more call jumps and
        // sets it, and further calls do nothing until ground resets it.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }

    public void ATTACKK()
    {
        att = true;
        // Lunges forward at a quarter of speed in the facing direction, so speed 10 gives 2.5.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }



    }

    public void Skill1()
    {
        // A skill starts only when grounded, unhurt, not in hoi and with the other two skills off.
        // Starting it zeroes its timer.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }

    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }



    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }

    }


  


    /// <summary>
    /// Reacts to entering a trigger according to its tag. Each tag sets a hurt flag, and most push
    /// the body away from the trigger's x position, which also replaces vertical velocity.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes the upper bound and gives 1 to 8. On a 1 (one hit in
            // eight) the fighter is knocked down at full speed; otherwise the knockback is half
            // speed.
            int rank = Random.Range(1, 9);

            if (rank == 1)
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

        // Same hit as danh, without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;

            int rank = Random.Range(1, 9);

            if (rank == 1)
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

        // Heavy-hit version of the random knockback.
        if (col.tag == "cau")
        {
          
            hurt = true;
            hurt2 = true;
            int rank = Random.Range(1, 9);

            if (rank == 1)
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
        // Knocks down with heavy damage and leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }

        // Launches away and upward at jumpHigh.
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

        // Launches straight up at twice jumpHigh, and xg below does the same downward.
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

        // Gives twice the horizontal launch of kik.
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;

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

    /// <summary>
    /// Runs every physics step while inside the trigger. cau re-rolls its 1 in 8 knockdown and
    /// resets velocity each step, and giu keeps the light hurt active without knockback.
    /// </summary>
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

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int rank = Random.Range(1, 9);

            if (rank == 1)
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
                    mybody.velocity = new Vector2(speed / 2 , 0);
                }

                else
                {
                    mybody.velocity = new Vector2(-speed / 2 , 0);
                }
            }

        }

    }

    void OnCollisionStay2D(Collision2D col)
    {
        // Each contact callback overwrites dinh, so with several contacts in one step the last one
        // decides.
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving a wall clears dinh until a later stay callback sets it again.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }

    }
}
