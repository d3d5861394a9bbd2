/*
 * Runs a computer-controlled fighter. Update picks a target among objects tagged pla, turns toward
 * it, and after a 3-second start delay calls Movve on each idle frame. Movve rolls a random number
 * to choose walking, dashing, stopping, jumping, hoi or a skill. A linecast between stat and attt
 * decides when to attack. Skill, hurt and hoi states are timed in Update, health is read and
 * reduced through the static HealthEne class, and trigger callbacks set hurt, die and knockback;
 * Start must run first to fill plaa and the component references.
 */
using UnityEngine;
using System.Collections;

public class FreezeE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Candidates found by the pla tag. m indexes the current target and is drawn at random when
    /// there is more than one.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;
    bool R;
    bool L;


    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool SS;
    //skill

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float St;
    //skill humsau
    public float HetS;

    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;
    //hut mau
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;

    private float ht1;
    private float ht2;

    //chet
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up delay in seconds: it climbs until it reaches 3, and Movve is not called until it
    /// passes 3.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// Seconds the current hoi has lasted; hoi ends when this reaches hho, the duration HoiSkil
    /// draws between 1 and 3.5 seconds.
    /// </summary>
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the stat-to-attt linecast against mas. It is only refreshed while not hurt and no
    /// skill runs, so it keeps its last value otherwise.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Set by the Movve dash, and it blocks another dash until a exceeds b (1.5 s).
    /// </summary>
    public bool tele;
    private float a = 0f;
    private int m;
    private float b = 1.5f;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With one candidate m is simply 0. With none, m is also 0, and the plaa.Length checks in
        // Update keep it from being used.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
            m = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }



    void Update()
    {
        // Re-scans when there are no candidates or the chosen one has been destroyed, since
        // Unity's == null is true for destroyed objects. While nothing carries the tag, this scan
        // repeats every frame.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
                m = 0;
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Example: if HoiSkil draws hho = 2.8, St passes 1.5 after about 1.5 s and SS is set. With
        // hho = 1.2, hoi ends first, St drops to 0 and SS is not reached.
        if (St > 1.5f)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10f && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0f;
            }
        }
        //hoi phuc
        if (hoi)
        {
            // hoi ends by itself after hho seconds. Meanwhile HetS is held at 0 so SS cannot
            // expire, and the skill timers run at three times real time.
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;//tắt hồi
            }
            HetS = 0f;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }
        //chuyen
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when idle: after the start delay and not hurt, chet, die, in a skill or
        // in hoi.
        if (hurt == false && demm > 3f && chet == false && die == false && sk1 == false && sk2 == false && sk3 == false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        
        // A new facing coroutine starts every frame, and each flips localScale.x after 0.5 s, so
        // turns lag the target's side by half a second.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine( XOOay1());
            }
            else
            {
                StartCoroutine( XOOay2());
            }
        }
        //jump
        if (ground == true)
        {
            doubleJump = false;
        }

        //att
        if (hurt==false&&sk1==false&&sk2==false&&sk3==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

        sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While the line hits, the attack is re-issued each frame, so att stays true and hoi is
        // cancelled; when it misses, att drops at once.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
            att = false;

        //tele
        
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b) { tele=false; a = 0; }
            
        }

        //skill1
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


        //skill2
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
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

        //skill3
        if (sk3 == true)
        {
            // Skill3 holds speed and jumpHigh at zero for its second, then restores the fixed
            // values 10 and 12.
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

        //hut
        if (hurt1 == true)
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
        if (hurt2 == true)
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
    /// The skill flags are checked before the wait, not after, so a turn already waiting completes
    /// even if Skill2 or Skill3 began meanwhile.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk3 && !sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);

        }
    }
    IEnumerator XOOay2()
    {
        if (!sk3 && !sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        }
    }
    /// <summary>
    /// Copies the state flags and the absolute horizontal speed into Animator parameters each
    /// frame.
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
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("SS", SS);
    }

    ///AI
    void Movve()
    {
        // k is 1 to 149 because the int upper bound is excluded. The bands are: 1–10 walk forward,
        // 11–14 stop if grounded, 20/30/40 try Skill1/2/3 once t1/t2/t3 reach max1/max2/max3,
        // 50–60 dash at 5×speed unless tele, 80 jump, and 83 start hoi if not attacking. Any other
        // value keeps the current velocity, so each band's chance per call is its width over 149,
        // for example 10/149 for walking.
        int k = Random.Range(1, 150);

        if (hurt == false)
        {
            //MOve
            if (k >= 1 && k <= 10)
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
            //tele
            if (k >= 50 && k <= 60 && !tele)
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
            //dung
            if (k > 10 && k < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0f, mybody.velocity.y);
            }
            //jump
            if (k == 80)
            {
                Jumpp();
            }
            //burn
            if (k == 83 && att == false)
            {
                HoiSkil();
            }

            if (k == 20 && t1 >= max1)
            {
                // Horizontal velocity is zeroed before the call even if Skill1 then declines
                // because the body is airborne.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (k == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (k == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// Draws the hoi duration before setting hoi, so Update's countdown uses the new value.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    //Ai
    public void Jumpp()
    {
        // On the ground both ifs can pass, setting the same upward velocity and marking
        // doubleJump. Update clears the flag on the next frame it sees ground, so an airborne call
        // jumps only once until landing.
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Called every frame while sightAtt holds, so the quarter-speed forward push is reapplied
    /// continuously.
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

    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            // Skill1 schedules SKK2, which after 0.2 s sets horizontal velocity to 40 toward the
            // facing read at that moment; it is skipped while SS is true.
            if (SS == false) { StartCoroutine(SKK2()); }
        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.2f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(40, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-40, mybody.velocity.y);
        }
    }
    public void Skill2()
    {

        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// danh, da and cau give a one-in-eight die (k from 1 to 8) with full-speed knockback,
    /// otherwise half speed. box, bay, len, xg, kik and pun always set die. Horizontal knockback
    /// always points away from the other collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int k = Random.Range(1, 9);
            if (k == 1)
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
            int k = Random.Range(1, 9);
            if (k == 1)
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
            int k = Random.Range(1, 9);
            if (k == 1)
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
            // len and xg launch vertically at twice jumpHigh, up or down, with no horizontal push;
            // during Skill3 jumpHigh is 0, so they give no launch.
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
    /// Stay callbacks repeat each physics step: box keeps die set, giu keeps the hurt1 channel
    /// alive without knockback, and cau rerolls its chance and knockback each step.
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
            int k = Random.Range(1, 9);
            if (k == 1)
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
