/*
 * Drives a fighter from button calls: Left, Right and Thooi set the L and R flags that Update
 * turns into horizontal velocity. A second direction press within 0.5 s of the first gives a dash.
 * Update also advances skill cooldowns, the SS state earned by holding hoi, attack and skill
 * durations, and hurt timers set by trigger callbacks, then pushes every flag to the Animator.
 * Touching a wall while airborne sets dinh, which suspends L/R steering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Natsuu : MonoBehaviour
{
   
    private Rigidbody2D mybody;
    private Animator myanim;
    
  
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// These held-direction flags are set by Left and Right and cleared only by Thooi.
    /// </summary>
    private bool R,L;
  
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// SS turns on once St, the unbroken time in hoi, passes 2 seconds; HetS measures how long SS
    /// has lasted.
    /// </summary>
    public bool SS;
    public bool sk1,sk2,sk3;
    public float demSkil1,demSkil2,demSkil3;
    public float St, HetS;
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die,chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// c counts direction presses, and a times the 0.5 s window b for a second press.
    /// </summary>
    int c;
    private float a, b=0.5f;
    // Start is called before the first frame update
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // For example, holding hoi for 2.1 s sets SS. hoi keeps HetS at 0, so SS ends only after
        // 10 s with no hoi and no skill running.
        if(St > 2)
        {
            SS = true;
        }
        if (SS)
        {
            HetS += Time.deltaTime;
            if(HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
           
        }
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            // Releasing hoi resets St, so the 2 seconds must be held in one go.
            St = 0;
        }
        // The test is strictly below 0 here, unlike the <= 0 test in MadaraaP.
        if(HealthPla.Mau < 0)
        {
            chet = true;
        }

        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // R is applied after L, so if both flags are set, R wins.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);


            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);


            }
        }
        
        if (ground)
        {
            doubleJump = false;
        }
        // att stays true for MaxAttTimer seconds after ATTACKK.
        if (att)
        {
            attTimer += Time.deltaTime;
            if(attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // One press opens a 0.5 s window that closes if it times out. A second press inside it
        // makes c 2, and the branch below sets 15 × speed in the held direction, which is 150 for
        // speed 10. That lasts until the next Update rewrites velocity.
        if(c == 1)
        {
            a += Time.deltaTime;
            if(a > b)
            {
                c = 0;
                a = 0;
            }
        }else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);


            }
            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);


            }
            a = 0;
            c = 0;
        }
        // Under SS, sk1 lasts 2 s instead of 1, and Skill1 starts no SKK1 lunge.
        if (sk1)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (!SS)
            {
                if (demSkil1 > 1f)
                {
                    demSkil1 = 0;
                    jumpHigh = 12;
                    sk1 = false;
                }
            }else
            {
                if (demSkil1 > 2f)
                {
                    demSkil1 = 0;
                    jumpHigh = 12;
                    sk1 = false;
                }
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // sk2 lasts 0.7 s and changes no speed; Left and Right ignore presses meanwhile, so facing
        // stays fixed.
        if (sk2)
        {
            
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
            {
               
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // During sk3, speed 0 makes steering, dashes and knockback zero in x. After 1.5 s, speed
        // and jumpHigh are set to a fixed 10 and 12.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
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
        // As in MadaraaP, a new hit does not restart ht1, and whichever hurt timer ends first
        // clears hurt and die.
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
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);
    }
    /// <summary>
    /// Presses while hurt, die or chet still turn the fighter and set L but do not count toward the
    /// dash.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
        

    }
    public void Right()
    {
       if (!sk2)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }
    /// <summary>
    /// The zeroed x velocity also cuts a dash short.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil()
    {
        hoi = true;
       
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// Unlike MadaraaP.Jumpp, the air branch requires !ground, so a grounded jump leaves doubleJump
    /// false and one air jump remains.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skill1 needs ground; Skill2 and Skill3 skip that check.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            if (!SS)
            {
                StartCoroutine(SKK1());
            }
        }
    }
    /// <summary>
    /// After 0.2 s this lunges at 3 × speed in the facing direction; speed 10 gives 30.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*3, mybody.velocity.y);


        }
        else
        {
            mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);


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
    /// This matches MadaraaP: "danh", "da" and "cau" set die one time in eight with a full-speed
    /// push, otherwise a half-speed one, and "danh" also plays the AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran = Random.Range(1, 9);
            if(ran == 1)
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
        // During sk1 or sk3 jumpHigh is 0, so this and the later launches lose their vertical
        // part.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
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
    /// Each physics step of overlap re-sets these flags, and "cau" rerolls its die chance.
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
    /// <summary>
    /// dinh is true only while touching "wall" and not grounded. Any other contact reported in the
    /// same step reaches the else branch and clears it, so the last callback decides.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;

        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving the wall clears dinh even while airborne.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
