/*
 * Runs an AI-controlled fighter with the same movement, skill and hurt rules as Izukku, but its
 * health lives in HealthEne. Start and Update pick a random object tagged pla as the target and
 * keep turning toward it after a delay. After a 3 s start-up, Movve rolls a random action each
 * frame, and skill cooldowns compare t1-t3 against max1-max3. A linecast between stat and attt
 * decides whether to attack, and trigger callbacks set hurt flags that Update drains while their
 * timers run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IzukkuE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Candidates tagged pla; m indexes the current target and is re-picked when the array is empty
    /// or that target is destroyed.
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
    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    

    /// <summary>
    /// stat and attt are the ends of the sight line; sightAtt holds the last linecast result
    /// against the layers in mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// demm counts the start-up delay; Movve only runs once it exceeds 3 s.
    /// </summary>
    int m;
    public float demm;

    /// <summary>
    /// hoi lasts hho seconds, a random value set by HoiSkil; Hoii measures elapsed time.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    /// <summary>
    /// tele blocks another dash until teleTimer passes teleCooldown (1.5 s).
    /// </summary>
    public bool tele;

    float teleTimer;
    float teleCooldown =1.5f;
	// Use this for initialization
	void Start ()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With one or zero candidates m is 0; Update handles the empty case before indexing.
        if(plaa.Length>1)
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
	
	// Update is called once per frame
	void Update ()
    {
        // A destroyed target compares equal to null under Unity's object equality, so this
        // searches again. && binds tighter than ||, so plaa[m] is read only when the array is
        // non-empty.
        if (plaa.Length ==0 || plaa.Length>0 && plaa[m]== null )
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

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is active, the cooldown counters run three times as fast, and hoi ends on its
        // own once Hoii reaches hho.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii>=hho)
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

        // Stops counting once demm reaches 3 or more.
        if(demm<3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        // Zero or below sets chet; nothing here clears it.
        if(HealthEne.Mau<=0)
        {
            chet = true;
        }

        // AI actions wait for the start-up delay and are suppressed while hurt, dying, dead,
        // healing or in sk2 or sk3; sk1 does not block them.
        if (hurt==false&&demm>3&& chet == false && die == false &&sk3==false&&sk2==false&&hoi==false)
        {
            
            Movve();
        }

        

        // ground is refreshed after Movve, so this frame's actions use last frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, and each waits 0.5 s before setting facing, so
        // facing follows the target with that lag. The sk3 test runs when a coroutine starts, so
        // flips queued before sk3 still land during it.
        if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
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

        // The sight line is refreshed only when not hurt and no skill runs; otherwise sightAtt
        // keeps its previous result.
        if (hurt == false && sk1==false&& sk2 == false && sk3 == false)
        { 
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // While the line hits, Attackk runs every frame after Movve, so its quarter-speed lunge
        // overrides any walk set this frame. att is not timed here and drops as soon as sight is
        // lost.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele)
        {
            teleTimer += Time.deltaTime;
            if (teleTimer>teleCooldown)
            {
                tele = false;
                teleTimer = 0;
            }
        }

        #region kill skill
        // Durations match Izukku: sk1 about 1 s, sk2 1 s and sk3 2 s, with speed and jumpHigh
        // zeroed and then set to the fixed 10 and 12.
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
            if (demSkil3 > 2)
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
        #endregion

        #region hurt
        // Each frame of hurt1 calls HealthEne.TruMau and cancels healing. Ending either timer
        // clears hurt and die.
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
        // Same cycle with HealthEne.TruNhiuMau and duration hu2.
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
        #endregion
    }

    /// <summary>
    /// The wait only runs if sk3 is off when the coroutine starts; XOOay2 below faces the other
    /// way.
    /// </summary>
    IEnumerator XOOay1()
    {
        if(sk3==false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
       
    }

    IEnumerator XOOay2()
    {
        if (sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
        
    }

    /// <summary>
    /// speed is the absolute horizontal velocity, so either direction reads as moving.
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
    /// c is 1 to 99 because the int overload excludes the maximum, and each band below is a
    /// per-frame chance. For example, 1-10 walks forward with odds 10/99, about six frames a second
    /// at 60 fps.
    /// </summary>
    void Movve()
    {
        int c = Random.Range(1, 100);
        if (hurt == false)
        {

            if (c >= 1 && c <= 10)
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
            // 11 of the 99 values dash at five times speed toward facing; tele then blocks further
            // dashes for 1.5 s.
            if (c >= 50 && c <= 60 && tele == false)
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
            // Values 11-14 stop horizontal motion, only on the ground.
            if (c > 10 && c < 15&&ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            
            // Exactly 80 jumps and 83 starts healing if not attacking, each on about 1 in 99
            // frames.
            if (c == 80)
            {
                    Jumpp();
            }
            if (c == 83&&att==false)
            {
                HoiSkil();
            }
            
            // Each skill fires on a single value and only once its counter reaches the matching
            // max, and Skill1-3 can still refuse. Skill1 also halts horizontal motion first.
            if (c==20&&t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (c == 30 && t2 >= max2)
            {
                
                Skill2();
            }
            if (c == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }

    /// <summary>
    /// Duration is drawn from 1 to 3.5 s; the float overload includes both ends.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// The second branch does not test ground, so a grounded call also sets doubleJump, and Update
    /// clears it while ground stays true. An airborne call jumps only if doubleJump is still clear.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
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
    /// Lunges at a quarter of speed toward facing; this is applied every frame that sightAtt holds.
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
    /// Gate shared by the three skills: grounded, not hurt, not healing and no other skill active.
    /// A successful start resets the matching cooldown counter.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// The tag chooses the hurt channel, the die chance and the knockback, which points away from
    /// the collider on x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) gives 1 to 8, so the die branch has 1 in 8 odds, with full-speed
            // knockback instead of half.
            int i = Random.Range(1, 9);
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
            int i = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }
        }
        // Same roll as danh, but on the hurt2 channel.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int i = Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }
        }

        // box sets die without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // Launches away and upward at speed and jumpHigh; both are 0 during sk2 or sk3.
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

        // len throws straight up at twice jumpHigh; xg below throws straight down.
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
        // Like kik, but with double the horizontal push.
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
    /// Runs every physics step while overlapping, so hurt is re-armed right after its timer ends,
    /// and cau re-rolls its die chance and knockback each step.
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
            int i = Random.Range(1, 9);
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
