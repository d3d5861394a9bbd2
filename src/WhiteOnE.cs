/*
 * Runs the second networked 2D fighter, which mirrors WhiteOn. The differences are that the t1-t3
 * counters advance every frame with no enemy lookup, and that the bar is found by the tag "Mau1".
 * Input methods set flags and velocities, Update expires timed states, drains mau during hurt
 * states and advances counters, and trigger and collision callbacks start hurt states and
 * knockback by tag. Every copy broadcasts Mauu each frame, while only the owner broadcasts Aniim,
 * so remote copies follow the owner's animation.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class WhiteOnE : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;
    public float speed, jumpHigh;
    /// <summary>
    /// Held-direction flags, set by Left or Right and cleared together only by Thooi.
    /// </summary>
    bool R, L;
    /// <summary>
    /// doubleJump records that the air jump has been used and is reset whenever ground is true.
    /// </summary>
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// Active-skill flags with their second counters, which stay at 0 while a skill is off.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    /// <summary>
    /// hurt blocks walking and skills. hurt1 and hurt2 drain mau for hu1 and hu2 seconds, counted
    /// by ht1 and ht2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die is cleared when a drain ends. chet is set at zero mau and is never cleared here.
    /// </summary>
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi, dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// Double-tap state: press count, elapsed time and the 0.5 s window.
    /// </summary>
    int c = 0;
    float a = 0;
    float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        // mau starts full, and every skill counter starts at 0.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The bar is located by the tag "Mau1", which replaces any inspector value.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    // Update is called once per frame
    void Update()
    {
        // The counters advance at real time from the first frame, with no wait for another object.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi adds twice the frame time on top, so 1 s of hoi raises each counter by 3.
        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        // Every copy sends this each frame, and each receiver resizes MMa from its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {


            // Only the owner sends its flags. ground is still last frame's value here, because it
            // is recomputed below.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,
            Mathf.Abs(mybody.velocity.x));
        }
        // Anything on the layers in las within 0.1 units of ce counts as ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking is skipped while hurt, dying or pinned to a wall. If both directions are held, R
        // is applied last and wins.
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
        if (ground == true)
        {
            doubleJump = false;

        }
        // The attack flag clears once attTimer passes MaxAttTimer.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A second press within b = 0.5 s of the first makes c = 2 and gives one frame at 15 times
        // speed, so speed 10 gives 150. Expiry or the dash resets c and a.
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
        // sk1 lasts just over 1 s.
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
        // sk2 holds y at -3.8 every frame, since a step of 1000 reaches any nearer target, and
        // zeroes speed and jumpHigh. After just over 1 s they are set to 10 and 12, not restored
        // to earlier values.
        if (sk2 == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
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
        else
        {
            demSkil2 = 0;
        }
        // sk3 behaves like sk2 but runs just over 2 s.
        if (sk3 == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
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
        // hurt1 drains 1.5 mau per second, so hu1 = 2 costs about 3. It keeps hoi off and clears
        // hurt and die when it ends. A repeat hit does not restart ht1.
        if (hurt1 == true)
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
        // hurt2 drains 2.5 per second. The first drain to end clears the shared hurt and die
        // flags, even if the other continues.
        if (hurt2 == true)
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
    /// The bar's x scale is mau/MauMax, so 50 of 100 gives 0.5, and it is held at 0 once mau runs
    /// out.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(1 * mau / MauMax, 1, 1);
        }
        else
            MMa.transform.localScale = new Vector3(0, 1, 1);
    }
    /// <summary>
    /// Applies the owner's flags to the Animator. sp carries no direction, since facing comes from
    /// the x scale.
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
    /// Ignored during sk2 or sk3. Otherwise it faces left with x scale -3.5 and holds L. The press
    /// adds to the double tap only when not hurt, dying or chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {

            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

    }
    /// <summary>
    /// Faces right with x scale 3.5, with the same guards as Left.
    /// </summary>
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// Clears both held directions and stops horizontal motion, but keeps the vertical speed.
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
    /// A jump on the ground is always allowed, and one more is allowed in the air. While jumpHigh
    /// is 0 during sk2 or sk3, a jump just zeroes vertical speed.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false)
        {
            if (doubleJump == false)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }


    }
    /// <summary>
    /// Sets the attack flag and nudges a quarter of speed toward the side the sprite faces.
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
    /// Each skill needs ground, no hurt, no hoi and no other running skill. Starting it zeroes its
    /// counter.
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
    /// Called through the owner's broadcast on a "danh" hit, so the sound plays on all clients.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Tags are distinct strings, so at most one reaction block runs per contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt = true;
            hurt1 = true;
            // k1 falls in 1 to 8, because the int overload excludes 9. A roll of 1 sets die with
            // full-speed knockback away from col, and any other roll uses half speed. Vertical
            // speed is zeroed in both cases.
            int k1 = Random.Range(1, 9);
            if (k1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(+speed, 0);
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
                    mybody.velocity = new Vector2(+speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // "da" matches "danh" without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int k1 = Random.Range(1, 9);
            if (k1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(+speed, 0);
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
                    mybody.velocity = new Vector2(+speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // "cau" pairs the same roll with the faster hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int k1 = Random.Range(1, 9);
            if (k1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(+speed, 0);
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
                    mybody.velocity = new Vector2(+speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
        // "box" sets die without changing velocity.
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" launches the body away at speed and up at jumpHigh.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(+speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // "len" and "xg" throw the body vertically at twice jumpHigh, up and down respectively.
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
                mybody.velocity = new Vector2(+speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // "pun" is like "kik" but with double horizontal speed.
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(+speed * 2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Repeats every physics step during an overlap, so the hurt flags stay set and "cau" rolls the
    /// 1-in-8 chance again on each step.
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
            int k1 = Random.Range(1, 9);
            if (k1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(+speed, 0);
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
                    mybody.velocity = new Vector2(+speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }

        }
    }
    /// <summary>
    /// Each callback overwrites dinh. Only wall contact while airborne leaves it set.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)

    {

        if (col.gameObject.tag == "wall" && ground==false)
        {
             dinh = true;

            }
        else
            dinh = false;

        
    }
    /// <summary>
    /// Leaving a wall clears dinh.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
