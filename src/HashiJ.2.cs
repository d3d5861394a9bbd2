/*
 * Controls a networked 2D fighter. Public input methods set movement, jump, attack and skill
 * flags. Update turns those flags into Rigidbody2D velocity, counts down each active state and
 * advances the t1 to t3 timers. Trigger and collision callbacks set hurt and die flags and push
 * the body away from the other collider, after which hurt1 and hurt2 drain mau over time. Each
 * frame the Mauu RPC rescales MMa on all clients, and the owner sends its flags through Aniim so
 * every client's Animator matches. Holding hoi long enough turns on SS, which changes how Skill3
 * behaves.
 */
using UnityEngine;

public class HashiJ : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed, jumpHigh;
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool SS;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// St counts seconds of unbroken hoi. HetS counts seconds since SS came on. Together they drive
    /// the SS state in Update.
    /// </summary>
    public float St, HetS;
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1;
    public float hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left and Right presses for the double-press dash. a is the time since the first
    /// press, and b is the 0.5 second window.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    // Use this for initialization
    void Start()
    {
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {


        // Timers rise 1 per second, plus 2 more while hoi is set. For example, 3 seconds of hoi
        // add 9.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // St is read before this frame's increase below. So SS turns on the frame after St passes
        // 2.
        if (St > 2)
        {
            SS = true;
        }

        if(SS) 
        {
            HetS+= Time.deltaTime;
            // Hoi resets HetS every frame. So the 10 seconds count from when hoi last stopped, and
            // SS also waits until no skill is active.
            if (HetS > 10 && !hoi && !sk1 && !sk2&&!sk3)
            {
                SS = false;
                HetS = 0;
            }
        }


        if (hoi)
        {
            HetS = 0;
                St += Time.deltaTime;
                t1 += 2 * Time.deltaTime;
                t2 += 2 * Time.deltaTime;
                t3 += 2 * Time.deltaTime;

        }
        else
        {
            // Any frame without hoi drops St to 0, so the 2 seconds must be unbroken.
            St = 0;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        // The RPC carries no arguments, so each client scales MMa from its own copy of mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        // The ground value sent here is from the previous frame, because the overlap check runs
        // afterwards.
        if (GetComponent<PhotonView>().isMine)
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x),SS);


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is skipped while hurt, die or dinh is set, so knockback velocity stays in
        // place. If both L and R are set, R is applied last and wins.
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
            attTimer += Time.deltaTime; if (attTimer > MaxAttTimer) { attTimer = 0; att = false; }
        }

        // A first press opens a 0.5 second window. A second press inside it brings c to 2. The
        // next frame then sets x velocity to 15 times speed toward the held side, for example 150
        // at speed 10.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }

        else if (c >= 2 && !sk2)
        {
            // While sk2 is active neither branch runs. The count is kept, so the dash fires once
            // sk2 ends if L or R is still set.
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
        // sk1 lasts just over 1 second and sk2 just over 2. The counters are zeroed while the
        // skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime; if (demSkil1 > 1f) { demSkil1 = 0; sk1 = false; }
        }
        else { demSkil1 = 0; }
        if (sk2)
        {
            demSkil2 += Time.deltaTime; if (demSkil2 > 2f) { demSkil2 = 0; sk2 = false; }
        }
        else { demSkil2 = 0; }


        // Without SS, sk3 lasts 1 second. With SS it lasts 10 seconds, holding speed at 5 and
        // jumpHigh at 0. When it ends it writes back 10 and 12, replacing any inspector values.
        if (sk3)
        {
            if (!SS)
            {
                demSkil3 += Time.deltaTime; if (demSkil3 > 1f) { demSkil3 = 0; sk3 = false; }
            }
            else 
            {
                speed = 5; jumpHigh = 0;
                demSkil3 += Time.deltaTime; if (demSkil3 > 10f) {speed = 10; jumpHigh = 12;  demSkil3 = 0; sk3 = false; }
            }

        }
        else {demSkil3 = 0; }
        
        // Each hurt state cancels hoi and drains mau until its counter passes hu1 or hu2: 1.5 per
        // second for hurt1, 2.5 for hurt2. With hu1 at 2 this costs 3. New hits do not reset ht1
        // or ht2, so the window is not extended.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1) { die = false;  ht1 = 0; hurt = false; hurt1 = false; }
        }
        if (hurt2)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2) { die = false;  ht2 = 0; hurt = false; hurt2 = false; }
        }
    }
    [PunRPC]
    void Mauu()
    {
        // The x scale is mau over MauMax, or 0 once mau is no longer above 0. For example, 50 of
        // 100 gives 0.5.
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
    /// Runs on every client and copies the owner's flags into the Animator. sp is the absolute x
    /// velocity.
    /// </summary>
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

    public void Left()
    {
        // The sign of the x scale sets facing. ATTACKK reads it to pick its direction.
        transform.localScale = new Vector3(-3, 3, 1);

        L = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Thooi()
    {
        // With L and R cleared, a pending dash count is used up without a push.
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
    public void JuMp()
    {
        // ground does not change during the call, so only one branch applies: the ground jump or
        // the single air jump. Landing clears doubleJump in Update.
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

    public void ATTACKK()
    {

        // att stays on for MaxAttTimer seconds. The body moves at a quarter of speed toward the
        // side it faces.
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
    public void Skill1()
    {
        // The skills block each other and are refused while hurt or hoi is set. Only Skill1 also
        // needs ground. Each call resets its t timer without comparing it to its max.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }

    }
    public void Skill2()
    {

        if (!hurt && !sk3 && !sk1 && !hoi )
        {
            t2 = 0;
            sk2 = true;
        
        }
       

    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi )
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
    void OnTriggerEnter2D(Collider2D col)
    {
        // Each hit tag pushes the body along x, away from the other collider. Random.Range(1, 9)
        // returns 1 to 8, so 1 hit in 8 sets die and pushes at full speed instead of half.
        if (col.tag == "danh")
        {
            // Only the owner sends the sound RPC, so it plays once on each client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true; hurt1 = true;
            int kk = UnityEngine.Random.Range(1, 9);
            if (kk == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, 0); } else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }

        if (col.tag == "da")
        {
            hurt = true; hurt1 = true;
            int kk = UnityEngine.Random.Range(1, 9);
            if (kk == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, 0); } else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
            int kk = UnityEngine.Random.Range(1, 9);
            if (kk == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, 0); } else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
        // The tags from here on always set die. bay, kik and pun also lift by jumpHigh. len and xg
        // move straight up or down at twice jumpHigh. pun doubles the sideways push.
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true; hurt1 = true; die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); } else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }
        if (col.tag == "len")
        {
            hurt = true; hurt2 = true; die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt = true; hurt2 = true; die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt = true; hurt2 = true; die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); } else { mybody.velocity = new Vector2(-speed, jumpHigh); }

        }
        if (col.tag == "pun")
        {
            hurt = true; hurt2 = true; die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed * 2, jumpHigh); } else { mybody.velocity = new Vector2(-speed * 2, jumpHigh); }

        }

    }
    void OnTriggerStay2D(Collider2D col)
    {

        // Stay callbacks repeat while the overlap lasts, so the hurt flags keep being set. Here
        // cau rolls its 1 in 8 die chance on every call.
        if (col.tag == "box")
        {
            hurt = true; hurt2 = true; die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true; hurt1 = true;

        }
        if (col.tag == "cau")
        {
            hurt = true; hurt2 = true;
            int kk = UnityEngine.Random.Range(1, 9);
            if (kk == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, 0); } else { mybody.velocity = new Vector2(-speed, 0); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); } else { mybody.velocity = new Vector2(-speed / 2, 0); } }
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {

        // dinh holds only while touching a wall in the air. Each contact's callback overwrites it,
        // so another contact in the same step can clear it.
        if (col.gameObject.tag == "wall" && !ground) { dinh = true; }
        else { dinh = false; }
    }
    void OnCollisionExit2D(Collision2D col)
    {if (col.gameObject.tag == "wall") { dinh = false; }}
}
