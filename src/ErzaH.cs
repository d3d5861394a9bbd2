/*
 * Runs a networked 2D fighter on a Rigidbody2D and Animator: the public input methods only set
 * flags or velocities, and Update turns those flags into movement, dashes, timed skill and attack
 * states, skill charge and health drain. Trigger and collision callbacks set the hurt flags and
 * knockback that Update later times out. The owning client broadcasts its Animator parameters
 * through the Aniim RPC each frame, and every client redraws the health bar through Mauu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ErzaH : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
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
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    public bool hoi;
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// c counts Left/Right presses for the double-tap dash, a is the time since the first press,
    /// and b is the 0.5 s window.
    /// </summary>
    int c = 0;
    float a;
    float b = 0.5f;

    // Use this for initialization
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

    // Update is called once per frame
    void Update()
    {
        // Skill charge only accumulates once an "ene"-tagged object has been found; until then the
        // search repeats each frame.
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
        // While hoi is set this adds on top of the normal rate, so charge grows three times as
        // fast with an enemy present (two times without one).
        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // chet is only ever set here, never cleared.
        if (mau <= 0)
        {
            chet = true;
        }
        // Sent every frame to all clients to redraw the health bar.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        // Only the owner sends its state, and PhotonTargets.All includes the sender, so every
        // copy's Animator is driven from the owner's values. The ground value sent is the previous
        // frame's, since the ground check runs after.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        // Grounded means any collider on the las layers lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held-direction movement is suppressed while hurt, while stuck to a wall in the air
        // (dinh) or during a knockdown (die). If both L and R are set, the R assignment runs last
        // and wins.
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
        // Touching the ground restores the single air jump allowed by JuMp.
        if (ground == true)
        {
            doubleJump = false;
        }
        // An attack lasts just over MaxAttTimer seconds, then att clears.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // One press opens a 0.5 s window; a second press inside it triggers a dash for one frame
        // at 15 times speed, e.g. speed 5 gives 75. The window lapses if no second press arrives.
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
        // sk1 lasts 1 s and sk2 1.5 s; each counter is zeroed whenever its skill is inactive.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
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
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // sk3 disables jumping for 1.5 s by zeroing jumpHigh, then sets it to 12.
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // hurt1 cancels hoi and drains 1.5 health per second until ht1 passes hu1; with hu1 = 2
        // that removes about 3 health. hurt2 drains 2.5 per second for hu2 seconds, and both can
        // run together. Either ending clears hurt and die.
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
    /// Sets the bar's x scale to the health fraction, e.g. mau 30 of MauMax 100 gives 0.3, held at
    /// 0 once health is gone. MMa is the "Mau"-tagged object found on this client.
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
    /// The string names must match the Animator's parameters; sp is the absolute horizontal speed
    /// so facing does not matter.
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
    /// Facing is stored as the sign of the x scale, which ATTACKK and SKK2 read back. A press while
    /// able to act also counts toward the dash.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        L = true;
        if (hurt == false && die == false && chet == false)
        {
            c++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        R = true;
        if (hurt == false && die == false && chet == false)
        {
            c++;
        }
    }
    /// <summary>
    /// Releasing either direction clears both flags and stops horizontal motion.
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
    /// A grounded jump leaves doubleJump false; one more jump is then allowed in the air, after
    /// which doubleJump blocks further jumps until landing.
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
    /// The attack adds a small lunge of a quarter of speed in the facing direction.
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
    /// Each skill needs the character grounded, unhurt, not using hoi and not in another skill; t1
    /// &gt;= max1 is not checked here, and resetting t1 is what spends the charge.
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
            // The leap is sent to all clients so each copy moves the same way.
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);
        }
    }
    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// After a 0.3 s wind-up the character leaps forward at three times speed and up at jumpHigh.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, jumpHigh);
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

    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// For "danh", "da" and "cau", Random.Range(1, 9) yields 1 to 8, so one hit in eight knocks
    /// down (die) with full-speed knockback; the others push back at half speed. Knockback is
    /// always away from the collider on x. "box" hurts without knockback; "bay", "kik" and "pun"
    /// launch up and away, "len" straight up at double jump height, "xg" straight down.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner requests the hit sound, so it plays once on each client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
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
    /// These fire on every physics step of overlap, so "cau" rerolls its knockdown chance
    /// continuously while touching.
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
    /// Each stay callback overwrites dinh, so with several contacts the last one processed decides;
    /// airborne wall contact freezes held-direction movement.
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
    /// <summary>
    /// Leaving a wall always releases the wall stick.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
