/*
 * Runs a player-controlled 2D fighter. The public methods Left, Right, Thooi, JuMp, ATTACKK,
 * HoiSkil and Skill1 to Skill3 only set flags or velocities. Update turns those flags into
 * movement, timed skill and attack states, a charged state and hurt recovery each frame. Trigger
 * and collision callbacks set the hurt, die and dinh flags and apply knockback, which Update then
 * reads to block movement and count down recovery. Aniim copies the flags into the Animator every
 * frame, and health is read and changed through the static HealthPla members.
 */
using UnityEngine;

public class Hashi : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags set by Left or Right and cleared together by Thooi; Update applies them
    /// as horizontal velocity.
    /// </summary>
    private bool R;
    private bool L;

    public bool ground;

    /// <summary>
    /// Marks that the single air jump has been used; Update clears it whenever ground is true.
    /// </summary>
    public bool doubleJump;
   
    /// <summary>
    /// Ground probe: Update tests a 0.1 radius circle at ce against the las layers to set ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Charged state, entered after more than 2 seconds of continuous hoi; while it is set, Skill3
    /// changes speed and jump height for 10 seconds.
    /// </summary>
    public bool SS;

    public bool sk1, sk2, sk3;
    public float demSkil1,demSkil2,demSkil3;

    /// <summary>
    /// St counts seconds of continuous hoi and resets to 0 on any frame hoi is false. HetS counts
    /// seconds in SS but is held at 0 while hoi is on, so the 10 second expiry starts only after
    /// charging stops.
    /// </summary>
    public float St;
    public float HetS;
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement and skills; hurt1 and hurt2 pick which HealthPla call runs each frame,
    /// and hu1 and hu2 set how many seconds each lasts.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a knockdown hit and is cleared when a hurt timer runs out; chet is set once
    /// HealthPla.Mau drops below 0, and nothing here clears it.
    /// </summary>
    public bool die,chet;

    public bool hoi;

    /// <summary>
    /// Set while touching a wall in the air, so Update stops applying held-direction velocity.
    /// </summary>
    public bool dinh;

    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim=GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (St > 2f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10f&&!hoi&&!sk1&&!sk2&&!sk3)
            {
                SS = false;
                HetS = 0f;
            }
        }
        // Charging adds 2 extra seconds per second to each skill timer, so 1 second of hoi
        // advances t1 by 3 seconds in total.
        if (hoi)
        {
            HetS = 0f;
            St+=Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else 
        {
            St = 0f;
        }
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is refreshed below, so the Animator receives the previous
        // frame's ground value.
        Aniim();
        // OverlapCircle returns a collider or null, which converts to true or false.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Because the ifs are nested, a held direction moves the body only when it is not hurt,
        // not pinned to a wall and not knocked down.
        if (!hurt&&!dinh)
        if (!die)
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
        //jump 2 lan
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
                att=false;
            }
        }
        // Double-tap dash: c counts direction presses. After one press, a times a b (0.5 second)
        // window and resets c if the window runs out. A second press inside it makes c 2 and sets
        // x velocity to 15 times speed, e.g. 150 with speed 10. On the next frame the movement
        // step above writes it back to plus or minus speed while the direction is held.
        if(c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a=0;
            }

        } else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            
            a=0;
            c = 0;
        }
        // sk1 lasts just over 1 second and sk2 just over 2; the else branches keep each counter at
        // 0 while its skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            // Outside SS, sk3 ends after 1 second. In SS it holds the player at speed 5 with no
            // jump for 10 seconds, then writes speed 10 and jumpHigh 12.
            if (!SS)
            {
                if (demSkil3 > 1)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }else
            {
                speed = 5f;
                jumpHigh = 0f;
                if (demSkil3 > 10)
                {
                    speed = 10f;
                    jumpHigh = 12f;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }else
        {
            demSkil3 = 0;
        }

        // HealthPla.TruMau is called every frame until ht1 passes hu1, and any charge is cancelled
        // on each of those frames; then hurt, hurt1 and die clear together. The hurt2 block does
        // the same with TruNhiuMau, ht2 and hu2.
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
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt= false;
                hurt2 = false;
            }
        }

    }
    /// <summary>
    /// The string names must match the parameters defined in the Animator controller.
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
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }

    /// <summary>
    /// a is seconds since the first direction press, c is the press count and b is the double-tap
    /// window in seconds.
    /// </summary>
    float a;
    int c;
    float b = 0.5f;
    public void Left()
    {
        // The sign of x scale is the facing direction that ATTACKK reads.
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        // Presses made while hurt, knocked down or defeated still set the direction but do not
        // count toward a dash.
        if (!hurt&&!die&&!chet)
        {
            c++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt&&!die&&!chet)
        {
            c++;
        }

    }
    public void Thooi()
    {
        
        R = false;
        L = false;
        mybody.velocity=new Vector2(0f, mybody.velocity.y);
    }
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi=false;
    }
    /// <summary>
    /// The first branch jumps from the ground; the second allows one more jump in the air until
    /// ground is touched again.
    /// </summary>
    public void JuMp()
    {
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
    /// <summary>
    /// Update clears att after MaxAttTimer seconds; meanwhile the body is nudged at a quarter of
    /// speed toward the facing side.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }else
        {
            mybody.velocity = new Vector2(-speed/ 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skill1 needs ground and none of hurt, sk2 or hoi; Skill2 drops the ground rule, and Skill3
    /// also refuses while sk1 is active.
    /// </summary>
    public void Skill1()
    {
        if (!hurt&&!sk2&&!hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt&&!sk1&&!hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt&&!sk1&&!sk2&&!hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes the upper bound, giving 1 to 8, so a knockdown with
            // full-speed knockback away from the collider happens 1 time in 8; otherwise knockback
            // is half speed. Vertical velocity is zeroed either way.
            int x = Random.Range(1,9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }else
            if (transform.position.x>col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }else
            {
                mybody.velocity = new Vector2(-speed /2, 0);
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);
            }
        }
        // box, bay, len, xg, kik and pun always knock down. box applies no knockback, len and xg
        // launch vertically at twice jumpHigh, and bay, kik and pun launch diagonally away from
        // the collider, pun at double horizontal speed.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;    
                die = true;
        }
        if(col.tag == "bay")
        {
            hurt=true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
            }else
            {
                mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh * 2);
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
                mybody.velocity = new Vector2(speed,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed*2,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2,jumpHigh);
            }
        }
    }

    /// <summary>
    /// Runs on every physics step while overlapping, so box and giu keep the hurt state set and cau
    /// rolls its 1 in 8 knockdown again on each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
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
    /// <summary>
    /// While in contact with something that is not a wall, or with anything while grounded, this
    /// callback clears dinh.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall"&&!ground)
        {
            dinh = true;
        }else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall")
        {
            dinh = false;
        }
    }
}
