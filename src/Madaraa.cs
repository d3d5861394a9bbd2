/*
 * Drives a player-controlled 2D fighter. Public methods such as Left, Right, Thooi, JuMp, ATTACKK
 * and the Skill calls set flags and velocities, and Update turns those flags into movement, timed
 * skill states and damage over time. Trigger and collision callbacks set the hurt, die and dinh
 * flags, which Update reads to block walking and then counts down. Aniim copies the flags into
 * Animator parameters before the ground check runs, so the animator sees the previous frame's
 * ground value. Health lives in the static HealthPla, which Update reads and drains while a hurt
 * state lasts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Madaraa : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left or Right and cleared only by Thooi, so movement continues
    /// every frame until Thooi is called.
    /// </summary>
    bool R;
    bool L;
    /// <summary>
    /// Result of the overlap test at ce, refreshed each Update; it gates jumping, skill starts and
    /// the wall-cling flag.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set when the mid-air jump is used and cleared whenever ground is true, which allows one
    /// extra jump per airtime.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// Seconds each skill state has run; the skill ends once its counter passes 1, 2 or 10 seconds.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// These counters rise every frame and are reset to zero when the matching skill starts, so
    /// they read as seconds since that skill was last used.
    /// </summary>
    public float t1,t2,t3;
    public float max1,max2,max3;
    /// <summary>
    /// hurt blocks walking and skill starts; hurt1 and hurt2 select which HealthPla drain runs each
    /// frame, for up to hu1 or hu2 seconds.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die is a knocked-down state that is cleared when a hurt timer expires; chet is set once
    /// health drops below zero and is never cleared here.
    /// </summary>
    public bool die,chet;
    public bool hoi;
    /// <summary>
    /// True while pressed against a wall in the air; it stops horizontal input so the body is not
    /// pushed into the wall.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// a times the gap since the first tap of a double tap; b is that window, half a second.
    /// </summary>
    float a, b = 0.5f;
    /// <summary>
    /// Count of direction taps within the window; Left and Right raise it, and Update resets it.
    /// </summary>
    int c;
    // Use this for initialization
    void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        // While hoi is set the counters gain an extra two times deltaTime, so they run three times
        // as fast: 0.1 s of frames adds 0.3.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // The strict test means a health of exactly zero does not set chet.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // OverlapCircle returns a collider or null, and the implicit conversion makes it true when
        // anything on layer mask las is within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // When both L and R are held, the R branch runs last and wins.
        if (!hurt && !dinh && !die)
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
        if (ground == true)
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
        // Double-tap dash: one tap starts the half-second timer and clears the count if it
        // expires. If a second tap arrives first, c reaches 2 and the next Update sets a one-frame
        // burst of 15 times speed in the held direction; with speed 10 that is 150 units per
        // second. Unlike walking, this branch does not check hurt or dinh.
        if (c==1)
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
            if (L == true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // Skill 1 pins jumpHigh to zero for just over one second, then restores it to a fixed 12
        // rather than the value it had before.
        if (sk1)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1>1f)
            {
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
            {
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Skill 3 halves movement to speed 5 and disables jumping for ten seconds, then sets speed
        // 10 and jumpHigh 12.
        if (sk3 )
        {
            speed = 5;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f)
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
        // TruMau is called once per frame for as long as hurt1 stays set, so the total damage
        // depends on frame count over hu1 seconds. Expiry clears hurt and die as well, so either
        // timer ending frees the character even if the other is still running.
        if (hurt1 == true)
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
        // Same countdown for the heavier hits, calling TruNhiuMau each frame for hu2 seconds.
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
    /// Animator parameter names must match the controller's exactly; speed uses the absolute
    /// horizontal velocity so facing does not change its sign.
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
    /// Flipping localScale.x to -3 turns the sprite to face left, and ATTACKK reads that sign. A
    /// tap only counts toward a dash when not hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    /// <summary>
    /// Clears both held directions and kills horizontal velocity while keeping vertical motion, so
    /// a fall or jump is not interrupted.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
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
    /// <summary>
    /// On the ground only the first branch fires, because ground is still true. In the air the
    /// second branch gives one extra jump until the next ground contact resets doubleJump.
    /// </summary>
    public void JuMp()
    {
        if(ground==true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(ground==false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Sets att and lunges forward at a quarter of speed in the direction given by the sign of
    /// localScale.x; Update clears att once attTimer exceeds MaxAttTimer.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x >0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Each skill needs the character grounded, unhurt, not charging and not in a conflicting
    /// skill. Starting it resets its cooldown counter.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi && ground)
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
    /// Tags pick the hit type. danh, da and cau have a 1-in-8 chance to also set die and knock back
    /// at full speed, otherwise at half speed. Knockback always points away from the collider: if
    /// this body is to its right, x is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The int overload of Random.Range excludes the upper bound, so h is 1 to 8.
            int h = Random.Range(1, 9);
            if (h == 1)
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
        if(col.tag=="da")
        {
            hurt = true;
            hurt1 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
        // box, len, xg, kik and pun always knock down and use the heavier hurt2 drain; bay knocks
        // down but uses hurt1.
        if (col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag=="bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }

        }
        // Launches straight up at twice jumpHigh; xg below uses the same speed straight down.
        if(col.tag=="len")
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
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step during overlap, so box and giu keep re-arming their hurt flags.
    /// Each step inside cau rolls a fresh 1-in-8 knockdown.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag=="giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
    /// <summary>
    /// Each colliding object reports separately, so a stay on any non-wall contact, such as the
    /// floor, clears dinh as well.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag=="wall" && ground ==false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving the wall releases the horizontal-input block.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
