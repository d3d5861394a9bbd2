/*
 * Runs a Unity 2D character that is steered only through its public methods and updated every
 * frame. Left, Right, Thooi, JuMp, ATTACKK, Skill1-3, HoiSkil and ThoiHoi set flags and
 * velocities. Update reads those flags to move the body, expire attacks, skills and hurt states,
 * and send every flag to the Animator through Aniim. Trigger callbacks pick damage and knockback
 * by collider tag. Collision callbacks set dinh while the character is against a "wall" in the
 * air. Skills zero speed and jumpHigh and later reset them to fixed values, so values set in the
 * Inspector last only until a skill ends.
 */
using UnityEngine;

public class Laxxus : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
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
    /// c counts Left/Right presses, a is the time since the first of them, and b is the 0.5 s
    /// window for a second press.
    /// </summary>
    int c=0;
    float a; float b=0.5f;
    public bool dinh;
    /// <summary>
    /// Both components are read from this GameObject, and Update uses them from its first frame.
    /// </summary>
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
        // Skill1-3 reset t1-t3, so each one counts the seconds since that skill last started.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // With hoi set, each timer gains 3 × deltaTime per frame in total.
        if(hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // Only this line changes chet, and it only sets it to true.
        if (HealthPla.Mau < 0) chet = true;
        // Aniim runs before ground is recomputed, so the Animator gets last frame's ground value.
        Aniim();
       // ground is true when any collider on the las layers overlaps a 0.1 radius circle at ce.
       ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Horizontal velocity is set again each frame while L or R stays set. If both are set, R
        // wins because it is assigned last.
        if (!hurt )
        {
            if (!dinh)
            {
                if (!die)
                {
                    if (L)
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    if (R)
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
            }
                
            
        }
        
        // Landing re-arms the one air jump allowed by JuMp.
        if (ground) doubleJump = false;

        // att ends once attTimer passes MaxAttTimer. Calling ATTACKK again during an attack does
        // not restart the timer.
        if (att)
        { 
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Example: Right at 0 s makes c 1 and a starts counting. Right again at 0.3 s makes c 2,
        // so the next frame dashes at 15 × speed (150 when speed is 10) and clears c. With no
        // second press before a passes 0.5 s, c returns to 0. The dash branch does not check hurt
        // or dinh.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            if (R)
            mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            a = 0;
            c = 0;
        } 
            // While a skill runs, speed and jumpHigh are 0. After 1 s, or 3 s for sk3, they become
            // 10 and 12. When the flag is off, demSkil is held at 0 so the next use counts from
            // zero.
            if (sk1)
        {

            speed = 0;
            jumpHigh = 0;

            demSkil1 +=  Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else demSkil1 = 0;
        if (sk2)
        {

            speed = 0;
            jumpHigh = 0;

            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }

        }
        else demSkil2 = 0;
        // sk3 also stops Left and Right from turning or adding to c.
        if (sk3)
        {

            speed = 0;
            jumpHigh = 0;

            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }

        }
        else demSkil3 = 0;
        // While hurt1 is set, HealthPla.TruMau runs every frame for hu1 seconds and hoi is
        // cancelled. Afterward hurt and die are cleared.
        if (hurt1)
        {hoi = false;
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
        // Same as the hurt1 block but with TruNhiuMau and hu2. If hurt1 and hurt2 overlap,
        // whichever ends first clears hurt for both.
        if (hurt2)
        {hoi = false;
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
    /// The parameter names must match the Animator controller. "speed" gets the absolute x
    /// velocity, so both directions drive it the same way.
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
    /// A negative x scale flips the sprite, and ATTACKK reads that sign to pick its direction. L
    /// stays set until Thooi runs, and R is not cleared here.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }

    
    /// <summary>
    /// Clears both direction flags and stops horizontal motion but keeps vertical velocity.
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
    /// On the ground the second branch is skipped, so one press gives one jump. While a skill holds
    /// jumpHigh at 0, a jump only zeroes vertical velocity.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
        
    }
    /// <summary>
    /// Lunges forward at a quarter of speed in the facing direction, for example 2.5 when speed is
    /// 10.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y); 
    }
    /// <summary>
    /// The three skills exclude each other and need ground, no hurt and no hoi.
    /// </summary>
    public void Skill1()
    {
        if (!hurt&&!sk3&& !sk2&&!hoi)
        if (ground)
        { t1 = 0;sk1 = true;}
    }
    public void Skill2()
    {
        if (!hurt && !sk3&& !sk1 && !hoi)
            if (ground)
            { t2 = 0; sk2 = true; }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
            if (ground)
            { t3 = 0; sk3 = true; }
    }
    /// <summary>
    /// Random.Range(1, 9) on ints returns 1-8. So "danh", "da" and "cau" have a 1-in-8 chance to
    /// set die with knockback at full speed, and otherwise knock back at half speed, always away
    /// from the collider and with vertical velocity 0. Only "danh" plays the AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ram = Random.Range(1, 9);
            if (ram == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ram = Random.Range(1, 9);
            if (ram == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ram = Random.Range(1, 9);
            if (ram == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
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
                mybody.velocity = new Vector2(speed, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
        // "len" launches the character up at 2 × jumpHigh, and "xg" drives it down at the same
        // rate.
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
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed,jumpHigh);
            else
                mybody.velocity = new Vector2(-speed,jumpHigh);
        }
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
        }
    }
    /// <summary>
    /// This runs every physics step while the overlap lasts, so "cau" rolls the 1-in-8 chance again
    /// each step and "giu" keeps setting hurt1.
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
            int ram = Random.Range(1, 9);
            if (ram == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed / 2, 0);
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }

    }
    /// <summary>
    /// Every other collision that stays, ground included, sets dinh to false. When a wall and the
    /// ground touch together, the last callback decides the value.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall"&&!ground )
        {
            dinh = true;
        }
        else dinh = false;
    }
    /// <summary>
    /// Leaving a wall clears dinh so L and R move the body again.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
        }
    }
}
