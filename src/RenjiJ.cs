/*
 * Controls the second networked 2D fighter with the same rules as RenjiH. It differs in two ways:
 * its health bar is the object tagged "Mau1", and its skill timers tick from the first frame with
 * no opponent lookup. Input methods set flags, Update converts flags and timers into velocity,
 * skill windows and health drain, and physics callbacks apply hits and wall contact. Every
 * instance sends the Mauu RPC each frame, while only the owner broadcasts animator state through
 * Aniim.
 */
using UnityEngine;
using Photon;

public class RenjiJ : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction flags stay set from Left/Right until Thooi clears both.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ce is the ground-probe position; only layers in las count as ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// The sk flags mark a running skill, demSkil timers measure its run time, and t1–t3 count time
    /// since each skill last began.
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
    /// hurt gates movement and skills. hurt1 (1.5 mau per second) and hurt2 (2.5 per second) last
    /// hu1 and hu2 seconds, counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is a temporary knockdown. chet is the zero-health flag and is never reset in this class.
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
    /// c, a and b drive the double-tap dash: the press count, the elapsed gap, and the 0.5 s limit.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Starts at full health with the skill timers at zero.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // "Mau1" keeps this fighter's bar separate from RenjiH's "Mau" bar.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // The timers tick unconditionally here, with no wait for an opponent.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Charging triples the timer rate: 1 s of charging adds 3 s to each.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Called by every copy each frame; each client computes the bar from its local mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        // Animator state comes only from the owner. The ground value sent is the previous frame's,
        // since the probe below runs afterwards.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All,
                ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Movement input applies only outside hurt, wall-pin and knockdown. With both flags set,
        // the later R assignment decides the direction.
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


        // Grounding re-arms the air jump.
        if (ground)
        {
            doubleJump = false;
        }


        // The attack flag drops once attTimer passes MaxAttTimer.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }


        // A lone press waits up to b seconds for a second one before c resets. Two presses fire a
        // single-frame burst of 15 × speed (speed 10 gives 150), after which normal held movement
        // resumes next frame.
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

        // Skill1 runs just over 2 s with no movement change.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        // Skill2 pins speed and jump to 0 for just over 1 s, then hard-sets 10 and 12.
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

        // Skill3 freezes the fighter just over 3 s, and Left/Right are ignored meanwhile.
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

        // Charging is cancelled and mau drains at 1.5 per second until ht1 passes hu1. Ending
        // clears hurt and die even if hurt2 is still active.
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

        // The heavier drain runs alongside the other if both are set, for 4 per second combined.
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
    /// Width tracks mau / MauMax, so 75 of 100 gives 0.75; zero or negative health collapses the
    /// bar to 0.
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
    /// Applies the owner's broadcast flags and horizontal speed magnitude to this client's
    /// animator.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    /// Turns to face left with x scale -4.2. A press adds to the dash count only when the fighter
    /// is not hurt, knocked down or dead, and nothing happens during Skill3.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.2f, 4.2f, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Right-facing counterpart of Left, using x scale 4.2.
    /// </summary>
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.2f, 4.2f, 1);
            R = true;

            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Clears both directions and halts horizontal velocity immediately, keeping the vertical part.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }


    /// <summary>
    /// While charging, the timers speed up and every skill is refused; hurt drains turn it off.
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
    /// A grounded jump and the single air jump are mutually exclusive branches. A skill that zeroes
    /// jumpHigh turns either into a vertical stop.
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
    /// The forward nudge is speed / 4 toward the side given by x scale's sign.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }
    }


    /// <summary>
    /// Requires ground, no hurt, no charging, and neither Skill2 nor Skill3 running; resetting t1
    /// restarts its count.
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
    /// Excludes Skill1 and Skill3, with the other conditions as for Skill1.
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
    /// Excludes Skill1 and Skill2, with the other conditions as for Skill1.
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
    /// Plays the attached AudioSource wherever the RPC arrives.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }


    /// <summary>
    /// Dispatches on the other collider's tag. "danh"/"da" are slower-drain hits and "cau" a
    /// faster-drain hit. Each has a 1-in-8 roll (Random.Range(1, 9) over ints gives 1–8) that adds
    /// a knockdown and doubles the push from half speed to full.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The owner alone triggers the sound RPC, avoiding one playback per copy.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int rant = Random.Range(1, 9);
            if (rant == 1)
            {
                die = true;
                // The push goes away from the hitter along x, with vertical speed set to 0.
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


        // "box" knocks down without any push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // These tags always knock down and launch. "bay"/"kik" go diagonally away, "pun" at double
        // horizontal speed, "len" up at 2 × jumpHigh, and "xg" down at the same rate.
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
    /// Fires each physics step during overlap, so hurt states are refreshed and drain continues.
    /// Under "cau" a new roll and knockback happen every step.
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
    /// An airborne wall contact sets dinh and blocks held movement. Any other contact's stay
    /// callback, or standing on ground, resets it.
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
    /// Separating from a wall clears dinh unconditionally.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
