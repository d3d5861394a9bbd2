/*
 * Runs a computer-controlled fighter. It picks a target among objects tagged pla, turns to face
 * it, and each frame rolls a random number in Movve to choose walking, dashing, stopping, jumping,
 * hoi or a skill. An attack starts whenever a linecast from stat to attt hits the mas layers.
 * Movve runs only after a 3-second start delay and while hurt, chet, die, hoi, sk2 and sk3 are all
 * false. The skill timers, hurt windows and trigger reactions follow the player script's rules but
 * use HealthEne, and Aniim feeds the same flags to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KenshinsE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Candidates found by the tag pla; target indexes into this array and is re-chosen when the
    /// array is empty or the chosen object has been destroyed.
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

    public float attTimer, MaxAttTimer;

    public bool sk1, sk2, sk3;
    int target;
    public float demSkil1, demSkil2, demSkil3;

    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;

    public float hu1, hu2;
    float ht1, ht2;

    public bool die;

    public bool chet;

    /// <summary>
    /// Start delay counter; Movve waits until it exceeds 3 seconds.
    /// </summary>
    public float demm;

    public bool hoi;

    /// <summary>
    /// Hoii counts how long hoi has run; hho is the random length chosen in HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast between stat and attt; keeps its last value while hurt or in a skill.
    /// </summary>
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// tele marks a dash cooldown; teleTimer counts it up to teleCooldown seconds.
    /// </summary>
    public bool tele;
    float teleTimer;
    float teleCooldown = 1.5f;
    // Use this for initialization
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With several candidates, one is chosen at random; integer Range excludes the top, giving
        // 0 to Length-1. With one or none, index 0 is used.
        if(plaa.Length > 1)
        {
            target = Random.Range(0, plaa.Length);
        }

        else
        {
            target = 0;
        }
        
        

        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        // The Length check comes first so the index is read only when the array has elements;
        // comparing to null also catches destroyed Unity objects, which triggers a fresh search.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[target] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");

            if (plaa.Length > 1)
            {
                target = Random.Range(0, plaa.Length);
            }

            else
            {
                target = 0;
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi ends by itself after hho seconds; while it runs, skill cooldowns advance at three
        // times real time.
        if (hoi)
        {
            Hoii += Time.deltaTime;

            if(Hoii >= hho)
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
        // demm counts up to about 3 seconds and then stops growing, so Movve stays enabled from
        // then on.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }


        Aniim();

        // chet latches once HealthEne.Mau is zero or below; nothing in this class clears it.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Facing follows the target's side but is applied by a coroutine half a second later, and
        // a new coroutine is started every frame.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[target].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }


        if (ground)
        {
            doubleJump = false;
        }

        // The sight check is skipped while hurt or in any skill, so sightAtt keeps its old value;
        // an attack seen just before a skill keeps running through it.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        
        // While in sight, Attackk runs every frame, re-applying the speed/4 lunge and cancelling
        // hoi. Out of sight, att clears at once, so no attack timer is used here.
        if(sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        // After a dash, the next dash is blocked for teleCooldown seconds (1.5).
        if(tele)
        {
            teleTimer += Time.deltaTime;

            if(teleTimer > teleCooldown)
            {
                tele = false;
                teleTimer = 0;
            }    
        }    
        #region
       
        // Skill lengths and the fixed restore of speed 10 and jumpHigh 12 work as in the player
        // script.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2f)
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
            demSkil2 = 0f;
        }

        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // The hurt windows call HealthEne.TruMau or TruNhiuMau once per frame until hu1 or hu2
        // seconds pass, then clear hurt and die.
        if (hurt1)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0f;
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
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }
        #endregion
    }
    /// <summary>
    /// Delayed facing changes: after 0.5 s, each sets localScale.x to face left (-4.4) or right
    /// (4.4).
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(4.4f, 4.4f, 1f);
    }



    /// <summary>
    /// Same Animator parameters as the player script; speed is the absolute x velocity.
    /// </summary>
    void Aniim()
    {
        #region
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
        #endregion
    }

    /// <summary>
    /// Called on every eligible frame, so each band is a per-frame chance. Range(1, 100) gives 1 to
    /// 99, so rolls 1 to 10 (10 in 99) walk forward in the facing direction. The bands don't
    /// overlap, so one call takes at most one action.
    /// </summary>
    void Movve()
    {
        int roll = Random.Range(1, 100);
        if (!hurt)
        {
            if (roll >= 1 && roll <= 10)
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

            // Rolls 50 to 60 (11 values) dash at five times speed toward the facing side, at most
            // once per teleCooldown.
            if(roll >= 50 && roll <= 60 && !tele)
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

            // Rolls 11 to 14 stop horizontal motion, but only when grounded.
            if (roll > 10 && roll < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }

            if (roll == 83 && !att )
            {
                HoiSkil(); 
            }

            // The single values 20, 30 and 40 try skills 1 to 3, but only once t1, t2 or t3 has
            // reached max1, max2 or max3; the Skill methods still apply their own ground and
            // one-at-a-time checks.
            if(roll == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if(roll == 30 &&  t2 >= max2)
            {
                Skill2();
            }

            if(roll == 40 && t3 >= max3)
            {
                Skill3();
            }    
        }
    }
    #region



    /// <summary>
    /// Picks a random hoi length between 1 and 3.5 seconds, which Update reads through hho.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// Sets upward velocity to jumpHigh; the doubleJump flag set here is cleared by Update whenever
    /// ground is true.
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
    /// Lunge of speed/4 in the facing direction; while skill 2 or 3 holds speed at 0, it adds no
    /// motion.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// A skill starts only when grounded, not hurt, not in hoi and with no other skill active;
    /// starting it resets the matching cooldown counter.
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
    #endregion
    /// <summary>
    /// Each hit pushes the object away from the other collider based on x position. danh, da and
    /// cau also roll Range(1, 9), which yields 1 to 8, for a 1-in-8 chance of die.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        #region
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
        // box, bay, len, xg, kik and pun always set die. bay, kik and pun throw the object with
        // upward jumpHigh, and len and xg launch it vertically at twice jumpHigh.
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
        #endregion
    }

    /// <summary>
    /// Repeats on every physics step while overlapping, renewing the box and giu hurt flags and
    /// rolling cau's die chance again on each step.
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
