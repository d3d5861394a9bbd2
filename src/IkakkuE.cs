/*
 * Drives a computer-controlled 2D fighter. Each frame it picks one object tagged "pla" as a target
 * and faces it. It rolls a random number to choose among moving, dashing, jumping, a hoi state and
 * three timed skills, and it attacks when a linecast from stat to attt hits layer mas. Timers in
 * Update end each timed state, and Aniim copies the state flags into Animator parameters every
 * frame. Trigger callbacks set hurt flags and knockback velocity by collider tag, and Update then
 * calls HealthEne every frame until hu1 or hu2 seconds pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class IkakkuE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets found by the "pla" tag; the entry at index m is the one this fighter
    /// faces.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    /// <summary>
    /// Recomputed every frame in Update, so setting it from outside lasts only one frame.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared every grounded frame, which limits Jumpp to one extra jump while airborne.
    /// </summary>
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
    /// Cooldown clocks for the three skills. Each is reset to 0 when its skill starts and must
    /// reach max1, max2 or max3 before Movve can start that skill again.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skill starts. hurt1 and hurt2 choose which HealthEne call repeats
    /// each frame, for hu1 or hu2 seconds counted in ht1 and ht2.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    /// <summary>
    /// Seconds since Start, growing until it passes 3. Movve runs only after that, so the fighter
    /// stands idle for its first three seconds.
    /// </summary>
    public float demm;

    /// <summary>
    /// Hoii counts up to the random length hho chosen by HoiSkil. Taking a hit or seeing an attack
    /// target cancels the state.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Dash lock: a dash in Movve sets it, and it clears after b (1.5) seconds counted in a.
    /// </summary>
    public bool tele;
    float a;
    float b = 1.5f;

    int m;

    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            // The integer overload of Random.Range excludes its upper bound, so m is always a
            // valid index.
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
        // A destroyed target compares equal to null in Unity, so losing the current target
        // triggers a fresh search and a new random pick.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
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

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        //hồi máu
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Together with the normal increments above, the skill cooldowns advance at three
            // times real time during hoi.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        //thời gian miễn dmg
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }

        Aniim();

        //kiểm tra hp
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        //di chuyển
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }

        // Radius 0.1 around ce against the layers in las. The result feeds the skill checks, Jumpp
        // and the Animator.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if (plaa.Length > 0)
        {
            // Example: at x=5 with the target at x=2, the scale becomes -4.4, a mirrored facing.
            // Movve and Attackk read this sign to pick a direction.
            if (transform.position.x > plaa[m].transform.position.x)
            {
                // The flip happens half a second after the coroutine starts, which delays the
                // turn. A coroutine is started on each frame.
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // tấn công
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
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

        // skill
        if (sk1 == true)
        {
            // sk1 lasts just over 1.5 seconds; sk3 below lasts 2 and sk2 lasts 1.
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
            // With a step limit of 100 units, this sets y to -3.8 in one frame from any nearby
            // height, each frame sk2 is active.
            transform.position = Vector3.MoveTowards(transform.position
            , new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            if (demSkil2 > 1)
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
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        //---------logic bị đánh
        if (hurt1 == true)
        {
            hoi = false;
            // Called once per frame while hurt1 stays set. When it expires, die and hurt are also
            // cleared, even if hurt2 is still running.
            HealthEne.TruMau();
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
    /// XOOay1 and XOOay2 differ only in the sign of x. Whichever coroutine finishes last decides
    /// the facing.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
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

        // Uses only horizontal speed, so the sign of the direction does not matter to the
        // Animator.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Each call draws an integer from 1 to 99. Values 1–10 move forward, 11–14 stop on the ground,
    /// 50–60 dash, 80 jumps, 83 starts hoi, and 20, 30 and 40 try the three skills. Other values
    /// leave velocity unchanged. Since this runs every eligible frame, each branch is a per-frame
    /// chance.
    /// </summary>
    void Movve()
    {
        int number = Random.Range(1, 100);
        if (hurt == false)
        {
            if (number >= 1 && number <= 10)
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
            if (number >= 50 && number <= 60)
            {
                if (tele == false)
                {
                    if (transform.localScale.x > 0)
                    {
                        // The dash is five times the walk speed and sets tele, so no other dash
                        // starts for 1.5 seconds.
                        mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                    }
                    tele = true;
                }
            }
            if (number > 10 && number < 15)
            {
                if (ground == true)
                {
                    mybody.velocity = new Vector2(0f, mybody.velocity.y);
                }
            }
            if (number == 80)
            {
                // A single draw of 80 has a 1 in 99 chance per frame.
                Jumpp();
            }
            if (number == 83)
            {
                if (att == false)
                {
                    // Not started while att is set, because an attack target in view would cancel
                    // hoi at once.
                    HoiSkil();
                }
            }
            if (number == 20)
            {
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0f, mybody.velocity.y);
                    Skill1();
                }
            }
            if (number == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }
            }
            if (number == 40)
            {
                if (t3 >= max3)
                {
                    Skill3();
                }
            }
        }
    }
    public void HoiSkil()
    {
        // The hoi state lasts a random 1 to 3.5 seconds, compared against Hoii in Update.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// On the ground both branches run and doubleJump becomes true. In the air a jump happens only
    /// if doubleJump is still false.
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
    /// Sets att and creeps toward the facing direction at a quarter of the walk speed. Update
    /// clears att once the linecast stops hitting.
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
    public void Skill1()
    {
        // The three skills are mutually exclusive: each refuses to start while hurt, hoi or
        // another skill is active, and each needs ground contact.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t1 = 0;
                sk1 = true;
            }
        }
    }

    /// <summary>
    /// sk2 also blocks Movve through the Update check, so the fighter stays at the forced height
    /// for its full second.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            if (ground == true)
            {
                t2 = 0;
                sk2 = true;
            }
        }
    }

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



    //------------------------
    void OnTriggerEnter2D(Collider2D col)
    {
        // Knockback always pushes away from the collider. With the collider at x=3 and this
        // fighter at x=5, velocity x is positive.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Values 1 to 8 are possible, so die with full-speed knockback has a 1 in 8 chance;
            // otherwise knockback is half speed. Vertical velocity is zeroed in both cases.
            int number = Random.Range(1, 9);
            if (number == 1)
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
        // Same as "danh" except that no sound plays.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int number = Random.Range(1, 9);
            if (number == 1)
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
        // Sets hurt2 instead of hurt1, so the other HealthEne call repeats, for hu2 seconds.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int number = Random.Range(1, 9);
            if (number == 1)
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

        //------------------chem
        if (col.tag == "box")
        {
            // Sets die with no change to velocity.
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Launches away horizontally at walk speed and upward at jumpHigh. "kik" matches this but
        // with hurt2, and "pun" doubles the horizontal speed.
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

        // A vertical launch at twice jumpHigh with no horizontal motion; "xg" below sends the
        // fighter downward instead.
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
    /// Runs on every physics step while a collider overlaps, so these flags are reapplied for as
    /// long as contact lasts, which extends the hurt states.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        //-------------------chem
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        //------------------giu
        if (col.tag == "giu")
        {
            // Holds the hurt state without die and without changing velocity.
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // The 1 in 8 roll is drawn again on each step, so long contact with "cau" is likely to
            // set die at some point.
            int number = Random.Range(1, 9);
            if (number == 1)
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
