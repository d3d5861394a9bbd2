/*
 * Controls a networked 2D fighter with Photon. Input methods set flags, and Update turns them into
 * movement, a double-tap dash, attack and skill timing, and mau drain while hurt. Hit triggers set
 * hurt and die and push the body away, and wall contact in the air sets dinh. The skill counters
 * start running from the first frame. Health is drawn on the object tagged Mau1.
 */
using UnityEngine;

public class MadaraJ : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;


    public float speed;
    public float jumpHigh;

    bool R;
    bool L;

    /// <summary>
    /// Updated each frame from the overlap circle at ce. Skills and the air-jump reset depend on
    /// it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;

    public LayerMask las;

    /// <summary>
    /// Cleared by Update once attTimer passes MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;

    /// <summary>
    /// Elapsed counters for the three skills, zeroed when a skill starts. The max values are not
    /// read in this class.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt stops walking, skills and dash presses. hurt1 drains for hu1 seconds and hurt2 for hu2
    /// seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1, hurt2;

    public float hu1;
    public float hu2;
    float ht1, ht2;

    /// <summary>
    /// die also stops walking. chet is set once mau is zero or below and is never cleared here.
    /// </summary>
    public bool die;

    public bool chet;

    public float MauMax;
    public float mau;

    /// <summary>
    /// Set by HoiSkil, cleared by ThoiHoi or by any hurt drain.
    /// </summary>
    public bool hoi;

    /// <summary>
    /// True while touching a wall in the air, which stops L/R walking.
    /// </summary>
    public bool dinh;

    GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// c counts presses, a times the wait and b is the 0.5 s dash window.
    /// </summary>
    int c;
    float a, b = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // Its x scale shows the health fraction through Mauu.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // Counters always run here, and hoi triples the rate. For example, 0.02 s frames add 0.06
        // each.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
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

        // Every instance sends this each frame, so each client's copy redraws from its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts animator state. The ground value it sends is from the
            // previous frame.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, (Mathf.Abs(mybody.velocity.x)));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // If both L and R are set, the R assignment runs last and wins.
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

        // A second Left/Right press within 0.5 s triggers a one-frame push at 15 times speed. With
        // speed 8 that is 120 units per second.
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
                mybody.velocity = new Vector2(-speed * 15, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(speed * 15, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // jumpHigh is 0 while a skill runs and becomes a fixed 12 when it ends.
        if (sk1)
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

        if (sk2)
        {
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // sk3 lasts 10 seconds at speed 5, then sets speed to 10.
        if (sk3)
        {
            speed = 5;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10)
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

        // hurt1 costs 1.5 mau per second, so hu1 = 1 costs 1.5. When it ends it clears hurt and
        // die regardless of hurt2.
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

        // hurt2 costs 2.5 mau per second for hu2 seconds.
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
    /// mau/MauMax becomes the x scale, so 50 of 200 gives 0.25. Zero or negative mau gives 0.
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
    /// Applies the owner's flags and absolute x speed to this client's animator.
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
    /// Flips facing through the sign of the x scale. Each press adds to c only while hurt, die and
    /// chet are false.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }

    /// <summary>
    /// Stops walking. L and R otherwise stay set between frames.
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
    /// The air jump is allowed once per landing. A zero jumpHigh during a skill cancels both jumps.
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
    /// Pushes at speed/4 toward the current facing and starts att.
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
    /// Needs ground and no hurt, no hoi and no other skill. Only t1 is reset; it is not compared
    /// with max1.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Owner-sent on a danh hit, so the sound plays on every client.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Hit tags are tested in separate ifs, but a single tag can match only one. Knockback
    /// direction comes from comparing x positions with the collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // x is 1 to 8, so die occurs with odds of 1 in 8 and gives full knockback; other hits
            // give half.
            int x = Random.Range(1, 9);
            if (x == 1)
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

            int x = Random.Range(1, 9);
            if (x == 1)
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

            int x = Random.Range(1, 9);
            if (x == 1)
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
        // box sets die and the hurt2 drain without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay, kik and pun launch away and up by jumpHigh, and pun uses twice speed. These
        // launches have no upward part while a skill keeps jumpHigh at 0.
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

        // len sends the body up at twice jumpHigh, and xg sends it down.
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
    /// Called every physics step during overlap. cau rerolls die each step, so staying inside
    /// raises the chance of a die hit over time.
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

            int x = Random.Range(1, 9);
            if (x == 1)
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
    /// Contact with anything other than a wall while airborne sets dinh false, including ground
    /// contact.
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

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
