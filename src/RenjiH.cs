/*
 * Controls a networked 2D fighter. Button methods set movement, jump, attack, charge and skill
 * flags. Update turns those flags and timers into Rigidbody2D velocity, skill durations, cooldown
 * counts and health drain. Trigger and collision callbacks apply hits, knockback and wall contact.
 * Every instance calls the Mauu RPC each frame to scale the bar tagged "Mau", and the PhotonView
 * owner broadcasts animator parameters through Aniim so all clients animate alike. The base
 * cooldown tick waits until an object tagged "ene" has been found.
 */
using UnityEngine;
using Photon;

public class RenjiH : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L hold the pressed direction until Thooi clears both.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce marks the centre of the ground probe, and las selects the layers that count as ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// sk1–sk3 flag a running skill, demSkil1–3 time how long it has run, and t1–t3 count time
    /// since each skill was last started.
    /// </summary>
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

    /// <summary>
    /// hurt blocks movement and skills. hurt1 and hurt2 are the slower and faster drain states,
    /// timed by ht1 and ht2 against hu1 and hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die marks a knockdown that ends with a hurt state. chet is set once mau reaches zero, and
    /// nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;

    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// c counts Left/Right presses for the double-tap dash, a times the gap since the first press,
    /// and b is that 0.5 s window.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    // Use this for initialization
    void Start () {
        // Health starts full, and all three skill timers start from zero.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The bar is the first object tagged "Mau"; RenjiJ looks up "Mau1", so the two fighters
        // drive separate bars.
        MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	
	// Update is called once per frame
	void Update () {
        // Until an "ene" object is found, the base tick is skipped. The charge bonus below still
        // applies, so charging alone advances the timers at twice real time.
        if (plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }

        // Charging adds 2 × deltaTime on top of the base tick, so the timers run at three times
        // real time: in 0.5 s each gains 1.5 s.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <=0)
        {
            chet = true;
        }

        // Every instance, owned or not, sends this RPC each frame, and each receiving client
        // scales the bar from its own copy of mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        // Only the owner sends animator state, so remote copies animate from the owner's values.
        // ground is still last frame's result here because the probe runs below.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All,
            ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held direction sets horizontal speed only when the fighter is not hurt, not pinned to a
        // wall in the air, and not knocked down. If both R and L are set, R wins because it is
        // applied last.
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


        // Touching ground restores the single air jump.
        if (ground)
        {
            doubleJump = false;
        }


        // att clears once attTimer exceeds MaxAttTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // The first press sets c to 1 and starts a; if a passes b (0.5 s) first, the count resets.
        // A second press in time reaches the branch below. It sets velocity once to 15 × speed in
        // the held direction (speed 10 gives 150) and resets the count. While a direction stays
        // held, the next frame's movement step sets ±speed again.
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

        // Skill1 lasts just over 2 s and leaves movement unchanged.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        // Skill2 zeroes speed and jump for just over 1 s, then sets them to 10 and 12, whatever
        // they were before.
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
        else { demSkil2 = 0; }

        // Skill3 freezes the fighter the same way for just over 3 s; Left and Right are also
        // ignored while it runs.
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
        else { demSkil3 = 0; }


        // The slower drain cancels charging and costs 1.5 mau per second for hu1 seconds; hu1 = 2
        // costs 3 mau. On expiry it clears hurt and die even if hurt2 is still running.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // The faster drain costs 2.5 per second for hu2 seconds. Both can run at once, removing 4
        // per second together.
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

    /// <summary>
    /// The bar's x scale is the health fraction: mau 30 of MauMax 100 gives 0.3. Health at or below
    /// zero gives 0.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else { MMa.transform.localScale = new Vector3(0, 1, 1); }
    }

    /// <summary>
    /// Copies the owner's flags and absolute horizontal speed into animator parameters on each
    /// client.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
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
    }

    /// <summary>
    /// Faces left by setting x scale to -4.2 and holds left. The press counts toward a dash only
    /// while the fighter is not hurt, knocked down or dead. The whole call is ignored during
    /// Skill3.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.2f, 4.2f, 1);
            L = true;
            if (!hurt && !die  && !chet)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Mirrors Left: faces right with x scale 4.2 and holds right.
    /// </summary>
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.2f, 4.2f, 1);
            R = true;

            if (!hurt && !die  && !chet)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping the vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }


    /// <summary>
    /// Charging speeds up the skill timers in Update and blocks all three skills; any hurt state
    /// switches it off.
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
    /// The two branches never both run: on ground it jumps, and in the air it allows one extra jump
    /// until Update sees ground again. During Skill2 or Skill3 jumpHigh is 0, so a jump only stops
    /// vertical motion.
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
    /// Nudges the fighter forward at a quarter of speed, in the direction given by the sign of x
    /// scale; speed 10 gives 2.5.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }
    }


    /// <summary>
    /// Starts only on ground while not hurt, not charging, and with neither other skill running.
    /// Zeroing t1 restarts its count.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Same conditions as Skill1, with Skill1 excluded instead of Skill2.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    /// <summary>
    /// Same conditions, excluding Skill1 and Skill2.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Plays this object's AudioSource on each client.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Handles hits by the other collider's tag: "danh" and "da" start the slower drain, and "cau"
    /// the faster one. Integer Random.Range(1, 9) yields 1–8, so a roll of 1 (1 in 8) also knocks
    /// down and pushes away at full speed instead of half.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner broadcasts the hit sound, so each client plays it once rather than
            // once per copy.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int rant = Random.Range(1, 9);
            if (rant == 1)
            {
                die = true;
                // Knockback points away from the hitter's x position and zeroes vertical speed.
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

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rant = Random.Range(1, 9);
            if (rant == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rant = Random.Range(1, 9);
            if (rant == 1)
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


        // "box" always knocks down but leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Launch hits always knock down. "bay" and "kik" push diagonally away at (speed,
        // jumpHigh), "pun" at twice that horizontal speed, "len" straight up at 2 × jumpHigh, and
        // "xg" straight down.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }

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
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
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
            else { mybody.velocity = new Vector2(-speed * 2, jumpHigh); }
        }
    }

    /// <summary>
    /// Runs every physics step while overlapping, so these states keep being re-set and health
    /// keeps draining. "cau" re-rolls its 1-in-8 knockdown and reapplies knockback each step.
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
            int rant = Random.Range(1, 9);
            if (rant == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }
    }

    /// <summary>
    /// Touching a wall while airborne sets dinh, which stops held-direction movement. A stay
    /// callback from any other contact, or landing, clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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

    /// <summary>
    /// Leaving a wall clears dinh whatever the ground state.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
