/*
 * Drives a computer-controlled fighter that picks a random "ene"-tagged object as its target and
 * turns to face it. Each frame it rolls a random number to walk, dash, jump, start hoi or try one
 * of three skills. Update owns every timer: cooldowns t1–t3, skill durations, the hoi window, the
 * dash gap and the hurt windows. The trigger callbacks only set flags and knockback velocity for
 * Update to resolve. Movement rolls are blocked while hurt, chet, die, sk2, sk3 or hoi is set, and
 * for three seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaxxusP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject[] plaa;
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
    /// <summary>
    /// Start-delay counter: Movve stays disabled until demm passes 3 seconds.
    /// </summary>
    public float demm;
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Movve sets tele on a dash. Update clears it once a counts past b, which leaves a 1.5-second
    /// gap between dashes.
    /// </summary>
    public bool tele;
    private float a = 0f;
    private float b = 1.5f;
    // Use this for initialization
    int m;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // Integer Random.Range excludes its upper bound, so m is a valid index from 0 to Length-1.
        // With one target, m is simply 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else m = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // Searches again when no target is known or the chosen one was destroyed, which Unity
        // reports as null. If the search is still empty, later code checks plaa.Length before it
        // reads plaa[m].
        if (plaa.Length == 0 || (plaa.Length > 0  && plaa[m]==null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else m = 0;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is on, each cooldown gains 3 × deltaTime per frame in total. At deltaTime 0.02
        // each t rises by 0.06 per frame, so a max1 of 6 is reached in 2 seconds instead of 6.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else Hoii = 0f;
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // chet is set once HealthPla.Mau is at or below zero, and nothing in this class clears it.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve rolls again every frame it runs, so the chances inside it apply per frame, not per
        // second.
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi)
        {
            Movve();
        }

        // The ground test is a 0.1-unit circle at ce against the las layers. Its result also gates
        // jumps and skill starts.
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)//xét dò hưống controler
        {
            
            // A new coroutine starts every frame, and each one sets the scale half a second later.
            // Facing therefore follows the target with a 0.5-second lag. The sign of localScale.x
            // is what Movve and Attackk treat as forward.
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }

        if (ground)
        {
            doubleJump = false;
        }
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Any hit on the mas layers between stat and attt triggers Attackk on every frame and
        // cancels hoi. att drops as soon as the line is clear. The linecast is not refreshed
        // during hurt or skills, so sightAtt keeps its last value then.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else att = false;
        if(tele==true){
               a+=Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        
        // Each skill phase freezes the fighter by zeroing speed and jumpHigh. When it ends, the
        // code writes back the fixed values 10 and 12, which replace the inspector values. sk1 and
        // sk2 last just over 1 second; sk3 lasts just over 3.
        if (sk1)
        {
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
        else demSkil1 = 0;
        if (sk2)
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
        else demSkil2 = 0;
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
        else demSkil3 = 0;
        // During a hurt1 window, HealthPla.TruMau is called every frame until ht1 exceeds hu1. The
        // hurt2 block below does the same with TruNhiuMau and hu2. Ending either window clears
        // hurt and die, even if the other window is still open.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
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
            HealthPla.TruNhiuMau();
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
    /// The sk3 check runs when the coroutine starts, before the wait. If sk3 is set at that moment,
    /// the coroutine leaves the scale unchanged.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }

    }
    IEnumerator XOOay2()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }

    /// <summary>
    /// Copies this frame's flags and absolute horizontal speed into the Animator. The parameter
    /// names must match the Animator controller.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// random takes values 1 to 99 and the bands do not overlap, so at most one action happens per
    /// frame. 1–10 walks forward, 11–14 stops if grounded, and 50–60 dashes when tele is clear. The
    /// single values 20, 30, 40, 80 and 83 try Skill1, Skill2, Skill3, a jump and hoi.
    /// </summary>
    void Movve()
    {
        int random = Random.Range(1, 100);
        if (!hurt)
        {
            if (random >= 1 && random <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }

            }
           
            // With speed 10 the dash sets 50 units/s. tele then blocks another dash for 1.5
            // seconds.
            if (random >= 50 && random <= 60&&!tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
               
               tele = true;
            }
            if(random>10&&random<15){
                if(ground)
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (random == 80)
            {
                Jumpp();
            }
            if(random==83&&!att){
                HoiSkil();
            }
            if (random == 20  && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (random == 30 &&  t2 >= max2)
            {

                Skill2();
            }
            if (random == 40 &&  t3 >= max3)
            {
                Skill3();
            }
        }
    }
    /// <summary>
    /// Starts a hoi window lasting 1 to 3.5 seconds. Update ends it after hho seconds; an attack or
    /// a hurt window ends it sooner.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1,3.5f);
        hoi = true;
    }
    /// <summary>
    /// When this runs grounded with doubleJump clear, both branches fire and doubleJump becomes
    /// true. The grounded check in Update clears it again on the next frame.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }


    }
    /// <summary>
    /// Sets att and nudges forward at a quarter of speed, for example 2.5 units/s with speed 10.
    /// </summary>
    public void Attackk()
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
    /// Skills exclude each other and are refused while hurt, in hoi or in the air. Starting one
    /// resets its cooldown to 0. Skill1 does not check sk1 itself.
    /// </summary>
    public void Skill1()
    {
        if (!hurt&&!sk3&& !sk2 && !hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi&&ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt &&  !sk1 && !sk2 && !hoi&&ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Knockback pushes away from the collider's x: if this object is to its right, the push is
    /// positive. "danh", "da" and "cau" roll 1 to 8. On a 1 (one time in eight) die is set with a
    /// full-speed push; otherwise the push is half speed. "danh" also plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int hehe = Random.Range(1, 9);
            if (hehe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    // Knockback is built from speed, which is 0 during sk2 or sk3. A hit in those
                    // phases therefore leaves the fighter at rest.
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
            int hehe = Random.Range(1, 9);
            if (hehe == 1)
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
            int hehe = Random.Range(1, 9);
            if (hehe == 1)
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
        // "bay", "kik" and "pun" also launch upward at jumpHigh, "pun" with twice the horizontal
        // speed. "len" and "xg" push straight up or down at twice jumpHigh. "box" sets the flags
        // without touching velocity.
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
    /// This runs every physics step while the overlap lasts. "box" and "giu" re-set the flags, so a
    /// hurt window that closes reopens on the next step. "cau" rolls its 1-in-8 die chance again on
    /// each step.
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
            int hehe = Random.Range(1, 9);
            if (hehe == 1)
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

}
