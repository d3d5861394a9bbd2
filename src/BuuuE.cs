/*
 * Drives a 2D enemy fighter that picks a random object tagged "pla" as its target, faces it, and
 * runs a random per-frame behaviour roll: walking, dashing, jumping, resting or one of three
 * cooldown skills. Update ticks every timer, pushes state into the Animator, starts a melee attack
 * whenever a linecast hits the mask, and ends each skill, rest and hurt window when its time is
 * up. The trigger callbacks react to tagged hit colliders by setting hurt flags and knockback
 * velocities. Update then drains health through HealthEne every frame for as long as a hurt window
 * lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuuuE : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets found by the "pla" tag; m indexes the one currently tracked.
    /// </summary>
    public GameObject[] plaa;
    public float speed, jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Spawned by SKK2 at this object's own stored position rather than at the enemy.
    /// </summary>
    public GameObject Datt;



    //skil
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each active skill, forced back to 0 on every frame the skill is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1..t3 count up as cooldowns and are compared to max1..max3 in Movve; the Skill methods
    /// reset them to 0 when a skill actually starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    //hurt
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// Length in seconds of the two hurt windows; ht1 and ht2 are the time elapsed in them.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die is a knockdown flag, cleared again when a hurt window ends; this class only ever sets
    /// chet to true.
    /// </summary>
    public bool die,chet;

    //dem
    public float demm;

    //hoi
    public bool hoi;
    /// <summary>
    /// Time spent resting so far; hho is the random rest length picked by HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;
    //set Attack
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    //tele
    public bool tele;
    /// <summary>
    /// Time since the last dash; a new dash is allowed again once a exceeds b (1.5 s).
    /// </summary>
    float a;
    float b = 1.5f;
    int m;

    void Start () {
        demm = 0;
        // If no object has the tag, m stays 0 and every later use of plaa[m] is guarded by a
        // length check.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length> 1)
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
	void Update () {
        // Unity's == null is true for a destroyed target, so losing the tracked target triggers a
        // fresh search and a fresh random pick.
        if(plaa.Length == 0 || (plaa.Length>0 && plaa[m] == null))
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
        //time
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        //hoi
        if (hoi)
        {
            // Hoii is measured against hho, which HoiSkil sets to between 1 and 3.5 s.
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            //hồi chiêu nhanh hơn khi hồi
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
        // Parameters are pushed before this frame's state changes, so the Animator shows the state
        // as it stood at the end of the previous frame.
        Aniim();
        //Chết
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Random movement waits for the startup delay and is blocked during any hurt, skill, rest
        // or knockdown.
        if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi)
        {
            Movve();
        }
        


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        //xoay Player
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            // A coroutine is started every frame, and each one applies its flip 0.5 s later, so
            // turning to face the target lags by half a second. The sign of localScale.x is the
            // facing that Movve and Attackk read.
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

        // set mục tiêu tấn công
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // While hurt or in a skill, the linecast is skipped and sightAtt keeps its last value.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }



        if (sightAtt)
        {
            Attackk();
            // Attacking cancels any rest in progress.
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele)
        {
            a+=Time.deltaTime;
            if (a >b)
            {
                tele = false;
                a = 0;
            }
        }
        // set skill
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1> 1)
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
            att = false;
           
            demSkil2 += Time.deltaTime;
            // After 0.25 s into skill 2, whenever either speed component drops below 5 the enemy
            // is relaunched toward the arena centre by quadrant. For example, at (2, -3) x > 0 and
            // y < 0 gives (-40, 30). Positions with x between -1 and 0 get no relaunch here.
            if(Mathf.Abs(mybody.velocity.x) < 5 || Mathf.Abs(mybody.velocity.y)< 5)
            {
                if (demSkil2 > 0.25f)
                {
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(40f, 30f);
                        }

                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(-40f, 30f);
                        }

                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(-40f, -30f);
                        }

                    }
                    if (transform.position.x < -1)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(40f, -30f);
                        }

                    }
                }
            }
           
            // Skill 2 runs with gravity off, as set by SKK2, so gravity is restored to 3 when it
            // ends.
            if (demSkil2 > 3)
            {
                demSkil2 = 0;
                mybody.gravityScale = 3;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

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
        //set hurt
        if (hurt1)
        {
            hoi = false;
            // Called on every frame of the window, so total damage scales with hu1 and frame rate.
            // A new hit while hurt1 is already set does not restart ht1.
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if(ht1> hu1)
            {
                die = false;
                ht1 = 0;
                // hurt is shared by both windows, so whichever window ends first clears it.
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
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
       
    }
    /// <summary>
    /// The sk2/sk3 check runs once, when the coroutine starts; a skill that begins during the 0.5 s
    /// wait does not stop the flip.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2 && !sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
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
 
    void Movve()
    {
        // Random.Range with ints excludes the upper bound, so a is 1..99. Each branch is a
        // per-frame chance: values 1..10 walk (10 of 99), 50..60 dash, 11..14 stop, and single
        // values trigger jump, rest or a skill.
        int a = Random.Range(1, 100);
        if (!hurt)
        {
            if (a >= 1 && a <= 10)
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
            if(a>=50 && a<=60 && !tele)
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
            if (a > 10 && a < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (a == 80)
            {
                Jumpp();
            }
            if (a == 83 && !att)
            {
                HoiSkil();
            }
            if (a == 20 && t1 >= max1)
            {
                // This stop applies even when Skill1 then refuses to start, for example when not
                // grounded.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (a == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (a == 40 && t3 >= max3)
            {
                
                Skill3();
            }
            
        }
    }
    public void HoiSkil()
    {
        // Float Random.Range includes both ends, giving a rest of 1 to 3.5 s.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    public void Jumpp()
    {

        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
          
        }
        // From the ground both branches run, so a ground jump also sets doubleJump. Update clears
        // it again on every frame in which ground is true.
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
           
        }
    }
    public void Attackk()
    {
        att =true;
        if (transform.localScale.x > 0)
        {
            // Attacking keeps a slow forward creep at a quarter of walking speed.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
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
        // Unlike skills 1 and 3, skill 2 does not require being grounded.
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
            mybody.velocity = new Vector2(0, 0);
            StartCoroutine(SKK2());
        }

    }
    IEnumerator SKK2()
    {

        mybody.gravityScale = 0;
        // Gravity is zeroed first so the launch that follows travels in a straight line until
        // Update restores it.
        Instantiate(Datt, Datt.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        // The launch is picked by the quadrant around the origin; a position with x or y exactly 0
        // matches no branch and stays still.
        if (transform.position.x < 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40f, 30f);
            }
                
        }
        if (transform.position.x > 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40f, 30f);
            }

        }
        if (transform.position.x > 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40f, -30f);
            }

        }
        if (transform.position.x < 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40f, -30f);
            }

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
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Int range 1..8, so a knockdown happens on 1 hit in 8 (a == 1). It pushes away from
            // the collider at full speed; other hits push at half speed.
            int a = Random.Range(1, 9);
            if (a == 1)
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
            int a = Random.Range(1, 9);
            if(a == 1)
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
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }
            
        }
        // Sets a knockdown with no knockback, leaving velocity unchanged.
        if(col.tag == "box")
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

            // Launches straight up at twice jump height; "xg" below mirrors it downward.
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
