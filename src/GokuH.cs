/*
 * Runs one networked fighter. Public input methods set the movement, jump, attack, hoi and skill
 * flags, and Update turns those flags and the per-skill timers into Rigidbody2D velocity and
 * changes to speed and jumpHigh. Trigger and collision callbacks set the hurt and die flags, and
 * Update drains health while they last. The owning client sends its flags to all clients through
 * Aniim, so every copy's Animator matches. Every client rescales the health bar through Mauu. The
 * control panels read t1–t3 and max1–max3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GokuH : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Right and Left set these flags and only Thooi clears them, so a direction keeps driving
    /// velocity in Update until Thooi runs.
    /// </summary>
    private bool R;
    private bool L;
    /// <summary>
    /// Update recomputes this every frame from a circle of radius 0.1 at ce tested against las;
    /// JuMp reads it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public bool SS;
    public bool SSS;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St and SSt count seconds of hoi: St while SS is off and SSt while it is on. HetS counts
    /// seconds in SS or SSS without hoi.
    /// </summary>
    public float St;
    public float SSt;
    public float HetS;

    /// <summary>
    /// Skill cooldown clocks. Skill1–Skill3 set them to zero and Update advances them; the panels
    /// show b1–b3 once a clock reaches the matching max.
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
    /// <summary>
    /// hu1 and hu2 set how many seconds hurt1 and hurt2 last; ht1 and ht2 count up toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;

    public bool hoi;

    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// c counts Left and Right presses, a holds the seconds since the first press, and b is the 0.5
    /// s window in which a second press triggers the dash.
    /// </summary>
    private int c; private float a; private float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        // Health starts full; MMa is the object tagged Mau that Mauu scales as the health bar.
        mau = MauMax;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
    void Update()
    {
        // The cooldown clocks only run once an object tagged ene exists, so they stay at zero
        // until an opponent is present.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        // SSt only advances while hoi is held in SS, so holding it there for more than 2 s moves
        // the fighter to SSS.
        if (SSt > 2)
        {
            SSS = true;
            SS = false;
            St = 0;
        }

        if (SS || SSS)
        {
            HetS += Time.deltaTime;
            // The hoi block below sets HetS back to zero every frame, so this 10 s count only runs
            // while not charging. Ten idle seconds after release drop SS and SSS, unless a skill
            // is still active at that moment.
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                SSS = false;
                HetS = 0;
            }
        }

        if (SSS == true)
        {
            SS = false;
        }

        // While hoi is held, the cooldown clocks gain an extra 2 × deltaTime, so with an opponent
        // present they run at three times normal speed. Releasing hoi clears St and SSt.
        if (hoi == true)
        {
            HetS = 0;
            if (!SS)
            {
                St += Time.deltaTime;
            }
            else
            {
                St = 0;
                SSt += Time.deltaTime;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
            SSt = 0;
        }


        if (mau <= 0)
        {
            chet = true;
        }

        // Every client redraws this fighter's health bar every frame.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // The argument order must match Aniim's parameters. The ground value sent here is the
            // one from before this frame's check below.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS, SSS);
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // When L and R are both set, R is applied second and wins. Hurt, die and a wall contact in
        // the air (dinh) block this steering.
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

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // Double-tap dash. One press opens a 0.5 s window, and a second press inside it makes c 2
        // and sets x velocity to 15 × speed; speed 10 gives 150. While sk2 runs, c stays at 2 or
        // more and the dash fires as soon as sk2 ends.
        if(c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if(c >= 2 && sk2 == false)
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

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill2 makes the body kinematic and sets speed and jumpHigh to zero for 1.5 s, or 2.5 s
        // in SSS. It then sets speed to 10 and jumpHigh to 12.
        if (sk2)
        {
            mybody.isKinematic = true;
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (SSS == false)
            {
                if (demSkil2 > 1.5)
                {
                    mybody.isKinematic = false;
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                if (demSkil2 > 2.5)
                {
                    mybody.isKinematic = false;
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill3 sets speed and jumpHigh to zero for 2.5 s without making the body kinematic, so
        // gravity and knockback still move it.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5f)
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

        // hurt1 cancels hoi and drains 1.5 health per second for hu1 seconds; hu1 = 2 costs about
        // 3. hurt2 drains 2.5 per second for hu2 seconds. Whichever ends first clears hurt and
        // die.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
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
            mau -= 2.5f * Time.deltaTime;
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

    [PunRPC]
    private void Mauu()
    {
        // The bar's x scale is mau / MauMax, so 30 of 100 gives 0.3; zero or negative health shows
        // an empty bar.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    [PunRPC]
    private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su, bool ssu)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
        myanim.SetBool("SS", su);
        myanim.SetBool("SSS", ssu);
    }

    public void Left()
    {
        // Ignored during sk2 or sk3; a negative x scale faces the fighter left. L is set even when
        // hurt, die or chet, but the press only counts toward the dash when none of them is set.
        if (sk3 == false)
        {
            if (sk2 == false)
            {
                transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
                L = true;
                if (hurt == false && die == false && chet == false)
                {
                    c++;
                }
            }
        }
    }

    public void Right()
    {
        if (sk3 == false)
        {
            if (sk2 == false)
            {
                transform.localScale = new Vector3(4.4f, 4.4f, 1f);
                R = true;
                if (hurt == false && die == false && chet == false)
                {
                    c++;
                }
            }
        }
    }

    /// <summary>
    /// Clears both directions and stops horizontal motion while keeping vertical velocity, so a
    /// jump carries on.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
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
    /// A grounded jump leaves doubleJump false, which allows one more jump in the air, and Update
    /// clears doubleJump on landing. jumpHigh is 0 during sk2 and sk3, so jumps then do nothing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges at a quarter of speed toward the side given by the scale sign, so speed 10 gives 2.5.
    /// Update clears att after MaxAttTimer.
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
    /// Setting t1 to zero hides b1 on the control panel until t1 climbs back to max1.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Skill2 also needs ground and no sk1. In SS, with an object tagged ene present, every client
    /// moves this fighter onto that object through SK2K2.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false)
        {
            if (sk3 == false)
            {
                if (sk1 == false)
                {
                    if (hoi == false)
                    {
                        if (ground)
                        {
                            t2 = 0;
                            sk2 = true;
                            if (SS == true)
                            {
                                GameObject t = GameObject.FindGameObjectWithTag("ene");
                                if (t != null)
                                {
                                    GetComponent<PhotonView>().RPC("SK2K2", PhotonTargets.All);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    [PunRPC]
    void SK2K2()
    {
        // A step of 1000 reaches the target at once; plaa is looked up here if Update has not
        // found the opponent yet.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
            if (plaa == null)
            {
                return;
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa.transform.position.x, plaa.transform.position.y, transform.position.z), 1000f);
    }

    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// After 0.2 s the fighter is placed at y = 3 at its current x; the step of 1000 makes the move
    /// immediate.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 3, transform.position.z), 1000f);
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Sets hit reactions by collider tag. Random.Range(1, 9) on ints returns 1 to 8, so danh, da
    /// and cau hits set die one time in eight with full-speed knockback, and otherwise push at half
    /// speed. The push is always away from the collider along x, and it scales with speed, which
    /// sk2 and sk3 set to 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ene")
        {
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);
        }
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int ramdom = Random.Range(1, 9);
            if (ramdom == 1)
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
            int ramdom = Random.Range(1, 9);
            if (ramdom == 1)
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
            int ramdom = Random.Range(1, 9);
            if (ramdom == 1
                )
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
        // box sets the flags without moving the body, and OnTriggerStay2D repeats this for as long
        // as the fighter stays inside.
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
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // len and xg launch straight up or straight down at twice jumpHigh.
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

        // pun knocks back at twice speed and upward at jumpHigh.
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed * 2f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2f, jumpHigh);
            }
        }
    }

    /// <summary>
    /// This runs every physics step while the colliders overlap. cau rolls its one-in-eight die
    /// chance again each step, and giu sets hurt1 again for as long as contact lasts.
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
            int ramdom = Random.Range(1, 9);
            if (ramdom == 1
                )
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
    /// dinh is true only while touching a wall in the air. Each colliding object reports here
    /// separately, and any non-wall contact or a grounded wall contact clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
