/*
 * Runs one networked 2D fighter, driven by public calls that set direction, jump, attack and skill
 * flags, which Update converts into Rigidbody2D velocity. Tagged triggers and wall contacts set
 * hurt, die, dinh and knockback, and the hurt flags drain mau over time. Every copy broadcasts
 * Mauu each frame to scale the object tagged "Mau1" to mau/MauMax, while only the owner broadcasts
 * Aniim to sync Animator flags. The skill timers t1–t3 advance every frame from the start.
 */
using UnityEngine;
using System.Collections;



public class KiritoJ : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Update applies these as velocity; Left and Right each set one of them and Thooi clears both.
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
    /// demSkil1–3 time the running skills; t1–t3 measure seconds since each skill's last start, and
    /// the panel shows b1–b3 once they reach max1–max3.
    /// </summary>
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



    /// <summary>
    /// hurt stops movement and skill starts; hurt1 and hurt2 each drain mau for hu1 or hu2 seconds,
    /// counted by ht1 and ht2; chet is set at mau 0 and nothing here resets it.
    /// </summary>
    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die, chet;

    public float MauMax;
    public float mau;
    /// <summary>
    /// hoi speeds up the skill timers, blocks skill starts and is dropped by either drain; dinh
    /// blocks horizontal input while the body is against a wall off the ground.
    /// </summary>
    public bool hoi;
    public bool dinh;

    GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// mau starts at MauMax, and MMa is looked up on every client because each copy's Mauu call
    /// scales it locally.
    /// </summary>
    void Start ()
    {
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau1");

    }
    

    /// <summary>
    /// Example: mau 45 of MauMax 90 gives an x scale of 0.5; mau at or below 0 gives 0 rather than
    /// a negative scale.
    /// </summary>
    [PunRPC]
    private void Mauu()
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
    void Update()
    {
        // With hoi on, each timer gains 3 × deltaTime, e.g. 0.06 per frame at deltaTime 0.02.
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
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All, new object[] { });
        if (GetComponent<PhotonView>().isMine)
        {
            // Owner only; the ground value sent here is last frame's, since the probe below
            // recomputes it.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, new object[] { ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x) });
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // hurt, dinh or die freezes input velocity; R overrides L when both are held.
        if (!hurt && !dinh && !die)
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
                attTimer = 0f;
                att = false;
            }
        }
        // Two Left/Right presses within b (0.5 s) bring c to 2, which gives one frame of 15 ×
        // speed in the held direction, e.g. 120 with speed 8; a single press just expires.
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
        // demSkil1 and demSkil2 end their skill after just over one second and stay at 0 while it
        // is off.
        if (sk1)
        {
            demSkil1 += 1 * Time.deltaTime;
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
        if (sk2)
        {
            demSkil2 += 1 * Time.deltaTime;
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
        // sk3 holds speed and jumpHigh at 0 for 2 seconds, so no move, jump, dash or knockback has
        // force; it then sets them to 10 and 12, whatever they were before.
        if (sk3)
        {
            speed = 0; jumpHigh = 0;
            demSkil3 += 1 * Time.deltaTime;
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
        // Drain example: hu2 = 1 with hurt2 costs about 2.5 mau. Either timer ending clears the
        // shared hurt and die, even while the other drain still runs.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += 1 * Time.deltaTime;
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
            ht2 += 1 * Time.deltaTime;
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
    /// The parameter order mirrors the array built in Update; each receiver updates its own
    /// Animator.
    /// </summary>
    [PunRPC]

    private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    int c; float a, b = 0.5f;
    /// <summary>
    /// The sign of the x scale sets facing at once; the double-tap count grows only when hurt, die
    /// and chet are all clear.
    /// </summary>
    public void Left()
    {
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
    /// A grounded press skips the second branch because ground is unchanged; one extra airborne
    /// jump is allowed until Update sees ground again.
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
    /// Nudges the body toward the facing read from the scale sign, at a quarter of speed.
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
    /// Needs no hurt, no other skill, no hoi, and ground; zeroing t1 hides b1 again, and the RPC
    /// starts the lunge on every copy.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            GetComponent<PhotonView>().RPC("SK1K", PhotonTargets.All, new object[] { });

        }
    }
    [PunRPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// After 0.3 s, the body lunges at triple speed toward its facing with vertical speed set to 0.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, 0);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, 0);
        }

    }
    /// <summary>
    /// Skill2 and Skill3 share these checks but send no RPC; other copies learn of them through
    /// Aniim.
    /// </summary>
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
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// At most one tag branch matches per contact; every push points away from the other collider's
    /// x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All, new object[] { });
            hurt = true;
            hurt1 = true;
            // r runs from 1 to 8 because integer Random.Range excludes 9, so there is a 1-in-8
            // chance of die with a push at speed; otherwise the push is at half speed.
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
        // Every tag from here on sets die; box gives no push, while bay, kik and pun push sideways
        // and up by jumpHigh.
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
    /// While overlapping, box and giu keep re-arming their drains each step, and cau rerolls die
    /// each step.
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
    /// Whichever contact reports last in a step sets dinh.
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
    /// Leaving a wall clears dinh.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
