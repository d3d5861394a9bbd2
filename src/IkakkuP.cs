/*
 * Runs a computer-controlled fighter with the same state flags, timers and hit tags as Ichigoo,
 * but it chooses its own actions. It picks a random target among objects tagged "ene", faces it
 * after half a second, and after a 3-second start delay rolls a random action each frame in Movve.
 * It attacks whenever a line cast from stat to attt hits the mas layers. Unlike Ichigoo, hoi ends
 * by itself after a random 1 to 3.5 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IkakkuP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// plaa holds the candidate targets and m is the index of the chosen one.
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
    /// Seconds since Start, capped once it passes 3. Movve runs only after that.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii is the time spent in hoi, and hho is the random limit at which hoi stops.
    /// </summary>
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks a new dash until a passes b (1.5 s).
    /// </summary>
    public bool tele;
    private float a;
    private int m;
    private float b =1.5f;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        // With no tagged objects this gives an empty array, m stays 0, and Update checks
        // plaa.Length before indexing.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if(plaa.Length >1)
        {
           // The integer Random.Range excludes its upper bound, so m is always a valid index.
           m =  UnityEngine.Random.Range(0, plaa.Length);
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
        // Re-pick when the list is empty or the chosen target has been destroyed.
        if(plaa.Length == 0 || (plaa.Length >0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = UnityEngine.Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi triples cooldown growth and stops itself after hho seconds. For example, with hho =
        // 2 it adds 6 to each timer.
        if (hoi)
        {
            Hoii += Time.deltaTime; 
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            // Zeroing when hoi is off makes the next hoi count from zero.
            Hoii = 0;
        }
        if (demm <3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // One random roll is made per frame, so how often actions happen depends on frame rate.
        if (!hurt && demm > 3  && !chet && !die && !sk2 && !hoi)
        {
            Movve();

        }
  
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame starts a coroutine that sets facing after 0.5 s, so facing follows the target
        // with a half-second lag. Without a target, facing stays as it is.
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
        // The line cast is refreshed only while not hurt and no skill runs. Otherwise sightAtt
        // keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
       

        // att follows sightAtt directly rather than MaxAttTimer. Seeing a target cancels hoi, and
        // the lunge overrides any velocity Movve set this frame.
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
            a += Time.deltaTime;
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }
        // sk1 lasts 1.5 s with no position change, sk2 holds y at -3.8 for 1 s, and sk3 lasts 2 s.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8F, transform.position.z),100);
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }

        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }
        // Same hurt timing as Ichigoo: the first of hurt1 or hurt2 to expire clears the shared
        // hurt and die flags.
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
    /// Faces left after the delay; XOOay2 faces right.
    /// </summary>
    IEnumerator XOOay1()
    {
      yield  return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
    }
    IEnumerator XOOay2()
    {
      yield  return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
    }
    private void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Random.Range(1, 100) gives 1 to 99. 1 to 10 walks forward, 11 to 14 stops on the ground, and
    /// 20, 30 and 40 try skills 1 to 3 once their cooldowns reach max. 50 to 60 dashes at 5 times
    /// speed unless tele is set, 80 jumps, and 83 starts hoi when not attacking. Other values
    /// change nothing. For example, ng = 55, speed 2, facing right gives x velocity 10.
    /// </summary>
    private void Movve()
    {
        int ng = UnityEngine.Random.Range(1, 100);
        if ((!hurt))
        {

            if (ng >= 1 && ng <= 10)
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
            if (ng >= 50 && ng <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2( -5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (ng>10 && ng < 15 && ground)
            {
                mybody.velocity = new Vector2( 0, mybody.velocity.y);
            }

            if (ng == 80 )
            {
            
                Jumpp();
            }
            if(ng == 83 && !att)
            {
                HoiSkil();
          }
            if (ng == 20 && t1 >= max1)
            {
                // Horizontal motion stops before the attempt, even if Skill1 then refuses.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ng == 30 && t2 >= max2)
            {

                Skill2();
            }
            if (ng == 40 && t3 >= max3)
            {

                Skill3();
            }
        }
    }


    /// <summary>
    /// Each start draws a new limit. The float Random.Range includes both 1 and 3.5.
    /// </summary>
    public void HoiSkil()
    {
        hho = UnityEngine.Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches run, because landing cleared doubleJump, so a ground jump uses
    /// up the air jump. In the air, one jump is allowed while doubleJump is false.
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
    /// Skills keep the same gates as Ichigoo's; Movve checks cooldowns before calling them.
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
    /// <summary>
    /// Same tag handling as Ichigoo. Random.Range(1, 9) gives 1 to 8, so die with full-speed
    /// knockback is a 1-in-8 chance; otherwise knockback is half speed away from the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                    
                }
                else
                {
                    mybody.velocity = new Vector2(-speed,0);

                }
                
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed /2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed /2, 0);

            }
        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed/2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed/2, 0);

            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ss = UnityEngine.Random.Range(1, 9);
            
            if (ss == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed /2, 0);

            }
            else
            {
                mybody.velocity = new Vector2(-speed /2, 0);

            }
        }
        // Sets die without knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Always die, launching away and upward at jumpHigh.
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
        // "len" launches straight up and "xg" drives straight down, both at twice jumpHigh.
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
            
                mybody.velocity = new Vector2(0, -jumpHigh*2 );
           
           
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
        // Knockback is double speed horizontally, plus jumpHigh upward.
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
    /// Reapplied every physics step of overlap. For "cau", the 1-in-8 die roll repeats each step.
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
            int ss = UnityEngine.Random.Range(1, 9);

            if (ss == 1)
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
            else if (transform.position.x > col.transform.position.x)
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
