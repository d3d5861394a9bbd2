/*
 * Drives a 2D player character. Public methods set direction, jump, attack, hoi and skill flags,
 * and Update turns those flags into Rigidbody2D velocity, timers and Animator parameters. Every
 * skill pins the body at y -3.8 and freezes running and jumping while it lasts; the third also
 * mirrors the skil3 object when facing left. Trigger and collision callbacks set hurt, die and
 * dinh with knockback, and while any is set held direction stops driving velocity. HealthPla.Mau
 * decides chet, and TruMau or TruNhiuMau runs every frame a hurt loop lasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Kizaruu : MonoBehaviour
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
    public float attTimer;
    /// <summary>
    /// attTimer counts up only while att is set; att clears once attTimer passes MaxAttTimer.
    /// </summary>
    public float MaxAttTimer;

    /// <summary>
    /// Its x scale is set to -0.3 during sk3 when facing left and back to 0.3 when sk3 ends; its y
    /// scale is kept.
    /// </summary>
    public GameObject skil3;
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
    /// Seconds since each skill was last started, growing three times as fast while hoi is set;
    /// max1–max3 are the matching public thresholds.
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
        // At 60 fps each frame adds about 0.0167 s; with hoi the timers run three times as fast,
        // so a threshold of 6 is reached in 2 s.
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
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // Skipping input here keeps knockback velocity from being overwritten by held keys; only x
        // is replaced, so vertical motion continues.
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
        // Landing restores the one air jump JuMp allows.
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

        // A first press opens a 0.5 s window, and a lone press expires once a passes b. A second
        // press inside it makes c 2, and that frame sets horizontal velocity to 15 times speed.
        // Speed 10 gives 150, but during a skill speed is 0, so a dash then moves nothing.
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

        // MoveTowards with a 1000-unit step reaches the target in one call for any distance under
        // 1000, so the body is snapped to y -3.8 every frame the skill runs. Speed and jumpHigh
        // stay 0 for 2 s and are then set to fixed 10 and 12.
        if (sk1 == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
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
        // Same pin and freeze, lasting 1.5 s.
        if (sk2 == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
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
        // Lasts 2 s, with an x scale below -0.1 counted as facing left. Left and Right still work
        // during sk3, so turning right after the flip leaves skil3 mirrored until the skill ends.
        if (sk3 == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
            if (transform.localScale.x < -0.1f)
            {
                skil3.transform.localScale = new Vector3(-0.3f, skil3.transform.localScale.y,1);
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                skil3.transform.localScale = new Vector3(0.3f, skil3.transform.localScale.y,1);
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
    /// Facing is stored as the sign of the x scale, which ATTACKK and sk3 read; this works even
    /// during a skill. A press counts toward the dash only while not hurt, die or chet.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.5f ,3.5f, 1);
        L = true;
        if(hurt == false && die == false && chet == false)
        {
            c++;
        }
    }

    public void Right()
    {
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
        R = true;
        if (hurt == false && die == false && chet == false)
        {
            c++;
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
    /// Jumps from the ground are unlimited, and one more is allowed in the air. Velocity is set,
    /// not added, so a jump gives exactly jumpHigh upward, which is 0 while a skill runs.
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
    /// Nudges the body a quarter of speed in the facing direction; speed 10 gives 2.5, and 0 during
    /// a skill.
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
    /// Starts only on the ground, while not hurt and with no other skill running; hoi does not
    /// block it. Resets t1 to 0.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }
    }


    /// <summary>
    /// Same gate as Skill1, excluding the other two skills; resets t2.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    /// <summary>
    /// Same gate as Skill1, excluding the other two skills; resets t3.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false &&  ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each tag sets hurt plus hurt1 or hurt2, and knockback pushes away from the collider: +x when
    /// the player is to its right. For danh, da and cau, Random.Range(1, 9) returns 1 to 8. On a 1,
    /// one hit in eight, die is set and the push is full speed instead of half. Pushes scale with
    /// speed, so during a skill they are 0.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only danh plays the AudioSource, which must be on the same object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int Ram = UnityEngine.Random.Range(1, 9);
            if(Ram == 1)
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
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Launches up and away; during a skill both speed and jumpHigh are 0, so the launch is (0,
        // 0).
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

        // Sets hurt1 without knockback, so the TruMau loop keeps restarting while the overlap
        // lasts.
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
        if (col.gameObject.tag =="wall" && ground == false)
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
