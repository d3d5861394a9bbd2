/*
 * Runs a fighter that acts on its own: it picks a random object tagged "ene" as its target and
 * turns toward it. After a start delay, each frame it rolls a number in Movve to walk, dash, stop,
 * jump, start hoi or try one of three skills. Skills are gated by counters t1 to t3, which grow
 * with time, grow three times as fast while hoi is set, and are zeroed when a skill starts; sk1 to
 * sk3 then stay set for a fixed time. Trigger callbacks set hurt flags and knock the body away
 * from the collider, Update times those flags out, and Aniim copies every flag to the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KenshiroP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidates from FindGameObjectsWithTag("ene"). m indexes the current target; Update
    /// refreshes the array when it is empty or that entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Centre of the 0.1-radius circle tested against layers las to set ground each frame.
    /// </summary>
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
    /// Seconds since each skill last started. Movve only calls a skill once its counter has reached
    /// max1, max2 or max3.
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
    /// Seconds that hurt1 and hurt2 stay set; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts up from 0 and stops once it reaches 3; Movve is held off until it exceeds 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii counts how long hoi has lasted; hho, chosen in HoiSkil, is when it ends.
    /// </summary>
    public float Hoii;
    float hho;
    /// <summary>
    /// Ends of the line cast against mas that sets sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Set for b = 1.5 seconds after a dash so Movve cannot dash again meanwhile; a is its timer.
    /// </summary>
    public bool tele;
    float a;
    float b=1.5f;
    int m;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // Integer Random.Range excludes its maximum, so m is a valid index from 0 to Length -
            // 1.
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
        // Unity reports a destroyed object as null, so a removed target starts a new search. When
        // no "ene" object exists, plaa stays empty and the facing code below is skipped.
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
        // Counters grow by deltaTime every frame and by a further 2 × deltaTime while hoi is set.
        // For example, max1 = 6 is reached in 6 seconds normally, or in 2 seconds under hoi.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            // hoi ends on its own after hho seconds. Hoii is held at 0 while hoi is off, so the
            // next hoi times from zero.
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // chet is never cleared here, so once health reaches zero Movve no longer runs.
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only after the start delay and only when none of hurt, die, chet, hoi or sk3
        // holds.
        if (hurt == false && demm > 3 && chet == false && die == false && hoi == false && sk3 == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame and each flips the sprite 0.5 s later, so facing
        // follows the target with a half-second lag. Equal x positions take the positive-scale
        // branch.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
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
        // sightAtt is refreshed only while not hurt and no skill runs; otherwise it keeps its last
        // value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While something in mas lies on the line, the fighter lunges every frame and any hoi is
        // cancelled.
        if (sightAtt == true)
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
        // sk1 and sk2 last just over 2 seconds. The else branch zeroes the timer, so a skill that
        // ends elsewhere restarts its count next time.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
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
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // During sk3 the fighter cannot move or jump. On expiry, speed and jumpHigh are set to 10
        // and 12 rather than restored, so these become the values after any sk3.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5f)
            {
                speed = 10;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // HealthPla.TruMau is called on every frame that hurt1 stays set, so the number of calls
        // depends on hu1 and the frame rate. Expiry also clears hurt and die even if hurt2 is
        // still running.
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
        // Same as hurt1, timed by hu2, calling HealthPla.TruNhiuMau.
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
    /// sk3 is checked only when the coroutine starts, so a flip already waiting still lands if sk3
    /// begins during the 0.5 s.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        }
    }
    /// <summary>
    /// Update calls this before the ground test, so the Animator sees the previous frame's ground
    /// value.
    /// </summary>
    private void Aniim()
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
    /// rac runs from 1 to 99. Values 1 to 10 walk forward, 11 to 14 stop if grounded, and 20, 30
    /// and 40 try Skill1, Skill2 and Skill3 when their counter is ready. Values 50 to 60 dash at 5
    /// × speed unless tele is set (50 for speed 10), 80 jumps, and 83 starts hoi unless attacking;
    /// any other value changes nothing.
    /// </summary>
    void Movve()
    {
        int rac = Random.Range(1, 100);
        if (hurt == false)
        {
            if (rac >= 1 && rac <= 10)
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
            if (rac >= 50 && rac <= 60 && tele==false)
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
            if (rac > 10 && rac < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (rac == 80)
            {
                Jumpp();
            }
            if (rac == 83 && att == false)
            {
                HoiSkil();
            }
            if (rac == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (rac == 30 && t2 >= max2 )
            {
                Skill2();


            }

            if (rac == 40 && t3 >= max3)
            {
                Skill3();
            }
        }

    }
    /// <summary>
    /// hoi lasts a random 1 to 3.5 seconds. Calling this again while hoi is active picks a new
    /// length without resetting Hoii.
    /// </summary>
    public void HoiSkil()
    {
        
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// From the ground both blocks run, so doubleJump is set at once; Update clears it while ground
    /// stays true. In the air, only one more jump is allowed until landing.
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
    /// Called every frame that sightAtt holds. Pushes forward at a quarter of speed in the facing
    /// direction, for example 2.5 for speed 10.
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
    /// Only one of sk1 to sk3 can start at a time, and only on the ground without hurt or hoi. The
    /// caller in Movve checks the counter.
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
    /// Each tag sets hurt plus hurt1 or hurt2, which Update times out. For "danh", "da" and "cau",
    /// Random.Range(1, 9) yields 1 to 8, so one hit in eight also sets die and knocks back at full
    /// speed. Otherwise the push is speed / 2, always away from the collider in x, with vertical
    /// velocity zeroed. The remaining tags always set die.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {


        if (col.tag == "danh")
        {
            // Only "danh" plays the AudioSource, which must be on this object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
            int rad = Random.Range(1, 9);
            if (rad == 1)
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

        // "box" sets die without changing velocity.
        if (col.tag == "box")
        {

            hurt = true;
            hurt2 = true;
            die = true;

        }
        // "bay", "kik" and "pun" launch diagonally away with jumpHigh upward; "len" and "xg" go
        // straight up or down at twice jumpHigh. While sk3 holds speed and jumpHigh at 0, these
        // pushes are zero.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh*2);
        }
        if(col.tag == "kik")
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
    /// Runs every physics step while overlapping. "cau" rerolls the 1-in-8 die chance each step,
    /// and "giu" keeps hurt and hurt1 set for as long as the overlap lasts, without knockback.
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
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
