/*
 * Drives a 2D player character. Public methods called from input set direction, jump, attack, hoi
 * and skill flags, and Update turns those flags into Rigidbody2D velocity, timers and Animator
 * parameters. Trigger and collision callbacks set hurt, die and dinh and apply knockback; while
 * any of those three is set, held direction input stops driving velocity. The recharge timers
 * t1–t3 are read by Control16, HealthPla.Mau decides chet, and HealthPla's TruMau or TruNhiuMau
 * runs every frame a hurt loop lasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dioo : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Right and Left and cleared together by Thooi; if both are true,
    /// R's velocity is written last and wins.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// Counts up only while att is true; att clears once it passes MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// At most one of these is started at a time, because each Skill method refuses while another
    /// is set; demSkil1–3 time how long each has run.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill was last started; Control16 compares them with max1–max3 to show
    /// its buttons.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skill starts; hurt1 and hurt2 choose whether TruMau or TruNhiuMau
    /// is called each frame, for hu1 or hu2 seconds counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// chet is set once HealthPla.Mau drops below zero and this class never clears it; die marks a
    /// knockdown hit and is cleared when a hurt loop ends.
    /// </summary>
    public bool die;
    public bool chet;

    public bool hoi;
    public bool dinh;

    /// <summary>
    /// c counts Left and Right presses for the double-tap dash, a is the time since the first
    /// press, and b is the 0.5 s window.
    /// </summary>
    private int c;
    private float a;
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
        // At 60 fps each frame adds about 0.0167 s. With hoi set, the extra 2 * deltaTime makes
        // the timers run three times as fast, so a max1 of 6 is reached in 2 s.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        // Aniim runs before ground is recomputed, so the Animator receives the previous frame's
        // ground value.
        Aniim();
        // True when any collider on the layers in las overlaps a 0.1-unit circle centred on ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Skipping input here keeps knockback velocity from being overwritten by held keys. Only x
        // is replaced, so gravity and jumps keep their vertical velocity.
        if (hurt == false && dinh == false && die == false)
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
        if (ground == true)
        {
            doubleJump = false;
        }

        // Calling ATTACKK again while att is set does not restart attTimer, so the flag lasts
        // MaxAttTimer from the first call.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // A first press opens a 0.5 s window, and a lone press expires once a passes b. A second
        // press inside the window makes c 2, and that frame sets horizontal velocity to 15 times
        // speed in the held direction, so speed 10 gives 150. A later frame's movement step or
        // Thooi replaces it.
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
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }

            a = 0;
            c = 0;
        }

        // Jumping is disabled for just over 1 s; jumpHigh is then set to a fixed 12, not to the
        // value it had before.
        if (sk1 == true)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
        // Running and jumping freeze for 2 s, and Left and Right ignore input during this time; on
        // finish speed and jumpHigh are set to fixed 10 and 12.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                speed = 10;
                jumpHigh = 12;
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
            if (demSkil3 > 0.5f)
            {
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // TruMau is called once per frame until ht1 passes hu1, so the number of calls depends on
        // frame rate. Finishing also clears hurt and die even if the hurt2 loop is still running.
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

        // Same loop with TruNhiuMau and hu2; either loop cancels hoi every frame it runs.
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
        // Absolute value, so moving left or right feeds the same speed parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Facing is stored as the sign of the x scale, which ATTACKK reads. The whole call is ignored
    /// during sk2, and a press counts toward the dash only while not hurt, die or chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }

    public void Right()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Zeroing x at once stops the body instead of letting it slide on.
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
    /// Jumps from the ground are unlimited; one more is allowed in the air and restored when Update
    /// sees ground. Velocity is set, not added, so a falling body goes to exactly jumpHigh upward,
    /// or 0 during a skill.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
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
    /// Nudges the body a quarter of speed in the facing direction; speed 10 gives 2.5.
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
    /// Starts only on the ground, while not hurt, not in hoi and with no other skill running;
    /// resetting t1 hides b1 in Control16 until t1 reaches max1 again.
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
    /// Each tag sets hurt plus hurt1 or hurt2, and knockback pushes away from the collider: +x when
    /// the player is to its right. For danh, da and cau, Random.Range(1, 9) returns 1 to 8. On a 1,
    /// one hit in eight, die is also set and the push is full speed instead of half. Vertical
    /// velocity is zeroed for those three tags.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only danh plays the AudioSource, which must be on the same object.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int Ram = UnityEngine.Random.Range(1, 9);
            if (Ram == 1)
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
            int Ram = UnityEngine.Random.Range(1, 9);
            if (Ram == 1)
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
            int Ram = UnityEngine.Random.Range(1, 9);
            if (Ram == 1)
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

        // box sets flags only and leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Launches up and away; jumpHigh is 0 during sk1–sk3, which makes this a purely horizontal
        // push.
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

        // len and xg throw straight up or down at twice jumpHigh, e.g. 24 with jumpHigh 12.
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

        // Twice the horizontal push of kik.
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
    /// Runs on each physics step the overlap lasts, so box, giu and cau keep re-arming the hurt
    /// loop; cau repeats its one-in-eight die roll every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Sets hurt1 without knockback, so the TruMau loop keeps restarting for as long as the
        // overlap lasts.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int Ram = UnityEngine.Random.Range(1, 9);
            if (Ram == 1)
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
    /// Called once per contacting object, each overwriting dinh, so with several contacts the last
    /// call decides; dinh is true only for a wall touched while airborne.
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

    /// <summary>
    /// Stay no longer runs for a wall once contact ends, so dinh is cleared here.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
