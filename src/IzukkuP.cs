/*
 * Drives a computer-controlled fighter. It picks a random object tagged "ene" as its target, turns
 * to face it, and rolls a random action each frame while free to move. Update refreshes the
 * target, advances the cooldowns t1..t3 and the timed states (hoi, tele, sk1..sk3, hurt1, hurt2),
 * and passes them to the Animator through Aniim. It calls Movve only when no hurt, skill, hoi or
 * death state blocks it. Trigger callbacks set the hurt and die flags and a knockback velocity,
 * and Update then counts those states down while calling HealthPla.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IzukkuP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the current one and is always picked in 0..plaa.Length-1, or 0
    /// when the array is empty.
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
    /// <summary>
    /// Skill cooldown clocks in seconds; Movve treats skill N as ready when tN &gt;= maxN, and
    /// starting the skill resets tN to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Lengths in seconds of the light (hurt1) and heavy (hurt2) hurt states; ht1 and ht2 count
    /// toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts seconds from Start up to 3; Movve is held off until it passes 3, so the fighter waits
    /// briefly before acting.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii times the current hoi state against hho, a random length of 1 to 3.5 seconds chosen by
    /// HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks a second dash; a counts how long it has been set and clears it once a passes b,
    /// 1.5 seconds.
    /// </summary>
    public bool tele;
    float a;
    float b=1.5f;
    int m;
    void Start()
    {
        demm = 0;
        // Random.Range with ints excludes the upper bound, so m falls in 0..Length-1; with zero or
        // one candidate m is 0.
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

    void Update()
    {
        // Re-scans when no target exists or the current one was destroyed, since Unity's == null
        // is true for a destroyed object.
        if (plaa.Length == 0 || (plaa.Length>0&&plaa[m]==null))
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
        // Cooldowns grow by deltaTime each frame, plus 2×deltaTime more while hoi is set. At 0.02
        // s per frame that is 0.06 per frame, so max1 = 6 is reached in 2 seconds instead of 6.
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        if (hoi)
        {
            Hoii+=Time.deltaTime;
            if(Hoii>=hho)
            {
                hoi=false;
                Hoii=0;
            }
            t1+=2*Time.deltaTime;
            t2+=2*Time.deltaTime;
            t3+=2*Time.deltaTime;
        }
        else{
            Hoii=0;
        }
        
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        
        // Aniim runs before ground is refreshed below, so the Animator sees the previous frame's
        // ground value.
        Aniim();
        if(HealthPla.Mau<=0)
        {
            chet=true;
        }
        // chet is set once HealthPla.Mau is zero or less, and nothing in this class clears it, so
        // from then on Movve is no longer called.
        if (!hurt&&demm>3&&!chet&&!die&&!sk3&&!sk2&&!hoi)
        {
            Movve();
        }
        // Ground means any collider on the las layers within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if (plaa.Length > 0)
        {
            // A new coroutine starts every frame, and each flips localScale.x after 0.5 s, so
            // facing follows the target's side with half a second of lag. The sign of localScale.x
            // is what Movve, Attackk and the dash treat as forward.
            if (transform.position.x > plaa[m].transform.position.x)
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
        // The line of sight is re-sampled only when not hurt and no skill runs; otherwise sightAtt
        // keeps its last value.
        if(!hurt&&!sk1&&!sk2&&!sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While anything on the mas layers lies on the line, the fighter attacks every frame,
        // creeps forward at a quarter of speed and cancels hoi.
        if(sightAtt)
        {
            Attackk();
            hoi=false;
        }
        else
        {
            att=false;
        }
        if(tele)
        {
            a+=Time.deltaTime;
            if(a>b)
            {
                tele=false;
                a=0;
            }
        }
        
        // sk1 lasts just over one second and then clears itself.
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
        // During sk2, speed and jumpHigh are forced to 0 each frame. When sk2 ends after 1 s they
        // are set to 10 and 12, whatever they held before.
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
        else
        {
            demSkil2 = 0;
        }
        // Same as sk2 but lasting 2 s; sk3 also keeps newly started facing coroutines from
        // flipping.
        if (sk3)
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
        // Light hurt: each frame until ht1 passes hu1, HealthPla.TruMau is called and hoi is
        // cancelled; then hurt, hurt1 and die clear together.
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
        // Heavy hurt works the same with TruNhiuMau and hu2. If both states run, whichever ends
        // first clears hurt while the other keeps counting.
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
    /// sk3 is checked when the coroutine starts, not after the wait, so a flip already waiting
    /// still happens if sk3 begins meanwhile.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        }
    }
    /// <summary>
    /// Copies the state flags into Animator bool parameters each frame, and horizontal speed into
    /// "speed" as an absolute value.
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
    /// Rolls an int from 1 to 99 each frame it runs, so every band is a per-frame chance. Rolls
    /// 1–10 walk forward, 11–14 stop if grounded, 50–60 dash, 20/30/40 try a skill, 80 jumps and 83
    /// starts hoi. Any other roll leaves the velocity as it is.
    /// </summary>
    void Movve()
    {
        int i=Random.Range(1,100);
        if(!hurt)
        {
            if(i>=1&&i<=10)
            {
                if(transform.localScale.x>0)
                {
                    mybody.velocity=new Vector2(speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity=new Vector2(-speed,mybody.velocity.y);
                }     
            }
            if(i>=50&&i<=60)
            {
                // Dash: sets velocity to 5×speed forward, e.g. 50 with speed 10, then tele blocks
                // another dash for 1.5 s.
                if(!tele)
                {
                    if(transform.localScale.x>0)
                    {
                        mybody.velocity=new Vector2(5*speed,mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity=new Vector2(-5*speed,mybody.velocity.y);
                    }
                    tele=true;
                }
            }
            if(i>10&&i<15)
            {
                    if(ground)
                {
                    mybody.velocity=new Vector2(0,mybody.velocity.y);
                }
            }
            if(i==80)
            {
                Jumpp();
            }
            if(i==83)
            {
                if(!att){
                    HoiSkil();
                }
            }
            if(i==20)
            {
                // The velocity is zeroed before Skill1 checks ground and the other states, so the
                // fighter stops even if the skill does not start.
                if(t1>=max1)
                {
                    mybody.velocity=new Vector2(0,mybody.velocity.y);
                    Skill1();
                }
            }
            if(i==30)
            {
                if(t2>=max2)
                {
                    Skill2();
                }
            }
            if(i==40)
            {
                if(t3>=max3)
                {
                    Skill3();
                }
            }
        }
    }
    /// <summary>
    /// Sets a random 1 to 3.5 second hoi. While it lasts, Movve is skipped and cooldowns run at
    /// triple rate; sight attacks and hurt states end it early.
    /// </summary>
    public void HoiSkil()
    {
        hho=Random.Range(1f,3.5f);
        hoi=true;
    }
    /// <summary>
    /// On the ground both branches run and leave doubleJump set; Update clears it on any frame
    /// where ground is detected. In the air, one more jump is allowed.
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
    /// The three skills exclude each other and need ground, no hurt and no hoi; starting one
    /// restarts its cooldown.
    /// </summary>
    public void Skill1()
    {
        if (!hurt&&!sk3&&!sk2&&!hoi&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt&&!sk3&&!sk1&&!hoi&&ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt&&!sk1&&!sk2&&!hoi&&ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each tag sets a hurt level and pushes away from the collider: when this object is to its
    /// right, x velocity is positive. For "danh", "da" and "cau", Random.Range(1, 9) gives 1–8, so
    /// one hit in 8 sets die with a full-speed push. The rest push at half speed, e.g. 5 with speed
    /// 10. Since knockback scales with speed, it is zero during sk2 or sk3.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Requires an AudioSource on this object; only "danh" plays it.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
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
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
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
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
        // The remaining tags always set die. "box" adds no push, "len" and "xg" launch straight up
        // or down at twice jumpHigh, and "bay", "kik" and "pun" push away and up, with "pun" at
        // double speed; "bay" uses the light hurt state.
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
            mybody.velocity = new Vector2(0f, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0f, -jumpHigh * 2);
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
    /// Runs every physics step while overlapping, so "box", "giu" and "cau" keep re-arming the hurt
    /// state after each countdown ends; "cau" re-rolls its 1-in-8 die chance each step.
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
            int i = Random.Range(1, 9);
            if (i == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0f);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0f);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0f);
            }
        }
    }
}
