/*
 * Runs a networked 2D character with the same logic as KoroH. Input methods set flags and
 * velocities, and Update applies movement, times attacks, skills and hurt states, and drains mau.
 * Trigger and collision callbacks set hurt, die and dinh by tag and apply knockback. Mauu and
 * Aniim keep each client's bar scale and Animator in step. Here the t1–t3 counters advance from
 * the first frame, and the scaled object is tagged "Mau1".
 */
using UnityEngine;

public class KoroJ : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public  bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Time since each skill was last started; the Ctr35_35 overlay shows b1–b3 once these reach
    /// max1–max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// How many seconds hurt1 and hurt2 last; ht1 and ht2 count up toward them.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die, chet;
    public float MauMax;
    public float mau;
    public bool hoi, dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses for the dash, a times the gap after the first press, and b is the
    /// 0.5-second window.
    /// </summary>
    int c;
    float a, b = 0.5f;

    // Use this for initialization
    void Start()
    {
        // mau starts at MauMax, so MMa starts at an x scale of 1.
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
      
            // These counters advance each frame regardless of any "ene" object.
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
      

        // While hoi is set, the counters run three times as fast: at deltaTime 0.02 each gains
        // 0.06 per frame.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // chet stays set once mau has reached 0; nothing in this class resets it.
        if (mau <= 0)
        {
            chet = true;
        }
        // Every client runs Mauu on its own copy, so MMa follows that copy's mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // The parameter order of Aniim must match this argument list.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3,
                hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
       



        // Because this comes after the Aniim call, the ground sent is one frame old.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Blocking steering while hurt, dinh or die is set lets knockback velocity stand until the
        // hurt timer clears die.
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
        // A lone press expires after 0.5 s. A second press within that window makes c 2, and that
        // frame dashes at 15 × speed, e.g. -150 with speed 10 facing left.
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
            a = 0; c = 0;
        }

        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // speed and jumpHigh are 0 during sk2 and set to 10 and 12 when it ends after just over 2
        // seconds.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                speed = 10; jumpHigh = 12;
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
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                speed = 10; jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // hurt1 costs 1.5 mau per second and cancels hoi; with hu1 = 2 about 3 mau is lost before
        // hurt and die clear.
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
        // hurt2 costs 2.5 per second, so both together drain 4 per second.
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
        // E.g. mau 45 of MauMax 90 gives an x scale of 0.5; at or below 0 the scale is 0.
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
    /// Copies the owner's sent flags and speed into the Animator on every client.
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



    public void Left()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);

            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// Right does not clear L, so with both set Update applies R last and moves right.
    /// </summary>
    public void Right()
    {
        if (sk3 == false)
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
    /// Zeros horizontal velocity but keeps vertical motion.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi blocks all three skills and is cleared by ThoiHoi or by an active hurt1 or hurt2.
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
    /// On the ground this jumps; in the air the first call jumps again and sets doubleJump until
    /// landing.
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
    /// The facing comes from the sign of the x scale set by Left and Right.
    /// </summary>
    public void ATTACKK()
    {

        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);



    }
    /// <summary>
    /// Requires ground, no hurt, no hoi and neither sk2 nor sk3; it restarts t1.
    /// </summary>
    public void Skill1()
    {

        if (hurt == false)
        {
            if (sk3 == false && sk2 == false && hoi == false)
            {
                if (ground == true)
                {
                    t1 = 0;
                    sk1 = true;
                }
            }
        }
    }
    public void Skill2()
    {

        if (hurt == false)
        {
            if (sk3 == false && sk1 == false && hoi == false)
            {
                if (ground == true)
                {
                    t2 = 0;
                    sk2 = true;
                }
            }
        }

    }
    public void Skill3()
    {

        if (hurt == false)
        {
            if (sk1 == false && sk2 == false && hoi == false)
            {
                if (ground == true)
                {
                    t3 = 0;
                    sk3 = true;
                }
            }
        }



    }

    /// <summary>
    /// The owner calls this on all clients when a "danh" trigger hits.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {


            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt = true;
            hurt1 = true;
            int chtt;
            // chtt is an integer from 1 to 8, so 1 in 8 hits force die with a full-speed push; the
            // others push at half speed.
            chtt = Random.Range(1, 9);
            if (chtt == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int chtt;
            chtt = Random.Range(1, 9);
            if (chtt == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int chtt;
            chtt = Random.Range(1, 9);
            if (chtt == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
        // "bay", "kik" and "pun" launch up and away from the collider; "len" and "xg" push
        // straight up or down at twice jumpHigh.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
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
    /// Repeats every physics step while overlapping, so hurt restarts right after its timer expires
    /// and "cau" rolls again each step.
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
            int chtt;
            chtt = Random.Range(1, 9);
            if (chtt == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
    /// Touching a "wall"-tagged object in the air sets dinh and blocks steering; any other contact
    /// clears it.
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
    /// Leaving a wall clears dinh even if no later contact does.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
