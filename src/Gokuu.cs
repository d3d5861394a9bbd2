/*
 * Drives the 2D player character. Input methods (Left, Right, Thooi, JuMp, ATTACKK, Skill1-3,
 * HoiSkil/ThoiHoi) only set flags or velocity, and Update turns those flags into timed states.
 * Update then pushes the state to the Animator through Aniim. Trigger and collision callbacks set
 * the hurt, die and dinh flags, and Update clears the hurt flags after hu1 or hu2 seconds. Health
 * lives in the static HealthPla class, which Update both reads and drains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gokuu : MonoBehaviour
{
    /// <summary>
    /// Both are fetched in Start and used every frame, so the object needs a Rigidbody2D and an
    /// Animator.
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags: Left and Right set them and only Thooi clears both. If both are set,
    /// Update applies L and then R, so rightward speed wins.
    /// </summary>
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
    /// Power levels charged while hoi is held. St builds toward SS, SSt builds toward SSS, and HetS
    /// times how long a level lasts.
    /// </summary>
    public bool SS;
    public bool SSS;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1; 
    public float demSkil2;
    public float demSkil3;
    public float St;
    public float SSt;
    public float HetS;

    /// <summary>
    /// Seconds since each skill was used; Skill1-3 reset them to 0 and Control11 compares them with
    /// max1-max3.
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
    /// Durations in seconds of the hurt1 and hurt2 states, counted by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;

    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    public bool hoi;
    public bool dinh;

    /// <summary>
    /// c counts direction presses, a times the gap since the first press, and b is the 0.5 s
    /// double-tap window.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody =GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;


        // Example: with SS false, holding hoi just over 2 s sets SS. While SS is true, St stays 0
        // and SSt grows; after 2 more seconds SSS is set and SS cleared.
        if (St > 2)
        {
            SS = true;
        }

        if (SSt > 2)
        {
            SSS = true;
            SS = false;
            St = 0;
        }

        if (SS||SSS)
        {
            HetS += Time.deltaTime;
            // A level expires after 10 s, but only at a moment when no heal or skill is active.
            // HetS is reset below whenever hoi is held.
            if(HetS > 10 && hoi ==false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                SSS = false;
                HetS = 0;
            }
        }

        // Keeps the two levels exclusive even if St passes 2 again while SSS holds.
        if (SSS)
        {
            SS = false;
        }

       

        if (hoi )
        {
            HetS = 0;
            if (SS == false)
            {

                St += Time.deltaTime;
            }
            else
            {
                St = 0;
                SSt += Time.deltaTime;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            // Releasing hoi discards partial charge, so a level needs continuous holding.
            St = 0;
            SSt = 0;
        }
        // This class never sets chet back to false; once set, it stops Left and Right from
        // counting presses.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }


        // Aniim runs before ground is refreshed, so the Animator sees last frame's ground value.
        Aniim();

        // Grounded when any collider on layers las overlaps a 0.1-radius circle at ce.
        ground =Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // Horizontal speed is only written while a direction is held; otherwise the current x
        // velocity is left as it is.
        if (hurt == false && dinh == false && die == false)
        {
            if ( L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if ( R)
            {

                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }











        if (ground)
        {
            doubleJump = false;

        }

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }


        // Dash: a second press within b seconds makes c reach 2. For one frame x velocity becomes
        // 15 times speed, for example 150 when speed is 10. If the window passes first, the count
        // resets.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;

            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(15*(-speed), mybody.velocity.y);

            }


            if (R)
            {

                mybody.velocity = new Vector2(15*(speed), mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }



        // sk1 lasts just over 1 s; demSkil1 is zeroed whenever the skill is off.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }


        } else
        {
            demSkil1 = 0f;

        }


        // Freezes the player: the body turns kinematic and speed and jumpHigh drop to 0 for 1.5 s,
        // or 2.5 s under SSS. Afterward they are set to fixed values of 10 and 12, not to their
        // earlier values.
        if (sk2)
        {
            mybody.isKinematic = true;
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (SSS == false)
            {
                if (demSkil2 > 1.5f)
                {
                    mybody.isKinematic = false;
                    speed = 10f;
                    jumpHigh = 12f;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                if (demSkil2 > 2.5f)
                {
                    mybody.isKinematic = false;
                    speed = 10f;
                    jumpHigh = 12f;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
        }
        else
        {
            demSkil2 = 0f;
        }



        // Same freeze as sk2 for 2.5 s, but the body stays dynamic.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0f;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5f)
            {
                speed = 10f;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }

        // TruMau runs every frame of the hurt1 state, so health loss grows with frame count.
        // Ending the state clears hurt and die even if hurt2 is still running.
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
    /// Parameter names must match those defined in the Animator Controller.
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
        myanim.SetBool("SS",SS);
        myanim.SetBool("SSS", SSS);
    }
    /// <summary>
    /// Ignored during sk2 or sk3. A negative x scale faces left. Presses only count toward the dash
    /// when not hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (sk3 == false && sk2 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

    }

    public void Right()
    {

        if (sk3 == false && sk2 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
     
    }
    /// <summary>
    /// Stops horizontal motion at once and clears both direction flags.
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
    /// On the ground this jumps; in the air it gives one extra jump until Update sees ground again
    /// and clears doubleJump.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }


        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }



    }
    /// <summary>
    /// Lunges at a quarter of speed in the facing direction, taken from the sign of the x scale.
    /// </summary>
    public void ATTACKK()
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

    public void Skill1()
    {
        // Using it again during sk1 resets t1, but demSkil1 keeps counting, so the skill is not
        // lengthened.
        if(hurt == false &&sk3 == false&& sk2 == false && hoi == false)
        {
            t1 = 0;
            sk1 = true;
        }


    }
    public void Skill2()
    {
        // Needs ground. Under SS, the player moves to the first object tagged "ene" (keeping z);
        // the step limit of 1000 makes this an instant jump.
        if (hurt == false && sk3 == false &&sk1== false && hoi == false &&ground)
        {
            t2 = 0;
            sk2 = true;

            if(SS == true)
            {
                GameObject ene = GameObject.FindGameObjectWithTag("ene");
                if(ene != null)
                {
                    transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(ene.transform.position.x, ene.transform.position.y, transform.position.z),1000f);


                }
            }
        }
    }
    /// <summary>
    /// Started on touching an "ene" trigger; 0.2 s later it sets y to 3 and keeps x and z.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(transform.position.x,3f, transform.position.z),1000f);
    }

    public void Skill3()
    {
        if(hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
        sk3 = true;
    }
        }



    /// <summary>
    /// Reactions are chosen by the other collider's tag. Random.Range(1, 9) returns 1 to 8, so one
    /// hit in eight also sets die with full-speed knockback; otherwise knockback is half speed. The
    /// push always points away from the collider, and vertical velocity is zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "ene")
        {
            StartCoroutine(SKK2());
        }

        if (col.tag=="danh")
        {
            // Requires an AudioSource on this object.
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int cuoc = Random.Range(1, 9);

            if(cuoc == 1)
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

        if (col.tag == "da")
        {
          
            hurt = true;
            hurt1 = true;
            int cuoc = Random.Range(1, 9);

            if (cuoc == 1)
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
            int cuoc = Random.Range(1, 9);

            if (cuoc == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {

                    mybody.velocity = new Vector2(speed,0);


                }
                else
                {
                    mybody.velocity = new Vector2(-speed,0);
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
        // These tags always knock the player down; "len" launches up at twice jumpHigh and "xg"
        // drives down at twice jumpHigh.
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
            hurt2 =true;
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
    /// Runs each physics step while overlapping. Standing in "cau" rolls the one-in-eight knockdown
    /// on every step, and "giu" keeps hurt1 active.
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
            int cuoc = Random.Range(1, 9);

            if (cuoc == 1)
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

    void OnCollisionStay2D(Collision2D col)

    {
        // Any collision staying that is not a wall in mid-air clears dinh, so with several
        // contacts the last callback of the step decides.
        if (col.gameObject.tag == "wall" && ground==false)

        {
           
                dinh = true;
            
           
        }
        else dinh = false;


    }


    void OnCollisionExit2D(Collision2D col)

    {
        // Leaving a wall frees movement again.
        if (col.gameObject.tag == "wall" )

        {
            dinh = false;
        }
    }

}
