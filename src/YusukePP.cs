/*
 * Drives a fighter with Jotaro's state fields but picks its own actions, aiming at a random object
 * tagged ene. Update re-picks the target when needed and advances the cooldown, hoi, dash and
 * skill timers. Once a three-second start delay is over and the fighter is idle, it calls Movve,
 * which maps ranges of a random roll to actions. A line cast between stat and attt triggers
 * attacks, and facing follows the target after half a second. Trigger contacts apply Jotaro's hurt
 * and knockback rules.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YusukePP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes into them and is re-drawn whenever plaa is replaced, so it
    /// stays within range while plaa is non-empty.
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
    /// Start-delay clock: it counts to just past 3 seconds and then stops, and Movve can only run
    /// once it exceeds 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii times the current hoi, and hho is the duration HoiSkil picked for it.
    /// </summary>
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Dash cooldown flag: Movve's dash sets it, and it clears after b (1.5) seconds, timed by a.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;
    private int m;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        // With int bounds Random.Range excludes the upper one, so with 3 targets m is 0, 1 or 2.
        plaa = GameObject.FindGameObjectsWithTag("ene");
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

    // Update is called once per frame
    void Update()
    {
        // && binds tighter than ||, so this re-picks when the list is empty or the chosen target
        // is destroyed, since Unity's == null is true for destroyed objects. With no ene objects,
        // it searches again every frame.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null)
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
        // hoi ends on its own after hho seconds; while it lasts, the cooldown clocks run three
        // times as fast.
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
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
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false)
        {
            if (demm > 3f && chet == false && die == false && sk1 == false && sk2 == false && sk3 == false && hoi == false)
            {
                Movve();
            }
        }
        
        // Computed after Aniim and Movve, so both use the previous frame's ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Starts a new coroutine every frame. Each one sets facing toward the side the target was
        // on 0.5 seconds earlier, so facing lags by half a second and many coroutines are pending
        // at once.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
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

        // The sight line is re-cast only when not hurt and not in a skill; otherwise sightAtt
        // keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // A hit on the mas layers calls Attackk every frame and cancels hoi. With no hit, att is
        // cleared at once, so att follows sight rather than a timer.
        if (sightAtt)
        {
            Attackk();  
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        // sk1 lasts just over 1.5 s and sk2 just over 1 s, with no other change. sk3 pins jumpHigh
        // to 0 for about 1 s, then sets it to 12.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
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
            if (demSkil2 > 1f)
            {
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
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Hurt timing matches Jotaro: TruMau or TruNhiuMau is called once per frame until hu1 or
        // hu2 seconds pass, and either ending clears hurt and die.
        if (hurt1 == true)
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
        if (hurt2 == true)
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
    /// After half a second, faces left by mirroring the x scale. Movve's walk and dash and Attackk
    /// read that sign as facing.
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
    /// Rolls Random.Range(1, 100), an integer from 1 to 99, once per call. 1-10 walks forward;
    /// 11-14 stops on the ground; 50-60 dashes at 5 * speed when tele is off; 80 jumps; 83 starts
    /// hoi unless attacking. 20, 30 and 40 try a skill whose clock has reached its max. Since this
    /// runs every frame, the odds are per frame.
    /// </summary>
    void Movve()
    {
        if (hurt == false)
        {
            // At 60 fps the walk band, 10 of 99 values, comes up about six times a second.
            int xyly = Random.Range(1, 100);
            if (xyly >= 1 && xyly <= 10)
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
            if (xyly >= 50 && xyly <= 60 && tele == false)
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
            if (xyly > 10 && xyly < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (xyly == 80)
            {
                Jumpp();
            }
            if (xyly == 83 && att == false)
            {
                HoiSkil();
            }
            // The stop happens even when Skill1 then refuses, for example in the air.
            if (xyly == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (xyly == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (xyly == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }
    /// <summary>
    /// Picks a float duration from 1 to 3.5 seconds; Update ends hoi once Hoii reaches it.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// From the ground both branches run, so the first jump also uses up doubleJump until Update
    /// sees ground again. In the air it jumps once while doubleJump is false.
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
    /// Sets att and lunges at speed / 4 in the facing direction; Update calls it every frame while
    /// the sight line hits.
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
            mybody.velocity = new Vector2(-speed /4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Refused while hurt, in the air, during hoi or during another skill; starting it zeroes t1.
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
    /// <summary>
    /// Same tag rules as Jotaro: danh, da and bay set hurt1 and the rest hurt2. danh, da and cau
    /// roll Random.Range(1, 9), 1 to 8, and a 1 sets die with a full-speed push; otherwise the push
    /// is half speed, away from the collider on x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Requires an AudioSource on this object.
            gameObject.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int y = Random.Range(1, 9);
            if (y == 1)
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
            int y = Random.Range(1, 9);
            if (y == 1)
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
            int y = Random.Range(1, 9);
            if (y == 1)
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
        // Lift comes from jumpHigh, so during sk3, while jumpHigh is 0, bay, kik and pun push only
        // sideways and len gives no lift.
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
                mybody.velocity = new Vector2( -speed, jumpHigh);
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
    /// Repeats every physics step while overlapping. box keeps die set. giu re-sets hurt1, so its
    /// hurt timer restarts as soon as it finishes. cau rerolls its die chance each step.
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
            int y = Random.Range(1, 9);
            if (y == 1)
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
