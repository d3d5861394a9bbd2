/*
 * Runs one networked 2D fighter. UI buttons call the public methods, which only set flags or
 * velocities. Update times the attack, three skills, a double-tap dash, the SS state and two hurt
 * kinds, and sends animator values and the bar scale to every client through Photon RPCs. Trigger
 * and collision callbacks set hurt, die and dinh from the tag of the touched object, blocking
 * input until hurt timers clear them. Cooldowns t1 to t3 only advance once an "ene" object is
 * found.
 */
using UnityEngine;

public class HashiH : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// speed, jumpHigh, max1 to max3, MauMax and mau all default to 0 here, so they must be set in
    /// the Inspector. An SS sk3 also sets speed and jumpHigh when it ends.
    /// </summary>
    public float speed = 0, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays set for MaxAttTimer seconds after ATTACKK.
    /// </summary>
    public float attTimer = 0, MaxAttTimer;
    public bool SS;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// St counts continuous seconds of hoi. HetS counts time in SS and is held at 0 while hoi is
    /// held.
    /// </summary>
    public float demSkil1 = 0, demSkil2 = 0, demSkil3 = 0, St, HetS;
    /// <summary>
    /// The controller shows a skill button once its timer reaches the matching max value.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// hu1 and hu2 are the durations of the hurt kinds. ht1 and ht2 count toward them.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Start sets mau to MauMax.
    /// </summary>
    public float MauMax, mau;
    public bool hoi;

    /// <summary>
    /// dinh is set while against a "wall" in the air and blocks walking.
    /// </summary>
    public bool dinh;
    private GameObject plaa;

    public GameObject MMa;
    /// <summary>
    /// c counts Left and Right presses for the dash. a times the gap after the first press, and b
    /// is the 0.5 s window.
    /// </summary>
    private int c;
    private float a, b = 0.5f;

    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
    void Update()
    {
        // Cooldowns stay frozen until an "ene" object is found, and the search repeats each frame
        // until then.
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
        // More than 2 s of continuous hoi turns SS on. St is zeroed the moment hoi is released.
        if (St > 2)
        {
            SS = true;
        }
        // SS ends after HetS passes 10 with hoi off and no skill running. The hoi block below
        // zeroes HetS, so the count starts from release.
        if (SS == true)
        {
            HetS += Time.deltaTime;
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
        }
        // Holding hoi adds 2x deltaTime, so cooldowns run three times as fast once plaa is found.
        // With max1 = 3, for example, a button returns after 1 s.
        if (hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }
        if (mau <= 0) { chet = true; }
        // Every client sends Mauu for this object each frame, and each copy redraws the bar from
        // its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All, null);
        // Only the owner sends animator state. ground here is last frame's value, because the
        // overlap check follows.
        if (GetComponent<PhotonView>().isMine == true)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }

        // The ground check tests a 0.1-unit circle at ce against the layers in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking keeps the vertical speed, and R wins when both flags are set. It is skipped
        // while hurt, die or dinh are set, so knockback keeps its velocity.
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
            doubleJump = false;
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A first press opens a 0.5 s window, and a second press fires the dash. With speed 10 the
        // held direction gets x velocity 150 until the walking step overwrites it on the next
        // Update.
        if(c==1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if(c>=2&&sk2==false)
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
        // sk1 lasts just over 1 s and sk2 just over 2 s. Their counters are zeroed while off.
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
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Outside SS, sk3 lasts 1 s. In SS it lasts 10 s with speed held at 5 and jumpHigh at 0.
        // On exit speed becomes 10 and jumpHigh 12, regardless of the Inspector values.
        if (sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            if (SS == false)
            {
                if (demSkil3 > 1)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // hurt1 drains 1.5 mau per second and hurt2 drains 2.5, and both cancel hoi each frame.
        // For example, hu1 = 4 drains 6 mau. Either timer ending clears hurt and die, even if the
        // other kind is still running.
        if(hurt1==true)
        {
            hoi = false;
            mau -= 1.5f*Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            hoi = false;
            mau -= 2.5f*Time.deltaTime;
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
    /// Scales MMa on x by mau / MauMax, so 30 of 100 gives 0.3. At or below zero the scale is
    /// pinned to 0.
    /// </summary>
    [PunRPC]
    private void Mauu()
    {
        if (mau >0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }


    /// <summary>
    /// Copies the owner's state into the Animator. The argument order must match the RPC call in
    /// Update.
    /// </summary>
    [PunRPC]
    private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp,bool su)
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
    /// Faces left with x scale -3 and sets L until Thooi. The press counts toward the dash unless
    /// hurt, die or chet are set.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
        if(hurt==false&&die==false&&chet==false)
        {
            c++;
        }
    }
    /// <summary>
    /// Faces right with x scale 3, counting the press under the same conditions.
    /// </summary>
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (hurt == false && die == false && chet == false)
        {
            c++;
        }
    }
    /// <summary>
    /// Release handler: clears both directions and stops horizontal motion.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi speeds up cooldowns, builds SS and blocks skills. Hurt clears it each frame.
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
    /// Only one of the two jumps fires per call. doubleJump allows one air jump until Update sees
    /// ground again.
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
    /// Lunges at speed/4 toward the facing given by the x scale sign.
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
    /// Skill1 also needs ground. All three refuse while hurt, during hoi or while another skill
    /// runs, and none checks its own cooldown.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3==false && sk2==false && hoi==false && ground==true)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false&& hoi == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false&&sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Plays the AudioSource on every client, sent by the owner on a "danh" hit.
    /// </summary>
    [PunRPC]
    private void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Each tag sets hurt plus a hurt kind. Random.Range(1, 9) yields 1 to 8, so one hit in eight
    /// sets die and pushes at full speed, and the rest push at speed/2. The push is away from the
    /// collider with zero vertical speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All, null);
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , 0);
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
            int a = Random.Range(1, 9);
            if (a == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed , 0);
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
        // "box" sets die with no push. "bay" and "kik" throw sideways at speed and up at jumpHigh,
        // while "pun" throws at twice speed. "len" throws up at twice jumpHigh and "xg" down.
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
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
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
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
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
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Stay repeats each physics step, so these flags return right after a hurt timer clears them.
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
        // Inside "cau" the one-in-eight roll and the push repeat every physics step.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
    /// dinh holds only while touching a wall off the ground. A stay from any other contact clears
    /// it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    /// Leaving the wall re-enables walking.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
