/*
 * Controls a networked 2D fighter. Public input methods only set flags or velocities; Update turns
 * those flags into movement and runs every timer: attack, skills, the SS state, hurt damage and
 * the t1–t3 counters. Update also broadcasts the health bar and, from the owner only, the animator
 * state through Photon RPCs. Trigger and collision callbacks read the other collider's tag to
 * start hurt states and knockback, and they mark wall contact. Shared flags such as hurt, sk1–sk3,
 * hoi and dinh are how these parts gate one another.
 */
using UnityEngine;
using System.Collections;

public class FriezaH : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags set by Left and Right and cleared only by Thooi; while set, Update
    /// keeps applying horizontal velocity.
    /// </summary>
    bool R, L;

    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Double-tap state: c counts Left/Right presses, a times the first press, and b is the 0.5 s
    /// window. If the window passes after one press, c returns to 0; a second press within it
    /// triggers a dash at 15 times speed.
    /// </summary>
    float a = 0, b = 0.5f;
    int c = 0;

    public bool att;
    public float attTimer, MaxAttTimer;

    public bool SS;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float St, HetS;
    /// <summary>
    /// Each counter grows with time and is zeroed when its skill fires. Nothing in this class
    /// compares it to max1–max3.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;

    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;


    // Use this for initialization
    void Start () {
        // Health starts full. The counters start at zero even though Skill1–Skill3 do not read
        // them.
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
        // Retried until an "ene"-tagged object exists. Until then the counters do not grow from
        // this branch.
        if (plaa == null)
        {

            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 = t1 + Time.deltaTime;
            t2 = t2 + Time.deltaTime;
            t3 = t3 + Time.deltaTime;
        }

        // Holding hoi for more than 2 s switches SS on.
        if (St > 2)
        {
            SS = true;
        }

        // SS ends only after more than 10 s with no hoi and no skill active. Because hoi zeroes
        // HetS every frame, the 10 s count starts when hoi stops.
        if(SS == true)
        {
            HetS = HetS + Time.deltaTime;
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }


        if(hoi == true)
        {
            HetS = 0;
            St = St + Time.deltaTime;
            // Combined with the base increment, the counters grow three times as fast while hoi is
            // on, provided an "ene" object has been found. At 60 fps that is 3/60 s per frame.
            t1 = t1 + 2 * Time.deltaTime;
            t2 = t2 + 2 * Time.deltaTime;
            t3 = t3 + 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }

        // Nothing in this class sets chet back to false.
        if (mau <= 0)
        {
            chet = true;
        }

        // Sent every frame from every copy, not only the owner's. Each receiving client scales the
        // bar from its own value of mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // The argument order must match the parameters of Aniim. ground is sent before it is
            // recomputed below, so the animator gets the previous frame's value.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }

        // Grounded when any collider on layers las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is ignored while hurt, stuck to a wall, or in the die state. If L and R are
        // both set, R wins because it is applied last.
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

        // With speed 10, a double-tap gives a dash velocity of ±150. The dash waits, and c stays
        // at 2 or more, while sk2 is active.
        if (c == 1)
        {
            a = a + Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2 && sk2 == false)
        {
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


        // Each skill flag clears itself after just over 1 s, and its counter is held at zero while
        // the skill is off.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;

        }



        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;

        }

        // sk3 roots the character. On ending it sets speed and jumpHigh to 10 and 12, whatever
        // values they had before.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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

        // hurt1 drains 1.5 mau per second and cancels hoi. With hu1 = 1 about 1.5 mau is lost.
        // Ending it also clears hurt and die, even if hurt2 is still running.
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


        // hurt2 drains 2.5 mau per second for hu2 seconds. It has the same side effects as hurt1.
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
    void Mauu()
    {
        // The bar's x scale is the health fraction: mau 30 of MauMax 60 gives 0.5. Zero or
        // negative health gives scale 0.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }


    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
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



    /// <summary>
    /// Ignored during sk2 or sk3. It faces left by setting the x scale to -4.4, and it counts the
    /// press toward a double-tap only when not hurt, in die or in chet.
    /// </summary>
    public void Left()
    {
        if (sk3 == false && sk2 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
            L = true;

            if (hurt == false && die == false && chet == false)
            {
                c++;


            }
        }
    }

    public void Right()
    {
        if (sk3 == false && sk2 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;


            }
        }
    }

    /// <summary>
    /// Releases both directions and stops horizontal motion at once.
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
    /// On the ground this sets upward speed. In the air it allows one extra jump, which doubleJump
    /// blocks until Update sees ground again.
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
    /// Lunges a quarter of speed in the facing direction, taken from the sign of the x scale. With
    /// speed 10 that is 2.5.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Only from the ground and when not hurt, charging or in another skill. It zeroes t1 and
    /// starts the 1 s sk1 timer.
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
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;

            // The 40-unit dash only happens while SS is off. It runs 0.2 s later on every client's
            // copy.
            if(SS == false)
            {
                GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);
            }
        }
    }
    /// <summary>
    /// Runs on every client that receives the RPC, so each copy starts its own delayed push.
    /// </summary>
    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// After 0.2 s it sets horizontal velocity to ±40 in the current facing direction.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(40, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-40, mybody.velocity.y);
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Only the "danh" trigger sends this, and only from the owning copy.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag check is independent. Most hits knock the character away from the collider on x,
    /// with no vertical speed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
    

        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes the upper bound, so hj is 1 to 8. A 1-in-8 roll sets
            // die and knocks back at full speed; otherwise it knocks back at half speed.
            int hj = Random.Range(1, 9);
            if (hj == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);

                }
            }
        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int hj = Random.Range(1, 9);
            if (hj == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);

                }
            }

        }


        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int hj = Random.Range(1, 9);
            if (hj == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);

                }
            }
        }

        // These tags always set die without a roll.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }


        // "bay" and "kik" knock back at speed and jumpHigh, and "pun" at twice speed. "len" and
        // "xg" launch straight up or down at twice jumpHigh.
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

        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2f);


        }

        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2f);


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
    /// Runs every physics step while overlapping. "cau" re-rolls each step and resets velocity on
    /// every roll.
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
            int hj = Random.Range(1, 9);
            if (hj == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);

                }
            }
        }
    }

    /// <summary>
    /// dinh blocks steering while the character touches a wall in the air. A contact with any other
    /// collider in the same step can clear a dinh that a wall just set.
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
