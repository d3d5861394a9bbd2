/*
 * Drives a 2D fighter from public input methods, physics and trigger contacts. Input methods
 * mostly set flags, facing or velocity. Each frame, Update advances the timers, re-applies held
 * movement and ends skills and hurt states when their timers run out, and Aniim copies the flags
 * into Animator parameters. The trigger handlers turn the tag of what was touched into hurt flags
 * and a knockback velocity. Wall contacts set dinh, which, like hurt and die, blocks held
 * movement.
 */
using UnityEngine;

public class Jotaro : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags: Left or Right sets them and only Thooi clears them. When both are set,
    /// Update applies R last, so rightward wins.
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
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// Press counter for the dash: Left or Right adds one, and Update turns two presses within b
    /// seconds into a dash. a is the window's timer.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;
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
        // Skill cooldown clocks; Control8 treats t1 >= max1 as ready. While hoi is true they gain
        // an extra 2 * deltaTime and so run three times as fast: one second of hoi adds 3 to each.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // Only sets chet. While chet is true, Left and Right stop counting dash presses.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        // The ground test runs after Aniim, so the Animator sees the previous frame's value; JuMp
        // also reads this cached result.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held direction is re-applied every frame. While hurt, dinh or die is set, velocity is
        // left to physics and knockback.
        if (hurt == false && dinh == false && die == false)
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
        // A single press opens a window of b (0.5) seconds; if no second press arrives in time,
        // the count returns to 0.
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
            // Second press inside the window gives a burst of 15 * speed in the held direction,
            // e.g. 150 with speed 10. Next frame the held-movement step sets normal speed again,
            // so the burst lasts one frame. With no direction held, the counter just resets.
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
        // Skill1 pins jumpHigh to 0 for just over one second, then sets it to 12 rather than to
        // its earlier value. demSkil1 is zeroed while the skill is off, so each use starts from 0.
        if (sk1 == true)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                jumpHigh = 12f;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill2 also sets speed to 0 for just over two seconds, then writes the fixed values 10
        // and 12 over whatever speed and jumpHigh held before.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
            {
                demSkil2 = 0;
                speed = 10f;
                jumpHigh = 12f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // While hurt1 is set, HealthPla.TruMau is called once per frame, so the call count follows
        // frame rate: hu1 = 0.5 at 60 fps gives about 30 calls. When either hurt timer ends it
        // clears hurt and die, even if the other timer is still running.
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
    /// Parameter names must match the Animator controller; speed is sent as the absolute horizontal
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
    /// Ignored during Skill2. Faces left by mirroring the x scale, which ATTACKK reads as facing.
    /// Counts a dash press unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    public void Right()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Clears both held directions and stops horizontal motion at once, keeping vertical velocity.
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
    /// Jumps from the ground, or once in the air while doubleJump is false; Update clears
    /// doubleJump whenever ground is true. jumpHigh is 0 during any of the three skills, so jumps
    /// then give no lift.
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
    /// Lunges at a quarter of speed in the facing direction, 2.5 with speed 10. If L or R is set,
    /// the next Update replaces this velocity.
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
    /// <summary>
    /// Refused while hurt, in the air, while hoi is set or while another skill runs; starting it
    /// zeroes t1 to restart its cooldown.
    /// </summary>
    public void Skill1()
    {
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
    /// danh, da and bay set hurt1, which drives TruMau in Update; the other tags set hurt2, which
    /// drives TruNhiuMau. For danh, da and cau, Random.Range(1, 9) returns 1 to 8, so y == 1 is a
    /// one-in-eight chance of die with a knockback of full speed. Otherwise the push is speed / 2.
    /// In these three cases the push points away from the collider on x and zeroes vertical speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Requires an AudioSource on this object.
            gameObject.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int y = Random.Range(1, 9);
            if (y == 1)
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
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int y = Random.Range(1, 9);
            if (y == 1)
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
            int y = Random.Range(1, 9);
            if (y == 1)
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
        // The launching tags set die on every hit and use jumpHigh for lift, so a hit taken while
        // a skill has zeroed jumpHigh gives no lift; xg pushes downward instead.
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
                mybody.velocity = new Vector2( -speed, jumpHigh);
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

    /// <summary>
    /// Runs every physics step while the overlap lasts. box keeps die set. giu re-sets hurt1, so
    /// TruMau calls go on for as long as the contact does. cau rerolls its one-in-eight die chance
    /// and restarts its knockback each step.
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
            int y = Random.Range(1, 9);
            if (y == 1)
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
    /// dinh marks touching a wall while airborne. Each contact reports separately, so touching a
    /// non-wall object in the same step can clear dinh again.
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
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
