/*
 * Runs a computer-controlled copy of the fighter that picks a target tagged pla and acts on random
 * rolls made each frame. Update picks a new target when none exists or the current one is
 * destroyed, waits three seconds after start, and then calls Movve each frame to roll for walking,
 * dashing, stopping, jumping, charging or a skill. Facing follows the target through delayed
 * coroutines, and a linecast from stat to attt triggers attacks. Hit handling, skill timers and
 * the HealthEne drains match the player script, and Aniim feeds the same Animator parameters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadaraaE : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets, found by tag; m indexes the current one.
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
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die,chet;
    /// <summary>
    /// Seconds since start, capped just above 3; Movve runs only after it passes 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Seconds the current charge has lasted; hho is the random length the charge may last.
    /// </summary>
    public float Hoii;
    float hho;

    /// <summary>
    /// Dash cooldown flag: set by the Movve dash and cleared b seconds later, so a dash happens at
    /// most once per 1.5 seconds.
    /// </summary>
    public bool tele;
    int m;
    float a, b = 1.5f;
    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Last linecast result; it is only refreshed while not hurt and no skill is active, so it
    /// otherwise keeps its old value.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With one candidate the index stays 0; with several, the int Range picks 0 to Length-1.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }
    void Update()
    {
        // Picks targets again when none were found at start or the current one has been destroyed,
        // since Unity compares a destroyed object equal to null. If the new search finds nothing,
        // the facing code below is skipped until a target appears.
        if (plaa.Length == 0)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if(plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        else if (plaa.Length > 0)
        {
            if (plaa[m] == null)
            {
                plaa = GameObject.FindGameObjectsWithTag("pla");
                if (plaa.Length > 1)
                {
                    m = Random.Range(0, plaa.Length);
                }
                else
                {
                    m = 0;
                }
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Charging ends by itself after hho seconds and triples the cooldown counters while it
        // lasts. Leaving the state by any path resets Hoii.
        if (hoi)
        {
            Hoii +=Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }    
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        if(demm<3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // Unlike the player script, zero health already counts as dead here.
        if(HealthEne.Mau <=0)
        {
            chet = true;
        }
        // Movve is skipped during the three-second start delay, while hurt, knocked down or dead,
        // and during skill 2 or charging.
        if(!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        Movve();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each flips facing half a second later. Facing
        // therefore follows the target's side with a half-second lag; facing left (scale -3) when
        // this body is to the right of the target.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground==true)
        {
            doubleJump = false;
        }
        // Draws the sight line in the Scene view and tests it against layer mask mas; any hit
        // counts as the target being in reach.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }
        // While the line hits, Attackk runs every frame, keeping att set and the lunge applied,
        // and any charge is cancelled.
        if(sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        // Counts the dash cooldown; after b seconds another dash becomes possible.
        if(tele == true)
        {
            a += Time.deltaTime;
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }
        // Skill timers match the player's: skill 1 and 2 block jumping for 1 and 2 seconds, then
        // restore jumpHigh to a fixed 12.
        if (sk1 == true)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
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
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
            {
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
            speed = 5;
            jumpHigh = 0;
            // This local a shadows the dash timer field. Each frame of skill 3 has a 1-in-9 chance
            // to attack, since Range(1, 10) yields 1 to 9.
            int a = Random.Range(1, 10);
            if (a == 3 && !sk1 && !sk2)
            {
                Attackk();
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f)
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
        // Each frame under hurt1 or hurt2 calls the HealthEne drain and cancels charging until hu1
        // or hu2 seconds pass.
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
    /// The wait makes the flip lag; several of these may be pending at once, and the last to finish
    /// decides the facing.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2()
    {
        // sk2 is checked when the coroutine starts, not after the wait, so a flip started before
        // skill 2 still completes during it.
        if (sk2 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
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
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// One roll of 1 to 99 per call, so each chance applies per frame. 1–10 walks forward; 11–14
    /// stops when grounded; 50–60 dashes at five times speed if the cooldown allows; 80 jumps; 83
    /// charges unless attacking; 20, 30 and 40 try skills 1, 2 and 3 once their counters reach
    /// max1, max2 or max3. Example: h = 55 with tele false gives a 50-unit-per-second burst at
    /// speed 10 and starts the 1.5 s cooldown.
    /// </summary>
    void Movve()
    {
        int h = Random.Range(1, 100);
        if (!hurt)
        {
            if (h >= 1 && h <= 10)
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
            if (h >= 50 && h <= 60 && tele==false)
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
            if (h > 10 && h < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (h == 80)
            {
                Jumpp();
            }
            if (h == 83 && !att)
            {
                HoiSkil();
            }
            if (h == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (h == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (h == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }
    /// <summary>
    /// Float Random.Range includes both ends, so the charge lasts between 1 and 3.5 seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// When grounded both branches run, so a ground jump also sets doubleJump; Update clears it
    /// again while the ground check still hits. In the air, one extra jump is allowed per airtime.
    /// </summary>
    public void Jumpp()
    {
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
    /// Lunges forward at a quarter of speed in the direction of localScale.x. att stays set until
    /// the sight line misses.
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
    /// Same start conditions as the player's skills; Movve checks the cooldown before calling.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi && ground)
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
    /// Hit handling matches the player script. danh, da and cau have a 1-in-8 knockdown chance, the
    /// other tags always knock down, and knockback points away from the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
    /// These run every physics step during overlap, re-arming the hurt flags and re-rolling the cau
    /// knockdown each time.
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
