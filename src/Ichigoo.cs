/*
 * Runs a 2D fighter whose actions come from outside calls. The public methods set direction, jump,
 * attack, hoi and skill flags. Update then regrows cooldowns, steers from those flags, times the
 * attack, skill and hurt states, and copies every flag into the Animator. Trigger and collision
 * callbacks turn tagged contacts into hurt states with knockback; for some tags there is a
 * one-in-eight roll for the heavier die state. No skill can start while another is active or while
 * airborne, and starting one zeroes its own timer among t1 to t3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Ichigoo : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left and Right set these, and only Thooi clears them. While set, Update keeps rewriting
    /// horizontal velocity. If both are set, R is applied after L and wins.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started. Skill1 to Skill3 do not compare these with max1 to
    /// max3; Control2 does.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt blocks steering and skills. hurt1 and hurt2 choose which HealthPla method Update calls
    /// each frame and which limit, hu1 or hu2, ends the state.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// c counts Left/Right presses for a double-tap dash. a times the window, and the window closes
    /// after b seconds.
    /// </summary>
    private int c;
    private float a;
    private float b =0.5f;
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
        // Timers grow 1 per second, or 3 per second while hoi holds. For example, 2 seconds of hoi
        // adds 6 to t1.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // chet is only ever set here, never cleared, once HealthPla.Mau drops below zero.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is resampled, so the Animator gets the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Steering stops while hurt, against a wall in the air (dinh) or in die, so knockback
        // velocity is left as set.
        if (!hurt && !dinh && !die)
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
  
        // The attack state lasts until attTimer passes MaxAttTimer, then clears itself.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A first press sets c to 1 and starts a. A second press before a passes b (0.5 s) makes c
        // 2. The next Update then sets 15 times speed in the held direction, e.g. speed 4 gives
        // 60, and resets both. This branch runs after normal steering, so it overrides it for that
        // frame.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }else if(c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed *15, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed * 15, mybody.velocity.y);
            }
            a = 0; c = 0;
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            // A maxDistance of 100 places y exactly at -3.8 whenever it is less than 100 away. x
            // and z are kept. This repeats each frame the skill runs.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8F, transform.position.z),100);
            // sk1 ends after 1.5 s, sk2 after 1 s, and sk3 after 1.5 s while held at y = -1.8.
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8F, transform.position.z), 100);
            if (demSkil2 > 1f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }

        if (sk3)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -1.8F, transform.position.z), 100);
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        // hurt1 and hurt2 can run together, each on its own timer. Whichever finishes first clears
        // the shared hurt and die flags while the other keeps calling its HealthPla method.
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
                hurt = false;
                hurt2 = false;
            }

        }
    }
    /// <summary>
    /// The parameter names must match the Animator controller. speed is the absolute x velocity, so
    /// facing does not affect it.
    /// </summary>
    private void Aniim()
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
    }
    /// <summary>
    /// Facing is stored in the sign of localScale.x, which ATTACKK reads. L is set without clearing
    /// R.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);

            L = true;
        // Presses made while hurt, die or chet do not count toward the dash.
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1);

            R = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    /// <summary>
    /// Clears both directions and zeroes only horizontal velocity; vertical motion continues.
    /// </summary>
    public void Thooi()
    {
        R = false; L = false;
        mybody.velocity = new Vector2( 0, mybody.velocity.y);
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
    /// Only one branch can run per call. Jumping from the ground leaves doubleJump false, so one
    /// air jump follows; Update resets doubleJump on landing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// The lunge is a quarter of speed in the facing direction.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed /4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Each skill refuses to start while hurt, during hoi, off the ground, or while either other
    /// skill runs.
    /// </summary>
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
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Each tag is tested separately. Random.Range(1, 9) yields 1 to 8, so ss == 1 is a 1-in-8
    /// chance of die with full-speed knockback; otherwise knockback is half speed. Direction is
    /// away from the collider's x, and vertical velocity is zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                    
                }
                else
                {
                    mybody.velocity = new Vector2(-speed,0);

                }
                
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);

            }
        }
        
        // Same handling as "danh" but without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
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
        // Same roll as "danh", but it enters hurt2, so HealthPla.TruNhiuMau runs and hu2 ends it.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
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
                mybody.velocity = new Vector2(speed /2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed /2, 0);

            }
        }
        // Sets die with no knockback; velocity is left unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always die, launching away horizontally and upward at jumpHigh.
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
        // Launches straight up at twice jumpHigh, e.g. jumpHigh 8 gives 16.
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;

            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        // Drives straight down at twice jumpHigh.
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
                mybody.velocity = new Vector2(0, -jumpHigh*2 );
           
           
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
        // Like "kik", but with double horizontal speed.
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
    /// Runs every physics step while overlapping, so hurt states are refreshed continuously. For
    /// "cau", the 1-in-8 die roll repeats each step of contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Keeps hurt1 going without any knockback.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ss = UnityEngine.Random.Range(1, 9);

            if (ss == 1)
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
                mybody.velocity = new Vector2(speed / 2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);

            }
        }
    }
    /// <summary>
    /// dinh holds only while touching a "wall" in the air. Any other stay contact, or being
    /// grounded, clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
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
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
