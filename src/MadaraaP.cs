/*
 * Drives a fighter with no input calls. Each frame it advances skill cooldowns, tracks a random
 * object tagged "ene" and faces it after half a second. Once 3 seconds have passed and no hurt,
 * die, chet, sk2 or hoi state blocks it, Movve rolls a number to walk, stop, dash, jump, start hoi
 * or fire a skill. A linecast from stat to attt triggers Attackk whenever it hits layer mas.
 * Trigger callbacks set hurt flags with knockback, which Update times out, and Aniim copies all
 * flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MadaraaP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// These are the candidate targets found by the "ene" tag; m indexes the one currently tracked.
    /// </summary>
    public GameObject[] plaa;
   
    public float speed;
    public float jumpHigh;
    private bool R,L;

    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1,sk2,sk3;
    public float demSkil1,demSkil2,demSkil3;
    public float t1,t2,t3,max1,max2,max3;
    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    private float ht1,ht2;
    public bool die,chet;
    public float demm;
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
   
    public bool tele;
    /// <summary>
    /// a counts up while tele is set, and another dash is allowed once it exceeds b, 1.5 seconds.
    /// </summary>
    private float a,b=1.5f;
    
    private int m;
    void Start()
    {
        // demm must pass 3 before Movve runs, so the fighter holds still for about its first 3
        // seconds.
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // Random.Range with int arguments excludes the upper bound, so m is 0 to Length - 1.
            // With 0 or 1 match m is 0, and later code checks Length before indexing.
            m = Random.Range(0, plaa.Length);
        }else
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
        // Unity's == null is also true for a destroyed object, so losing the tracked target
        // triggers a fresh search and a new random pick.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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
        // These cooldowns are compared with max1..max3 in Movve and reset to 0 by Skill1..Skill3.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            Hoii += Time.deltaTime;
            // hho is chosen by HoiSkil, between 1 and 3.5 seconds.
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // During hoi the timers gain an extra 2 × deltaTime, three times the normal rate; with
            // max1 = 6, t1 refills in 2 seconds instead of 6.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else { 
            Hoii = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;

        }

        Aniim();

        // chet is set only here and never cleared, so it blocks Movve from then on.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }
        if(!hurt && demm > 3 && !chet && !die && !sk2 && !hoi)
        {

            Movve();

        }

            // Grounded means some collider on layer las lies within 0.1 units of ce.
            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A new coroutine starts every frame, so facing follows the side the target was on half a
        // second earlier.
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

        // The sight line is refreshed only when not hurt and no skill runs; otherwise sightAtt
        // keeps its last value, so attacking can continue through a skill.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Seeing a target calls Attackk every frame and cancels hoi; att is cleared only once the
        // line stops hitting mas.
        if (sightAtt)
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
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }
        if (sk1)
        {
            // jumpHigh is held at 0 for the skill and afterwards set to a fixed 12, not to its
            // earlier value; sk2 and sk3 do the same.
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1f)
            {
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 2f)
            {
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }else
        {
            demSkil2 = 0;
        }
        if (sk3)
        {
            // Random.Range(1, 10) yields 1 to 9, so sk3 gives a 1-in-9 chance per frame of an
            // extra Attackk. After 10 seconds speed is set to a fixed 10.
            speed = 5;
            jumpHigh = 0;
            int ss = Random.Range(1, 10);
            if(ss == 3 && !sk1 && !sk2)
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
        }else
        {
            demSkil3 = 0;
        }
        if (hurt1)
        {
            hoi = false;
            // TruMau runs once per frame while hurt1 holds, about hu1 seconds from when it became
            // true; later hits do not restart ht1. Whichever of hurt1 or hurt2 ends first also
            // clears hurt and die.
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
    /// Each coroutine waits 0.5 s before flipping the scale. XOOay2 checks sk2 only when it starts.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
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

        // The absolute value makes walking either way drive the same speed parameter.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        
    }
    /// <summary>
    /// Movve runs every eligible frame and rolls d from 1 to 99, so each band is a per-frame
    /// chance. d 1–10 walks forward, 11–14 stops if grounded, 50–60 dashes if tele is clear, 80
    /// jumps and 83 starts hoi. 20, 30 and 40 try skills. Any other roll leaves velocity as it is.
    /// </summary>
    void Movve()
    {
        int d = Random.Range(1, 100);


        if (!hurt)
        {
          
            if (d >= 1 && d <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                    
                }else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // With speed 10 the dash sets 50 units/s once, then tele blocks another dash for 1.5
            // seconds.
            if (d >= 50 && d <= 60 && !tele)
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

            if (d > 10 && d < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
           
            if (d == 80 )
            {
                Jumpp();
            }
            if (d == 83 && !att)
            {
                HoiSkil();
            }

            // A skill is tried only if its timer has reached its max, and the skill method adds
            // further checks.
            if (d == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if(d == 30 && t2 >= max2)
            {
                
                Skill2();
            }
            if(d == 40 && t3 >= max3)
            {

                
                Skill3();
            }
        }

    }
    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so hoi lasts 1 to 3.5 seconds unless sightAtt or
        // a hit clears it sooner.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {
        // On the ground both branches run, so a grounded jump also sets doubleJump; Update clears
        // it while ground holds. In the air, the second branch gives one jump until ground is seen
        // again.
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
            // This nudges forward at a quarter of speed in the facing direction; speed 10 gives
            // 2.5.
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {
        // If the checks fail, nothing happens and the cooldown timer keeps its value.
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
    

    private void OnTriggerEnter2D(Collider2D col)
    {
        
        // Random.Range(1, 9) yields 1 to 8, so one hit in eight also sets die and pushes at full
        // speed away from the collider; otherwise the push is half speed. With speed 10 and the
        // collider to the left, x becomes 10 or 5 and y becomes 0.
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        // This matches "danh" but plays no sound.
        if (col.tag == "da")
        {

            hurt = true;
            hurt1 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
        // This uses hurt2, so Update calls TruNhiuMau instead of TruMau.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);

                }
            }
        }
       
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // The launch uses jumpHigh as it stands; while a skill holds it at 0, the upward part is
        // 0.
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
        // This is a vertical launch only; jumpHigh 12 gives 24 up here, and "xg" gives 24 down.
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
                mybody.velocity = new Vector2(speed*2, jumpHigh);


            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);

            }
        }
        

    }
    /// <summary>
    /// This runs every physics step of overlap, so the flags keep being re-set, and "cau" rerolls
    /// the 1-in-8 die chance each step.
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
            int ran = Random.Range(1, 9);
            if (ran == 1)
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
