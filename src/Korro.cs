/*
 * Runs the player-controlled fighter. Button handlers set movement, jump, attack and skill state,
 * and Update turns that state into Rigidbody2D velocity and timed changes each frame. Left and
 * Right latch a direction and count taps for a double-tap dash, and Update applies walking, the
 * dash, the cooldowns t1..t3, skill durations and hurt countdowns. Aniim mirrors the flags into
 * the Animator. Trigger callbacks apply damage states and knockback from tagged colliders, and
 * wall contacts set dinh to suspend walking while airborne.
 */
using UnityEngine;

public class Korro : MonoBehaviour
{
     Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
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
    /// Cooldown clocks read by Control35, which shows skill button N once tN &gt;= maxN; each Skill
    /// method resets its own clock to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    /// <summary>
    /// Set while touching a "wall" in the air; it suspends walking.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// c counts direction taps for the dash, a times the window since the first tap, and b is the
    /// window length of 0.5 s.
    /// </summary>
    int c;
    float a;
    float b=0.5f;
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
        // Cooldowns run at 1× normally and at 3× while hoi is set. Here hoi has no timer: it lasts
        // until ThoiHoi or a hurt state clears it.
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        if (hoi)
        {
            t1+=2*Time.deltaTime;
            t2+=2*Time.deltaTime;
            t3+=2*Time.deltaTime;
        }

        // chet is set only when HealthPla.Mau drops below zero, so exactly zero does not set it
        // here.
        if(HealthPla.Mau<0)
        {
            chet=true;
        }
        // Aniim runs before ground is refreshed, so the Animator sees the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Walking re-applies velocity every frame while L or R is latched. R is applied second, so
        // it wins if both are set. During sk2 or sk3, speed is 0 and walking has no effect.
        if (!hurt && !dinh&&!die)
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
       
        // ATTACKK starts att; it clears once attTimer passes MaxAttTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Double-tap dash: the first press makes c 1 and opens a 0.5 s window. A second press
        // inside it makes c 2, and the next frame sets 15×speed in the latched direction, e.g. 150
        // with speed 10, then resets c and a. If the window expires first, the count starts over.
        if(c==1)
        {
            a+=Time.deltaTime;
            if(a>b)
            {
                c=0;
                a=0;
            }
        }else if(c>=2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);

            }
        
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a=0;
            c=0;
        }
       

        // sk1 lasts just over two seconds.
        if (sk1)
        {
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
        
        
        
        // While sk2 runs, speed and jumpHigh stay 0, so walking, the dash and jumps do nothing.
        // When it ends they are set to 10 and 12, whatever they held before.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Same as sk2; sk3 also makes Left and Right ignore presses.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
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
        // Light hurt: calls HealthPla.TruMau each frame until ht1 passes hu1, cancelling hoi, then
        // clears hurt, hurt1 and die together.
        if (hurt1)
        {
            hoi=false;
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
        // Heavy hurt works the same with TruNhiuMau and hu2; whichever state ends first clears
        // hurt.
        if (hurt2)
        {
            hoi=false;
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
    /// Ignored during sk3. Otherwise it faces left, latches L until Thooi, and counts a dash tap
    /// unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
            L = true;
            if (!hurt&&!die&&!chet)
            {
                c++;
            }
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            R = true;
            if (!hurt&&!die&&!chet)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping vertical speed.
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
    /// Allows one jump from the ground and one more in the air; doubleJump clears whenever Update
    /// detects ground.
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
    /// Starts the timed att state and nudges forward at a quarter of speed, with direction taken
    /// from the sign of localScale.x.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// The three skills exclude each other and need ground, no hurt and no hoi. Readiness against
    /// maxN is not checked here; Control35 shows the button only once tN &gt;= maxN.
    /// </summary>
    public void Skill1()
    {
        if (!hurt&&!sk3&&!sk2&&!hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt&&!sk3&&!sk1&&!hoi&&ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt&&!sk1&&!sk2&&!hoi&&ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    
/// <summary>
/// Each tag sets a hurt level and pushes away from the collider. For "danh", "da" and "cau", one
/// hit in 8 (Random.Range(1, 9) gives 1–8) sets die with a full-speed push, and the rest push at
/// half speed. Only "danh" plays the AudioSource this object must have.
/// </summary>
void OnTriggerEnter2D(Collider2D col)
    {
       if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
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
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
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
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
         // These tags always set die. "box" adds no push, "len" and "xg" launch up or down at
         // twice jumpHigh, and "bay", "kik" and "pun" push away and up, with "pun" at double
         // speed.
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
            die=true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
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
            die=true;
            mybody.velocity = new Vector2(0f,jumpHigh*2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die=true;
            mybody.velocity = new Vector2(0f,-jumpHigh*2);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die=true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed,jumpHigh);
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
            die=true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed*2,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }

    }
    /// <summary>
    /// Runs every physics step while overlapping, so these tags re-arm the hurt state after each
    /// countdown ends; "cau" re-rolls its die chance each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
    }
    /// <summary>
    /// Runs for every touching collider each physics step. A "wall" while airborne sets dinh, while
    /// any other contact, or a wall while grounded, clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        {
            if (col.gameObject.tag=="wall"&&!ground)
            {
                dinh = true;
            }
            else
            {
                dinh = false;
            }
        }
    }
     /// <summary>
     /// Leaving a wall always releases the cling, even if still airborne.
     /// </summary>
     private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
