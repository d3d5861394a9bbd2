/*
 * Runs a computer-controlled copy of the fighter. It picks a random object tagged pla as its
 * target, turns toward it after a half-second delay, and each frame rolls a random number in Movve
 * to walk, dash, stop, jump, charge or try a skill. A line cast from stat to attt stands in for
 * button input when attacking. The same trigger callbacks as the player set hurt, knockdown and
 * knockback. Update runs in this order: target refresh, timers and charge, movement, ground check,
 * facing, attack sight, dash cooldown, skill durations and hurt recovery, with health read and
 * changed through the static HealthEne members.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HashiE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidates found by the pla tag; m indexes the current target.
    /// </summary>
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

    public bool SS;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;

    public float St;
    public float HetS;
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die, chet;

    /// <summary>
    /// Startup delay: it counts to just over 3 seconds, and Movve runs only after it passes 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Charge state; HoiSkil picks a random length hho, and Hoii counts up to it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    /// <summary>
    /// stat and attt are the ends of the line cast; sightAtt holds whether anything on the mas
    /// layers lies between them.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Set by a Movve dash and cleared after b seconds, so dashes are at least 1.5 seconds apart.
    /// </summary>
    public bool tele;

    void Start()
    {
        demm = 0f;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Integer Random.Range excludes the upper bound, so m is a valid index; with one or no
        // candidates m is 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        } else
        {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Searches again when no candidates were found or the chosen one has been destroyed, which
        // Unity's object-to-bool check reports as false.
        if (plaa.Length == 0 || ((plaa.Length > 0) && !plaa[m]))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            } else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // The charge threshold here is 1.5 seconds. A charge ends after hho seconds, so one that
        // rolls hho below 1.5 never reaches SS; with hho 2, SS turns on after 1.5 seconds.
        if (St > 1.5f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0f;
            }
        }
        // Besides ending at hho, charging is cancelled later in Update by an attack sighting or a
        // hurt state.
        if (hoi)
        {
            Hoii+=Time.deltaTime;
            if(Hoii>=hho)
            {
                hoi=false;
                Hoii = 0f;
            }
            HetS = 0f;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0f;
            St = 0f;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // Unlike the player, chet is set at exactly 0 as well as below it.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // The AI picks actions only after the startup delay, and only while it is not hurt,
        // defeated, knocked down, charging or in sk1 or sk2.
        if (!hurt && demm > 3 && !chet && !die&&!sk1&&!sk2&&!hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A coroutine starts every frame, and each one flips the sprite 0.5 seconds later, so
        // facing follows the side the target was on half a second earlier. The enemy faces left,
        // with negative x scale, when it is to the right of the target.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x )
        {
            StartCoroutine(XOOay1());
        }else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
       
        //jump 2 lan
        if (ground)
        {
            doubleJump = false;
        }
        //att


        if (!hurt&&!sk1&&!sk2&&!sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
            

        // While something is in sight, Attackk runs every frame, nudging toward the facing side
        // and cancelling any charge; att clears on the first frame with nothing in sight.
        if(sightAtt)
        {
            Attackk();
            hoi = false;
            
        }else
        {
            att = false;
        }
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a=0;
            }
        }
        //skill

        if (sk1)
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

        if (sk2)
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

        // In SS, sk3 removes jumping for 10 seconds and rolls 1 to 9 each frame. A roll of 3
        // attacks when no other skill runs, which is about one frame in nine. Afterwards jumpHigh
        // is written as 12.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (!SS)
            {
                if (demSkil3 > 1)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                jumpHigh = 0f;
                int x = Random.Range(1, 10);
                if (x == 3 && !sk1 && !sk2)
                {
                    Attackk();
                }
                if (demSkil3 > 10)
                {
                    jumpHigh = 12f;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else
        {
            demSkil3 = 0;
        }

        //hu
        if (hurt1)
        {
            hoi = false;
            HealthEne.TruMau();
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
            HealthEne.TruNhiuMau();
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
    /// XOOay1 turns the sprite left and XOOay2 turns it right, each after a 0.5 second wait.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("SS", SS);
    }
    /// <summary>
    /// One roll from 1 to 149 per frame picks at most one action. 1 to 10 walks at speed toward the
    /// facing side (10 frames in 149), 11 to 14 stops on the ground, and 50 to 60 dashes at 5 times
    /// speed unless tele is set. 80 jumps and 83 charges if not attacking. 20, 30 and 40 try Skill1
    /// to Skill3 once t1 to t3 reach max1 to max3.
    /// </summary>
    void Movve()
    {
        int x = Random.Range(1, 150);
        if (!hurt)
        {
            if (x >= 1 && x <= 10)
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
            if(x>=50&&x<=60&&!tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (x > 10 && x < 15&&ground)
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);
            }
            if (x == 80)
            {
                Jumpp();
            }
            if (x == 83 && !att)
            {
                HoiSkil();
            }
            if (x == 20 && t1 >= max1  )
            {
                // Horizontal motion stops before Skill1 and Skill3 even if the skill call then
                // refuses to start.
                mybody.velocity = new Vector2(0f,mybody.velocity.y);
                Skill1();
            }
            if (x == 30 && t2 >= max2  )
            {
                Skill2();
            }
            if (x == 40 && t3 >= max3 )
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);
                Skill3();
            }
            
        }
    }
    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so a charge lasts 1 to 3.5 seconds.
        hho = Random.Range(1f,3.5f);
        hoi = true;
    }
    /// <summary>
    /// The second branch has no ground test, so a jump from the ground also sets doubleJump; Update
    /// clears it again while ground stays true.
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
    /// Each skill refuses while hurt, charging or while either of the other two skills runs; Skill1
    /// also needs ground.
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
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// a is the dash cooldown clock, m is the target index and b is the cooldown length in seconds.
    /// </summary>
    float a;
    int m;
    float b = 1.5f;

    /// <summary>
    /// Hits are handled as in the player: each tag sets the hurt flags and pushes away from the
    /// collider's x position. danh, da and cau knock down 1 time in 8 (integers 1 to 8) with
    /// full-speed knockback, otherwise half speed, and the other tags always knock down.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            if (transform.position.x > col.transform.position.x)
            {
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
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            if (transform.position.x > col.transform.position.x)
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
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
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
    /// Called on each physics step during overlap, so box and giu keep hurt set and cau re-rolls
    /// its knockdown chance every step.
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
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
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
