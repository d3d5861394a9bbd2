/*
 * Drives a computer-controlled fighter on a 2D Rigidbody. Each frame it keeps a target from the
 * objects tagged "ene" and turns to face it. After a three-second start delay, Movve rolls random
 * numbers to walk, dash, stop, jump, start hoi or fire one of three skills whose cooldowns are t1
 * to t3. Flags such as hurt, die, sk1 to sk3, hoi and att are set by Movve, the skill methods and
 * the trigger callbacks, cleared by timers in Update, and copied to the Animator by Aniim. Tagged
 * trigger contacts start hurt states and knock the body back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuuuP : MonoBehaviour
{
    /// <summary>
    /// Cached in Start; every movement, jump, skill and knockback writes its velocity directly.
    /// </summary>
    Rigidbody2D mybody;

    Animator myanim;

    /// <summary>
    /// Candidate targets, refilled from the "ene" tag in Start and whenever the array is empty or
    /// the chosen entry has been destroyed; m indexes the current one.
    /// </summary>
    public GameObject[] plaa;

    public float speed;

    public float jumpHigh;

    bool R;

    bool L;

    /// <summary>
    /// Set each Update by a 0.1-radius circle test at ce against layer las; Jumpp, Skill1 to Skill3
    /// and the stop roll in Movve depend on it.
    /// </summary>
    public bool ground;

    /// <summary>
    /// Cleared every frame the body is grounded; Jumpp sets it, which leaves one extra jump while
    /// airborne.
    /// </summary>
    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;

    public float attTimer;

    public float MaxAttTimer;

    /// <summary>
    /// Spawned by SKK2 at the position stored on Datt itself, not at this object's position.
    /// </summary>
    public GameObject Datt;

    /// <summary>
    /// Skill flags; each one blocks Movve and the other skills until its timer in Update clears it.
    /// </summary>
    public bool sk1;

    public bool sk2;

    public bool sk3;

    /// <summary>
    /// Elapsed time of each active skill, reset to zero whenever that skill is off.
    /// </summary>
    public float demSkil1;

    public float demSkil2;

    public float demSkil3;

    /// <summary>
    /// Cooldown counters. They grow every frame, and three times as fast during hoi. A skill may
    /// start only once its counter reaches max1, max2 or max3, and starting it resets the counter
    /// to zero.
    /// </summary>
    public float t1;

    public float t2;

    public float t3;

    public float max1;

    public float max2;

    public float max3;

    /// <summary>
    /// Set by every damaging trigger and cleared only when the hurt1 or hurt2 timer runs out; while
    /// set, Movve, the skills and the sight check stay off.
    /// </summary>
    public bool hurt;

    /// <summary>
    /// hurt1 calls HealthPla.TruMau every frame for hu1 seconds; hurt2 calls HealthPla.TruNhiuMau
    /// every frame for hu2 seconds; ht1 and ht2 hold their elapsed times.
    /// </summary>
    public bool hurt1;

    public bool hurt2;

    public float hu1;

    public float hu2;

    float ht1;

    float ht2;

    /// <summary>
    /// Set by strong hits; it blocks Movve and is cleared when either hurt timer ends.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthPla.Mau is zero or less; only true is ever written to it here, so Movve stays
    /// off from then on.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Start-delay clock: counts up from zero to just past 3, and Movve waits until it exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// While hoi is set, Hoii counts up toward the random length hho chosen by HoiSkil.
    /// </summary>
    public bool hoi;

    public float Hoii;

    float hho;

    /// <summary>
    /// Ends of the sight line; a Linecast between stat and attt on layer mas sets sightAtt.
    /// </summary>
    public Transform stat;

    public Transform attt;

    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Minimum time between dashes; a counts up while tele is set and clears tele after 1.5
    /// seconds.
    /// </summary>
    private float timeBtwSlide = 1.5f;

    public bool tele;
    float a;
    int m;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");

        // Random.Range with int bounds excludes the upper bound, so m is always a valid index;
        // with one or no targets m is 0.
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

   
    void Update()
    {
        // The length test comes first, so an empty array is never indexed. The null test catches a
        // target that was destroyed, because Unity's overloaded equality treats a destroyed object
        // as null.
        if (plaa.Length == 0 || ((plaa.Length > 0) && (plaa[m] == null)))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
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

        if(hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }

            // The two extra deltaTimes make cooldowns run three times as fast while hoi lasts; for
            // example, a max1 of 6 is reached after 2 seconds of hoi.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        
        
        // Aniim runs before the ground test below, so the Animator receives the previous frame's
        // ground value.
        Aniim();
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when no hurt, die, chet, skill or hoi state is active and the 3-second
        // start delay has passed.
        if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && sk3 == false && hoi == false)
        {
          
            Movve();
           
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // New coroutines start every frame, and each flips localScale.x only after 0.5 s, so
        // turning lags by half a second. When this object is right of the target the scale goes
        // negative, so Movve and Attackk push in -x, toward it.
        if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
           
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
       
        if (ground == true)
        {
            doubleJump = false;
        }
        // The sight check is frozen during hurt and skills, so sightAtt keeps its last value then.
        if(hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
        sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }


        // Seeing a target cancels hoi and calls Attackk every frame; losing sight only clears att.
        if (sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if(tele)
        {
            a += Time.deltaTime;
            if(a> timeBtwSlide)
            {
                tele = false;
                a = 0;
            }
        }


        #region Skill1
        // Skill1 and Skill3 each end just over one second after starting.
        if(sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        #endregion
        #region Skill2
        // att is held off during Skill2. demSkil2 is advanced twice per frame (here and below), so
        // the end test at 3 is met after about 1.5 seconds.
        if (sk2)
        {
            att = false;
            demSkil2 += Time.deltaTime;
            // Once the timer passes 0.25 and the body has slowed on either axis, it is relaunched
            // by quadrant, toward the other side and up below y 0 or down above it. For example,
            // at (2, -1) velocity becomes (-40, 30). Positions with x from -1 to 0, or y exactly
            // 0, get no relaunch.
            if((Mathf.Abs(mybody.velocity.x) < 5) || (Mathf.Abs(mybody.velocity.y) < 5))
            {
                if(demSkil2 > 0.25f)
                {
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(40, 30);
                        }
                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(-40, 30);
                        }
                    }


                    if (transform.position.x > 0)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(-40, -30);
                        }
                    }
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(40, -30);
                        }
                    }
                }

            }
           
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 3)
            {
                demSkil2 = 0;
                // Restores the gravity that SKK2 set to 0, always writing 3.
                mybody.gravityScale = 3;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        #endregion
        #region Skill3
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        #endregion
        #region hurt1
        // TruMau is called every frame while hurt1 holds; once ht1 passes hu1, hurt and die clear
        // and Movve can run again.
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
        #endregion
        #region hurt2
        // Same pattern as hurt1, calling TruNhiuMau and timing against hu2.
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
        #endregion
    }
    /// <summary>
    /// sk2 and sk3 are checked once, before the wait; a skill started during the half-second does
    /// not stop the flip.
    /// </summary>
    IEnumerator XOOay1()
    {
        
            if (sk2 == false && sk3 == false) { 
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            }
        
    }
   

    IEnumerator XOOay2()
    {
        
            if (sk2 == false && sk3 == false) { 
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1); }
        
    }

    /// <summary>
    /// Copies the state flags to Animator parameters by name; speed is the absolute horizontal
    /// velocity, so walking either way reads the same.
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

    void Movve()
    {
        // n runs from 1 to 99. Ranges: 1-10 walk, 50-60 dash at five times speed if tele is clear,
        // 11-14 halt if grounded, 80 jump, 83 hoi if not attacking. Values 20, 30 and 40 try a
        // skill once its cooldown is reached, and any other value leaves velocity unchanged.
        int n = Random.Range(1, 100);
        if (hurt == false) { 
            if (n >= 1 && n <= 10)
            {
                // A positive localScale.x means facing +x, as set by XOOay2.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if(n >= 50 && n <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                // Blocks further dashes for timeBtwSlide seconds.
                tele = true;
            }
            if (n > 10 && n < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (n == 80)
            {
                Jumpp();
            }

            if (n == 83 && att == false)
            {
                HoiSkil();
            }

            if (n == 20 && t1 >= max1)
            {
                
                // Horizontal motion stops even if Skill1 then declines because the body is
                // airborne.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (n == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (n == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
       
      

        
    }


    public void HoiSkil()
    {
        // Float bounds are inclusive, so hoi lasts from 1 to 3.5 seconds.
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches apply the same velocity and doubleJump becomes true, but Update
    /// clears it while grounded. In the air only the second branch can fire, once per landing.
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
    /// Update calls this every frame while sightAtt holds, so the body creeps along its facing at a
    /// quarter of speed.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
        
    }

    /// <summary>
    /// Starts only when grounded and no other skill, hurt or hoi is active; success resets t1 so
    /// the cooldown restarts.
    /// </summary>
    public void Skill1()
    {
        
        if(hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t1 = 0;
                sk1 = true;
            }
           

        }
    }
    /// <summary>
    /// Stops the body and hands off to SKK2; later relaunches, the end time and the gravity restore
    /// happen in Update's Skill2 region.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            if (ground == true)
            {
                t2 = 0;
                sk2 = true;
                mybody.velocity = new Vector2(0, 0);

                StartCoroutine(SKK2());
            }
        }
    }
    /// <summary>
    /// Turns gravity off, spawns Datt, and after 0.2 s launches at 40 by 30 by quadrant with 0 as
    /// the split on both axes. Below y 0 it goes up, above it down, toward the side opposite the
    /// current x; x or y exactly 0 gives no launch.
    /// </summary>
    IEnumerator SKK2()
    {
        mybody.gravityScale = 0;
        Instantiate(Datt, Datt.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        if (transform.position.x < 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, 30);
            }
        }
        if (transform.position.x > 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, 30);
            }
        }


        if (transform.position.x > 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, -30);
            }
        }
        if (transform.position.x < 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, -30);
            }
        }
    }
    /// <summary>
    /// Same gate as Skill1, using t3 and sk3.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t3 = 0;
                sk3 = true;
            }
        }
    }

    

    /// <summary>
    /// "danh", "da" and "cau" roll n from 1 to 8; on 1 (one chance in eight) die is set with a
    /// full-speed push, otherwise a half-speed one, and vertical velocity is zeroed. "danh" and
    /// "da" start hurt1, "cau" hurt2. "bay", "kik" and "pun" set die and throw the body away and
    /// up. "len" and "xg" launch it straight up or down at twice jumpHigh, and "box" sets die with
    /// no push.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            // Only "danh" plays the AudioSource, fetched on each hit.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int n = Random.Range(1, 9);
            if (n == 1)
            {
                die = true;
                // Being right of the collider gives positive x, so the push points away from it.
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
            int n = Random.Range(1, 9);
            if (n == 1)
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
            int n = Random.Range(1, 9);
            if (n == 1)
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
        if(col.tag == "bay")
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
            mybody.velocity = new Vector2(0, - jumpHigh * 2);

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
    /// Runs on every physics step while overlapping, so "box", "giu" and "cau" keep renewing hurt
    /// states; "cau" rerolls its die chance and resets the knockback each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
           
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int n = Random.Range(1, 9);
            if (n == 1)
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
