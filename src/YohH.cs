/*
 * Runs a networked 2D fighter. The public move methods only set flags or velocities, and Update
 * acts on them: it advances three skill cooldown counters, applies held left/right input, a
 * double-tap dash, timed skill freezes and a drain on mau. The trigger callbacks pick a hurt
 * phase, the die flag and a knockback velocity from the collider's tag. Every copy asks all
 * clients to redraw the MMa bar each frame. Only the owning copy broadcasts its flags to the
 * Animator through Aniim.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class YohH : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// These are held-direction flags, cleared only by Thooi. If both are set, Update applies R
    /// last, so R wins.
    /// </summary>
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer ;
    public bool sk1,sk2,sk3;
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// Start zeroes these cooldown counters, Update raises them, and each Skill method resets its
    /// own counter when it fires. Nothing in this class compares them with max1 to max3.
    /// </summary>
    public float t1,t2,t3;
    public float max1,max2,max3;
    public bool hurt,hurt1,hurt2;
   
    public float hu1,hu2;
    private float ht1,ht2;
    public bool die,chet;
    public float MauMax, mau;
    public bool hoi, dinh;
  
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses for the dash, a times the gap since the first press, and b caps
    /// that gap at 0.5 seconds.
    /// </summary>
    int c;
    float a, b = 0.5f;

    void Start()
    {
        // bat dau tru  mau 
        mau = MauMax;

        // bat dau dem thoi gian skill
        t1 = 0;
        t2 = 0;
        t3 = 0;
        // lay component
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // Setting MMa from the "Mau" tag here replaces any object assigned in the inspector.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    void Update()
    {
        // The counters advance only once an "ene"-tagged object has been found. Until then the
        // lookup repeats every frame.
        if (plaa == null)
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
                
            // hoi adds twice deltaTime on top of the normal step, so the counters run three times
            // as fast once the "ene" object exists. At 60 fps a frame adds about 0.05 instead of
            // 0.0167.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            // chet is set only here and never cleared, and it stops Left and Right from counting
            // dash presses.
            chet = true;
        }
        // Every copy sends this each frame, owner or not. Each receiver then redraws the bar from
        // its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts animation state, so remote copies show the owner's flags
            // and horizontal speed.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));

        }

        // Kiem tra ground
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        //***********************************************
        if (!hurt&&!dinh && !die)
        {
            // Right and Left
            if (L)
            {
                // Input is skipped while hurt, dinh or die is set, so knockback and wall contact
                // are not overwritten.
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        // Jump and Double Jump
        if (ground)
        {
            doubleJump = false;
        }

        if (att)
        {
            // The attack ends once attTimer passes MaxAttTimer, and the timer then restarts at
            // zero.
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (c == 1)
        {
            // A single press opens a window. If a passes b before a second press, the count is
            // dropped.
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            // A second press inside the window sets a one-frame burst of 15 times speed; with
            // speed 10 that is 150. The next frame's input step replaces it while input is
            // allowed.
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

        //---------------------------------------------------------------------------------------------

        if (sk1 == true)
        {
            // A skill zeroes speed and jumpHigh for just over one second, then sets them to the
            // fixed values 10 and 12, whatever the inspector held.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
        if (sk2 == true)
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
        else
        {
            demSkil2 = 0;
        }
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

        //-------------------------------

        if (hurt1 == true)
        {
            // hurt1 cancels hoi and drains mau at 1.5 per second until ht1 passes hu1. With hu1 =
            // 2, about 3 is lost.
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Ending either phase clears the shared hurt and die flags, even while the other
                // phase still runs.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            hoi = false;
            // This phase drains 2.5 per second, so with hu2 = 2 about 5 is lost.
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
    /// The bar's x scale is mau / MauMax, so 50 of 100 gives 0.5. At or below zero the scale is
    /// held at 0.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        else
            MMa.transform.localScale = new Vector3(0, 1, 1);
    }
    /// <summary>
    /// sp arrives already made absolute, so facing never makes the speed parameter negative.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett, float sp)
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

    //***************************************************************
    #region Move

    public void Left()
    {
        // Facing is stored as the sign of localScale.x, which ATTACKK reads back to choose its
        // lunge direction.
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Thooi()
    {
        R = false;
        L = false;
        // Only horizontal velocity is zeroed, so releasing in the air does not stop a jump or
        // fall.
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

        // ground comes from the last Update. A grounded jump leaves doubleJump false, so one air
        // jump remains after takeoff.
        if (ground)
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void ATTACKK()
    {
        att = true;

        if (transform.localScale.x > 0)
        {
            // The lunge is a quarter of speed in the facing direction. During a skill speed is 0,
            // so the attack gives no lunge.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // A skill starts only while grounded, not hurt, not in hoi and with neither other skill
        // active.
        if (!hurt && !sk3 && !sk2 && !hoi&& ground)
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
        if (!hurt && !sk1 && !sk2 && !hoi&&ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    #endregion
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        #region Yoh Attack
        if (col.tag == "danh")
        {
            // The owner's copy sends the hit sound to every client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            // Random.Range with int arguments excludes the upper bound, so rand is 1 to 8. One hit
            // in eight sets die and knocks back at full speed. Otherwise the push is speed / 2. In
            // both cases the push is directed away from the collider's x.
            hurt = true;
            hurt1 = true;
            int rand = UnityEngine.Random.Range(1, 9);
            if (rand == 1)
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
        // "da" acts like "danh" but plays no hit sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rand = UnityEngine.Random.Range(1, 9);
            if (rand == 1)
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
     
        // "cau" uses the same one-in-eight roll but starts the faster hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rand = UnityEngine.Random.Range(1, 9);
            if (rand == 1)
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
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Launch tags always set die. "bay" and "kik" throw by speed sideways and jumpHigh up, and
        // "pun" doubles the sideways part.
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
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }
        // "len" and "xg" throw straight up or down at twice jumpHigh, with no sideways motion.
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
        #endregion
    }
    void OnTriggerStay2D(Collider2D col)
    {
       // This runs on each physics step of an overlap, so the flags return even after a hurt phase
       // ends inside the zone.
       if(col.tag=="box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // "giu" keeps the hurt1 drain going with no knockback.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        // Every physics step of a "cau" overlap re-rolls the one-in-eight chance, so long contact
        // tends to end in die.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rand = UnityEngine.Random.Range(1, 9);
            if (rand == 1)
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
    void OnCollisionStay2D(Collision2D col)
    {
        // dinh is true only while touching a "wall" in the air, which makes Update skip horizontal
        // input. Landing or leaving the wall clears it.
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
        if(col.gameObject.tag== "wall")
        {
            dinh = false;
        }
    }
}
