/*
 * Runs a networked 2D fighter character: public input methods raise direction, jump, attack,
 * charge (hoi) and three skill flags, and Update converts them into Rigidbody2D velocity and
 * expires the timed flags. Physics callbacks react to the tag of the touching collider with hurt
 * states, knockback and a die lock, while hurt states drain mau. Each frame every copy asks all
 * clients to run Mauu, which scales the bar tagged "Mau1", and the owning copy ships its flags
 * through Aniim to keep every client's Animator in step.
 */
using UnityEngine;

public class VegetaJ : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction held by the player; Thooi is the only place they are cleared, and while they are
    /// set Update rewrites the x velocity each frame.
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
    /// SS needs St above 2, that is hoi held continuously for over 2 seconds; it then outlasts the
    /// hold by 10 s unless a skill is running.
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
    /// Seconds since each skill last started: they grow every frame, three times as fast while hoi
    /// is held.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt1 and hurt2 drain 1.5 and 2.5 mau per second, ending after hu1 and hu2 seconds of their
    /// own timers ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// chet latches once mau is 0 or below; die is a temporary lock cleared when a hurt state ends.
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
    void Start()
    {
        // MMa is found in the scene by tag, so an object tagged "Mau1" must exist when Start runs.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau1");

    }

    // Update is called once per frame
    void Update()
    {
        // Unconditional, so the skill timers advance from the first frame.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (St > 2f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            // Because the hoi branch zeroes HetS each frame, SS ends 10 s after the last frame of
            // hoi, e.g. hold 3 s, release, and SS drops about 10 s later if no skill is active.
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
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;

        }
        else
        {
            // Any break in hoi throws away the accumulated St.
            St = 0;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Each client runs Mauu on its own copy of this view, reading that copy's mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // Owner only; since ground is updated a few lines below, the Animator receives the
            // previous frame's ground state.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }



        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held-direction velocity is applied only when hurt, dinh and die are all false, so
        // knockback and wall contact aren't overwritten by input.
        if (!hurt)
        {
            if (!dinh)
            {
                if (!die)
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


        // A lone tap ages in tapTimer and is forgotten after 0.5 s; two taps inside that window
        // trigger a dash of 15 times speed toward the held side, e.g. -150 for L with speed 10,
        // unless sk2 is running, which delays it.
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
            // Skill 1 ends after about 1.3 s, skill 2 after about 0.7 s, skill 3 after 2.5 s.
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
            // Zeroing speed and jumpHigh roots the character for sk3's 2.5 s and nullifies
            // speed-based knockback; the restore writes the constants 10 and 12, overwriting any
            // inspector values.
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

        // Each hurt state forces hoi off and drains mau, e.g. hu2 = 1 at 2.5 per second costs
        // roughly 2.5 mau. Ending either one clears hurt and die even if the other still runs.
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
    /// <summary>
    /// Maps mau onto the bar's x scale as a 0..1 fraction, e.g. 45 of 90 gives 0.5, pinning it at 0
    /// once mau is not positive.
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
    /// Applies the owner's state to this client's Animator using fixed parameter names.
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

    /// <summary>
    /// tapCount is raised by Left/Right and consumed in Update; tapWindow is the double-tap limit
    /// in seconds.
    /// </summary>
    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;
    public void Left()
    {
        if (!sk3)
        {
            // A negative x scale faces left; ATTACKK uses this sign for its lunge.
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
    /// Clears both directions and zeroes x velocity immediately, keeping vertical motion.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// Starts charging; hoi runs until ThoiHoi, and any active hurt state forces it off each frame.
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
    /// Allows one jump from the ground plus one in the air; doubleJump is reset only when Update
    /// sees ground.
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
    /// Pushes a quarter of speed toward the facing side, e.g. -2.5 when facing left with speed 10.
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
    /// Requires ground and no hurt, hoi, sk2 or sk3; sk1 is not checked, so pressing again resets
    /// t1 while demSkil1 keeps counting.
    /// </summary>
    public void Skill1()
    {
        if (!hurt)
        {
            if (!sk3)
            {
                if (!hoi)
                {
                    if (!sk2)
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
    /// Skill 2 has no ground requirement.
    /// </summary>
    public void Skill2()
    {
        if (!hurt)
        {
            
            if (!sk1)
            {
                if (!sk3)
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
    /// Once sk3 is on, Left and Right do nothing until it ends.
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

    /// <summary>
    /// Played on all clients through RPC so the hit sound is heard everywhere.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Reactions by tag: "danh", "da" and "cau" roll a 1-in-8 chance of die while the other tags
    /// always set it; every knockback sets the full velocity and points away from the other
    /// collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The isMine check keeps other copies from sending the same RPC, so the sound plays
            // once per client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // The int overload of Random.Range returns 1 through 8, so ran == 1 has a 1-in-8
            // chance.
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
                // Non-lethal hits push at half speed, e.g. 5 with speed 10.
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
        // "box" hurts and locks without moving the body.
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
        // Vertical launch at 2 * jumpHigh; "xg" below uses the negative, e.g. -24 for jumpHigh 12.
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
        // Twice the horizontal push of "kik", with jumpHigh as lift.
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
    /// Fires on every physics step of an overlap, so "box", "giu" and "cau" re-arm hurt as soon as
    /// it expires and "cau" rolls again each step.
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
    /// Pins the character (dinh) only on a wall while airborne; a non-wall contact in the same step
    /// can clear it, depending on callback order.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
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
    /// Clears the pin when the wall contact ends, grounded or not.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {

            dinh = false;

        }
    }
}
