/*
 * A side-scrolling fighter whose public methods (Left, Right, Thooi, JuMp, ATTACKK, Skill1–3,
 * HoiSkil, ThoiHoi) only set flags or velocities, while Update turns those flags into Rigidbody2D
 * motion, runs down the timed states and passes every flag to the Animator through Aniim. Trigger
 * and collision callbacks read the other collider's tag and set hurt, hurt1, hurt2 and die, with a
 * knockback away from that collider. While hurt1 or hurt2 is set, Update calls HealthPla.TruMau or
 * HealthPla.TruNhiuMau every frame, then clears the state after hu1 or hu2 seconds. Walking is
 * blocked while hurt, dinh or die is set, and each skill is blocked by the other two, by hurt, by
 * hoi and by being airborne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buuu : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start; every other method writes through these, so they must be assigned before
    /// any input call arrives.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set by Right and Left and cleared together only by Thooi; if both are set, the R branch in
    /// Update runs second, so rightward velocity wins.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Origin of the ground check: a circle of radius 0.1 tested against the layers in las.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public GameObject Datt;
    /// <summary>
    /// Each sk flag lasts while its demSkil counter grows; the counter is zeroed whenever its flag
    /// is off, so every skill start times from zero.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last started; Skill1–3 reset them, and while hoi is set they
    /// advance at three times real time.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Durations in seconds of the hurt1 and hurt2 states; ht1 and ht2 accumulate toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// Double-tap dash state: c counts Left/Right presses, a is the time since the first press, and
    /// b = 0.5 s is the window for the second press.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    void Start()
    {
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Added on top of the normal increment above, so with hoi set one second adds 3 to each
        // counter.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }    
        // Strictly below zero, so a value of exactly 0 does not set chet here; nothing in this
        // class clears chet.
        if (HealthPla.Mau < 0 )
        {
            chet = true; 
        }    
        // Runs before ground is refreshed on the next line, so the Animator receives the previous
        // frame's ground value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Horizontal speed is rewritten every frame while L or R is set, but only outside hurt,
        // dinh and die, so knockback velocities are left alone during those states.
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
        // Landing re-arms the single mid-air jump allowed by JuMp.
        if (ground)
        {
            doubleJump = false;
        }
        // An attack lasts until attTimer passes MaxAttTimer; ATTACKK sets att again on every call
        // without resetting the timer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }    
        // One press: wait up to b seconds for a second one. Example: Left at t = 0, Right at t =
        // 0.3 gives c = 2 before a exceeds 0.5, so the dash branch below fires.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }   
        else
        if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }    
            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }    
            a = 0;
            c = 0;
        }    
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }
        // att is forced off for the whole skill. demSkil2 gets deltaTime twice per frame (here and
        // below), so the 0.25 threshold is reached after about 0.125 s and the 3 s end after about
        // 1.5 s.
        if (sk2)
        {
            att = false;
            demSkil2 += Time.deltaTime;
            // Re-launch when either axis has slowed below 5. The quadrant picks a diagonal
            // pointing back toward the origin; for example a body at (2, −1) gets (−40, 30), up
            // and to the left. For x between −1 and 0, or y exactly 0, no branch matches and the
            // velocity is kept.
            if (Mathf.Abs(mybody.velocity.x) < 5|| Mathf.Abs(mybody.velocity.y) < 5)
            {
                if (demSkil2 > 0.25f)
                {
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(40, 30);
                        }
                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(-40, 30);
                        }
                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(-40, -30);
                        }
                    }
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(40, -30);
                        }
                    }    
                }    
            }   
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 3f)
            {
                demSkil2 = 0f;
                // Restores the gravity that SKK2 set to 0 when the skill started.
                mybody.gravityScale = 3;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        }    
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // HealthPla.TruMau is called every frame for hu1 seconds, not once per hit. At the end die
        // and hurt are cleared as well, even if hurt2 is still running.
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
        // Same as the hurt1 block, with hu2 seconds and HealthPla.TruNhiuMau.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 =0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Parameter names must match the Animator controller; speed is the unsigned horizontal
    /// velocity.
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
    /// Ignored during sk2 and sk3. A scale of −4.4 faces left, and ATTACKK reads that sign for its
    /// lunge. A press counts toward the dash only outside hurt, die and chet, but L is set
    /// regardless.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }  
        }    
    }   
    /// <summary>
    /// Clears both directions and only the horizontal velocity, so a jump or fall keeps its
    /// vertical speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }    
    /// <summary>
    /// hoi speeds the skill counters and blocks Skill1–3; it is cleared by ThoiHoi or by either
    /// hurt state in Update.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }   
    public void ThoiHoi()
    {
        hoi = false;
    }    
    /// <summary>
    /// A ground jump, plus one extra while airborne; doubleJump is cleared by Update on landing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector3(mybody.velocity.x, jumpHigh);
        }
        if (!ground)
        {
            if (!doubleJump)
            {
                mybody.velocity = new Vector3(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }
    }
    /// <summary>
    /// Has no guard on state; it lunges at a quarter of walk speed in the facing direction given by
    /// the sign of localScale.x.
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
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0f;
            sk1 = true;
        }
    }
    /// <summary>
    /// Zeroes velocity before SKK2 takes over the launch.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0f;
            sk2 = true;
            mybody.velocity = new Vector2(0, 0);
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Gravity goes to 0 until Update ends sk2. The Datt prefab is spawned at the prefab's own
    /// stored position, not at this object. After 0.2 s the body launches diagonally by quadrant,
    /// with 0 as the x boundary here, whereas Update uses −1.
    /// </summary>
    IEnumerator SKK2()
    {
        mybody.gravityScale = 0;
        Instantiate(Datt, Datt.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        if (transform.position.x < 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, 30);
            }
        }
        if (transform.position.x > 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, 30);
            }
        }
        if (transform.position.x > 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, -30);
            }
        }
        if (transform.position.x < 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, -30);
            }
        }
    }    
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0f;
            sk3 = true;
        }
    }
    /// <summary>
    /// Random.Range(1, 9) on ints returns 1–8, so i == 1 has a 1-in-8 chance of a full knockback of
    /// ±speed with die; otherwise the push is ±speed/2. The push points away from the collider's x,
    /// and vertical velocity is zeroed. The tags box, len, xg, kik and pun always set die and use
    /// the hurt2 timer.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the danh tag plays the attached AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , 0);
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
                    mybody.velocity = new Vector2(-speed/2 , 0);
                }
            }    
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , 0);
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
                    mybody.velocity = new Vector2(-speed/2 , 0);
                }
            }    
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }    
        // len throws the body up at twice jumpHigh and xg throws it down, with no horizontal
        // component.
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
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }    
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed *2 , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2 , jumpHigh);
            }
        }    
    }
    /// <summary>
    /// Runs every physics step while overlapping, so cau rerolls its 1-in-8 chance each step and
    /// box or giu keep their hurt state refreshed.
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
            int i = Random.Range(1, 9);
            if (i == 1)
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
    /// Called once per touching collider, so with several contacts the last callback in a step
    /// decides dinh; touching a wall while grounded clears it.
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
