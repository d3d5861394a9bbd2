/*
 * Drives a networked 2D fighter. The public input methods only set flags or velocities, and Update
 * turns those flags into movement, timed skill and attack states, and health drain during hurt
 * periods. Every frame, each client's copy sends RPC Mauu to all clients to scale the bar MMa, and
 * the owner also sends RPC Aniim, so all clients copy the owner's state into their Animator.
 * Trigger callbacks read the other collider's tag to start hurt periods, sometimes set die, and
 * push the body away from the collider. Touching a "wall" while airborne sets dinh, which blocks
 * steering.
 */
using UnityEngine;

public class LaxusH : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// A circle of radius 0.1 centred on ce, tested against the layers in las, decides ground each
    /// frame.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// Adds up seconds while att is on; att is cleared once this exceeds MaxAttTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds each skill flag has been on. Each resets to 0 on any frame its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// These count up each frame, and three times as fast while hoi; Skill1..Skill3 set them back
    /// to 0. max1..max3 are not read in this class.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// General hurt flag, set together with hurt1 or hurt2. It blocks steering, blocks skills and
    /// stops Left/Right from counting taps. It is cleared when either timed hurt period ends.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Lengths in seconds of the hurt1 and hurt2 periods, measured by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is set by heavy hits and cleared when a hurt period ends. chet is latched once mau &lt;=
    /// 0, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;

     public bool hoi;
    public bool dinh;
    /// <summary>
    /// First object tagged "ene". Until one is found, the base rate of t1..t3 does not advance.
    /// </summary>
    GameObject plaa;
    public GameObject MMa;
    // Use this for initialization
    void Start ()
    {
        // Health starts full and the counters start at 0 on every spawn.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Finds the bar object by the "Mau" tag; LaxusJ looks for "Mau1" instead, so each fighter
        // drives its own bar.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
    // Update is called once per frame
    void Update ()
    {
        // On the frame plaa is first found, the counters still get no base increment; they advance
        // from the next frame.
        if(plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        }
        if (hoi)
        { 
            // Adds to the base step, so with dt = 0.02 and an "ene" present each counter gains
            // 0.06 per frame while hoi is on.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }
     
        // No ownership check here, so every client's copy of this fighter sends this RPC every
        // frame.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts its state. The ground value sent is last frame's, because
            // ground is recomputed after this call.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1,sk2,sk3,  hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }    
        ground= Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // If both L and R are set, R is applied last and wins.
        if(!hurt && !dinh && !die)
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
        // Landing restores the air jump that JuMp allows once per airtime.
        if(ground)
        {
            doubleJump = false;
        }
        
        if(att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // Tap detection: Left/Right increment c. While c is 1, a measures time against b (0.5 s),
        // and the window closes and resets when it runs out. A second tap inside the window gives
        // a one-update burst of 15 × speed in the held direction; with speed 10 that is 150. The
        // next Update's steering sets it back to ±speed if the direction is still held.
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
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
         
            a = 0;
            c = 0;
        }
        // While a skill runs, movement and jumping are zeroed. When it ends, speed and jumpHigh
        // are set to the fixed values 10 and 12, whatever they held before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1>1f)
            {
                speed = 10;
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
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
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

        // Skill3 lasts over 3 seconds instead of over 1, and Left/Right are ignored throughout.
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
        else
        {
            demSkil3 = 0;
        }
        // Drains 1.5 mau per second for hu1 seconds (hu1 = 2 costs about 3) and keeps hoi off.
        // When it ends it clears hurt and die even if a hurt2 period is still draining.
        if(hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1>hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same shape as hurt1, but drains 2.5 per second and is timed by hu2.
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
    /// Runs on every client with that client's local mau, e.g. mau 75 of MauMax 100 gives an
    /// x-scale of 0.75. At zero or below the scale is clamped to 0.
    /// </summary>
    [PunRPC] 
     void Mauu()
    { if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
        
    }
    /// <summary>
    /// Copies the owner's sent flags and horizontal speed into Animator parameters; it also runs on
    /// the sending client.
    /// </summary>
    [PunRPC]
   void Aniim( bool gr, bool at, bool s1s,bool s2s,bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    /// Tap counter, elapsed window time and window length used by the burst logic in Update.
    /// </summary>
    int c;
    float a;
    float b =0.5f;

    /// <summary>
    /// Faces left by flipping x-scale to -4.4. It sets L without clearing R, so after an unreleased
    /// Right both directions are set until Thooi clears them.
    /// </summary>
    public void Left()
    {
        if (!sk3) { 
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);

        L = true;
            if (!hurt && !die && !chet)
            { c++;
            }
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);

            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }

        }
    }
    /// <summary>
    /// Clears both directions and zeroes horizontal velocity, keeping vertical velocity.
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
    /// On the ground this jumps. In the air it jumps once and sets doubleJump, and the ground check
    /// in Update clears doubleJump again. During a skill jumpHigh is 0, so neither jump lifts the
    /// body.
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
    /// Sets att and nudges the body a quarter of speed toward the side it faces, read from the
    /// x-scale sign; speed 10 gives 2.5.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed/4f, mybody.velocity.y);
        }    
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }    
    }
    /// <summary>
    /// Needs ground, no hurt, no hoi and no other skill. t1 is not compared with max1 here;
    /// starting only restarts t1 from 0.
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
    /// Plays this object's AudioSource; it is broadcast to all clients when the owner is hit by
    /// "danh".
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();

     
    }
    /// <summary>
    /// Each tag is checked in its own if block. Random.Range(1, 9) yields 1..8, so a roll of 1 (1
    /// in 8) sets die and knocks back at full speed; otherwise the knockback is half speed. The
    /// push always points away from the collider's x position and zeroes vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt1 = true;
            hurt = true;
            int ii = UnityEngine.Random.Range(1, 9);
            if (ii == 1)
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
        // "da" works like "danh" but plays no sound.
        if (col.tag == "da")
        {
            hurt1 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
            if (i == 1)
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
        // "cau" starts the faster-draining hurt2 period.
        if (col.tag == "cau")
        {
            hurt2 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
            if (i == 1)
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
        // "box" sets die without any knockback.
        if (col.tag == "box")
        {
            hurt2 = true;
            hurt = true;
            die = true;
        }
        // Pushes up and away; if a skill has zeroed speed and jumpHigh, the push is zero.
        if (col.tag == "bay")
        {
            hurt1 = true;
            hurt = true;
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
        // "len" launches straight up at twice jumpHigh (24 with 12); "xg" below pushes straight
        // down just as hard.
        if (col.tag == "len")
        {
            hurt2 = true;
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt2 = true;
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt2 = true;
            hurt = true;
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
        // "pun" pushes at double speed horizontally plus jumpHigh upward.
        if (col.tag == "pun")
        {
            hurt2 = true;
            hurt = true;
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
    /// Runs every physics step while overlapping. "giu" keeps re-arming hurt1 after it ends, so mau
    /// keeps draining inside it. "cau" rerolls its 1-in-8 chance on every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt2 = true;
            hurt = true;
            die = true;
        }

       
            if (col.tag == "giu")
            {
                hurt = true;
                hurt1 = true;

               
            }
        
      
        if (col.tag == "cau")
        {
            hurt2 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
            if (i == 1)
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
    /// Each contacting collider reports separately, and the last report in a step decides dinh; a
    /// grounded wall contact gives false.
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
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
