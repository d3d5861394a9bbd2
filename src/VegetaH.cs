/*
 * Drives a networked 2D fighter: input methods set direction, jump, attack, charge (hoi) and skill
 * flags, and Update turns them into Rigidbody2D velocity while timing each flag out. Trigger and
 * collision callbacks act on the other collider's tag to start hurt states and knockback, and hurt
 * states drain mau. Each frame every copy calls Mauu on all clients to rescale the bar tagged
 * "Mau", and the owner sends its flags through Aniim so every client's Animator matches.
 */
using UnityEngine;

public class VegetaH : MonoBehaviour {

    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Set by Left/Right and cleared only by Thooi; Update reapplies their velocity every frame,
    /// and if both are set the R branch runs last and wins.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Turns on once hoi has been held for over 2 s (St &gt; 2) and turns off 10 s after hoi ends,
    /// provided no skill is active.
    /// </summary>
    public bool SS;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float St;
    public float HetS;
    /// <summary>
    /// Restart at 0 when their skill starts, advance with time once plaa is found, and gain an
    /// extra 2x rate whenever hoi is held.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// Two damage-over-time states draining 1.5 and 2.5 mau per second for hu1 and hu2 seconds;
    /// hurt blocks movement and new skills.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die blocks movement and tap counting until a hurt state expires; chet is set at mau &lt;= 0
    /// and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;

    public GameObject MMa;

    // Use this for initialization
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
	
	// Update is called once per frame
	void Update () {

        // FindGameObjectWithTag returns null when nothing has the tag, so the search repeats every
        // frame, and t1..t3 only get the normal increment once an "ene" object exists.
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

        if (St > 2f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // The hoi branch below zeroes HetS every frame, so the 10-second count really starts
            // when hoi is released; an active skill postpones the switch-off.
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
        }

        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Added to the normal increment, a held hoi runs each skill timer at 3x; St resets the
            // moment hoi stops, so reaching 2 s needs one unbroken hold.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Every copy sends this each frame, and each client's Mauu then reads that client's local
        // mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts; ground here is last frame's value because the overlap
            // test runs below, and speed is sent as an absolute value.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }



        // Overlap circle of radius 0.1 at ce, tested against the las layers.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Input velocity is skipped while hurt, pinned on a wall in the air (dinh) or under die,
        // so knockback velocity is left untouched.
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
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // Double-tap dash: one tap starts a 0.5 s window; a second tap inside it makes the next
        // frame set 15x speed toward the held side, e.g. speed 10 gives 150. During sk2 the count
        // stays at 2 or more and the dash fires when sk2 ends, if a direction is still held.
        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else if (tapCount >= 2)
        {
            if (!sk2)
            {
                if (L)
                {
                    mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
                }
                if (R)
                {
                    mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
                }
                tapTimer = 0;
                tapCount = 0;
            }
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            // sk1 lasts just over 1.3 s and sk2 just over 0.7 s; their counters reset whenever the
            // skill is off.
            if (demSkil1 > 1.3f)
            {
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3)
        {
            // sk3 zeroes speed and jumpHigh, so walking, jumping and speed-scaled knockback all
            // stop; after 2.5 s they become the fixed values 10 and 12, not their earlier values.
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

        // Each hurt state cancels hoi and drains mau until its timer passes its limit, e.g. hu1 =
        // 2 drains about 3 mau. Whichever ends first clears hurt and die while the other may keep
        // draining.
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
        if(hurt2)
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
    /// <summary>
    /// Sets the bar's x scale to mau / MauMax, e.g. 30 / 100 gives 0.3; non-positive mau gives 0,
    /// so the bar never flips.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    /// <summary>
    /// Parameter names must match those in the Animator Controller.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee,bool hhoh,bool chett, float sp, bool su)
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
    }



    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;
    public void Left()
    {
        if (!sk3)
        {
            // The sign of the x scale is the facing that ATTACKK reads; facing changes even while
            // hurt, and only tap counting is gated.
            transform.localScale = new Vector3(-4.4f, 4.4f, 1.0f);
            L = true;
            if (!hurt)
            {
                if (!die)
                {
                    if (!chet)
                    {
                        tapCount++;
                    }

                }
            }
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1.0f);
            R = true;

            if (!hurt)
            {
                if (!die)
                {
                    if (!chet)
                    {
                        tapCount++;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Stops horizontal motion at once rather than letting physics slow the body.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// Stays on until ThoiHoi runs or an active hurt1/hurt2 state clears it.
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
    /// A grounded jump leaves doubleJump false, so one air jump remains; that air jump sets it, and
    /// only landing, checked in Update, clears it again.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground)
        {
            if (!doubleJump)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }
    }
    /// <summary>
    /// Lunges speed/4 toward the facing side, e.g. 2.5 for speed 10; a held L or R overrides it on
    /// the next frame.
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
    /// Needs ground and no hurt, sk2, sk3 or hoi; it doesn't check sk1, so a repeat press zeroes t1
    /// but not demSkil1.
    /// </summary>
    public void Skill1()
    {
        if (!hurt)
        {
            if (!sk3)
            {
                if (!sk2)
                {
                    if (!hoi)
                    {
                        if (ground)
                        {
                            t1 = 0;
                            sk1 = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Unlike Skill1, usable in the air.
    /// </summary>
    public void Skill2()
    {
        if (!hurt)
        {
            if (!sk3)
            {
                if (!sk1)
                {
                    if (!hoi)
                    {
                        t2 = 0;
                        sk2 = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// While sk3 is on, Left and Right are ignored entirely.
    /// </summary>
    public void Skill3()
    {
        if (!hurt)
        {
            if (!sk1)
            {
                if (!sk2)
                {
                    if (!hoi)
                    {
                        t3 = 0;
                        sk3 = true;
                    }
                }
            }
        }
    }

    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Knockback always pushes away from the other collider's x and replaces the whole velocity, so
    /// vertical motion is cancelled unless a jump component is given.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            // Only the owner sends, so each client plays the sound once.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // Int Random.Range excludes the max, so ran is 1..8: a 1-in-8 roll sets die with
            // full-speed knockback, otherwise the push is half speed.
            int ran = Random.Range(1, 9);
            if(ran == 1)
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

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        // Sets die without any knockback.
        if(col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "bay")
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
        // Launches straight up at twice jumpHigh, e.g. 24 for jumpHigh 12; "xg" mirrors it
        // downward.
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
        // Doubles the push of "kik": (20, 12) for speed 10 and jumpHigh 12.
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
    /// Runs every physics step while overlapping, so these tags keep re-arming hurt states and
    /// "cau" rerolls its 1-in-8 chance each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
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
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
    /// dinh is true only while touching a wall in the air; any non-wall contact clears it, so with
    /// several contacts the last callback decides.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall")
        {
            if (!ground)
            {
                dinh = true;
            }
            else
            {
                dinh = false;
            }
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh even mid-air.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            
                dinh = false;
            
        }
    }
}
