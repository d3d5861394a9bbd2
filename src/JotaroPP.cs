/*
 * Runs the same computer-controlled fighter logic as JotaroEE, but it chooses targets among
 * objects tagged "ene" and routes damage through HealthPla. Update picks and faces a target, runs
 * startup, hoi, skill, tele and hurt timers, and calls Movve for a random action only when no
 * state blocks it. A linecast from stat to attt against mas triggers Attackk. Trigger callbacks
 * turn collider tags into hurt flags and knockback, and Aniim copies the flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JotaroPP : MonoBehaviour
{
    // Movee
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidates tagged "ene"; fetched again when empty or when entry m is destroyed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;
    bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    // Atkk
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    // Skill
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Per-skill elapsed time, reset to 0 on every frame its flag is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldowns checked against max1..max3 in Movve; they grow by deltaTime each frame, plus twice
    /// that extra during hoi.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;


    // Hutr
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 set the length of hurt1 and hurt2; ht1 and ht2 count toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    // DIE
    public bool die;
    public bool chet;
    /// <summary>
    /// Movve is allowed only after demm exceeds 3; it stops increasing once it is 3 or more.
    /// </summary>
    public float demm;

    // Hoi
    public bool hoi;
    /// <summary>
    /// Hoii times the running hoi against hho, which HoiSkil picks at random.
    /// </summary>
    public float Hoii;
    float hho;

    // Justattk
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    /// <summary>
    /// Counts up while tele is set; past teleTime (1.5 s) the 5× burst in Movve becomes available
    /// again.
    /// </summary>
    float teleTimer;
    float teleTime = 1.5f;

    /// <summary>
    /// Which entry of plaa is the current target.
    /// </summary>
    int m;
    // START
    void Start()
    {
        demm = 0;
        //Movee
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // The int overload never returns plaa.Length, so m always indexes the array; with one
            // or no entry it is 0.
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
    // UPDATE
    void Update()
    {
        // A destroyed target compares equal to null in Unity, so losing it forces a new search.
        // Only entry m is tested.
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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Hoi
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // During hoi the cooldowns gain 3 × deltaTime per frame: 0.2 s of hoi adds 0.6 s to
            // each.
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // DIE
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Called before ground, att and the skill flags change this frame, so the Animator shows
        // them one frame late.
        Aniim();

        if (HealthPla.Mau <= 0)
        {
            // chet is only ever set to true here, and it blocks Movve from then on.
            chet = true;
        }
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // One coroutine per frame, each flipping the scale after 0.5 s, so turning toward the
        // target lags by that much. The sign of the x scale is the forward direction for Movve and
        // Attackk.
        if (plaa.Length > 0 && this.transform.position.x > plaa[m].transform.position.x)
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
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // Not refreshed while hurt or in a skill, so the previous result keeps Attackk
            // running.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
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
            teleTimer += Time.deltaTime;
            if (teleTimer > teleTime)
            {
                tele = false; teleTimer = 0;
            }
        }
        // SKill1
        if (sk1)
        {
            // Skill 1 disables jumping and the vertical part of knockback, then sets jumpHigh to
            // 12 after just over 1 second.
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                jumpHigh = 12f;
                demSkil1 = 0;
                sk1 = false;
            }

        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 2
        if (sk2)
        {
            // Skill 2 freezes horizontal movement for just over 2 seconds and ends with speed at
            // 10 and jumpHigh at 12, replacing any Inspector values.
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                speed = 10;
                jumpHigh = 12f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill 3
        if (sk3)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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
        // Hurtt

        if (hurt1)
        {
            hoi = false;
            // HealthPla.TruMau runs every frame while hurt1 holds, so total effect grows with hu1.
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt and die are shared with hurt2, so the first timer to expire clears them
                // even while the other continues.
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
    /// sk2 is read only at the start; the flip after the wait happens even if sk2 became true
    /// meanwhile.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            // Facing left toward a target with a smaller x.
            this.transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            this.transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }
    /// <summary>
    /// The names must exist as parameters in the Animator controller; speed ignores direction.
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
    void Movve()
    {
        // The roll is 1..99. 1-10 moves forward at speed, 11-14 stops when grounded, 50-60 bursts
        // at 5 × speed unless tele is set, 80 jumps, 83 starts hoi unless attacking, and 20, 30
        // and 40 try skills 1-3 when their cooldowns are ready. Example: a roll of 7 with x scale
        // -4.4 and speed 10 gives x velocity -10.
        int abc = UnityEngine.Random.Range(1, 100);
        if (!hurt)
        {
            if (abc >= 1 && abc <= 10)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (abc >= 50 && abc <= 60 && !tele)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }

            if (abc > 10 && abc < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (abc == 80)
            {
                Jumpp();

            }
            if (abc == 83 && !att)
            {
                HoiSkil();
            }
            if (abc == 20 && t1 >= max1)
            {
                // Stops horizontally before trying Skill1, even if Skill1 then declines.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (abc == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (abc == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        // Duration drawn from 1 to 3.5 seconds inclusive; Update ends hoi when Hoii reaches it.
        hho = Random.Range(1, 3.5f);
        hoi = true;

    }

    public void Jumpp()
    {
        // A grounded jump with doubleJump false runs both branches and uses up the air jump; in
        // the air the second branch gives one extra jump until ground clears doubleJump.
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


        if (this.transform.localScale.x > 0)
        {
            // Forward push at speed / 4, e.g. 2.5 with speed 10.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }
    public void Skill1()
    {
        // Each skill refuses while another skill, hurt or hoi is active, or off the ground; the
        // cooldown check lives in Movve.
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
    /// Tags are tested in sequence; one GameObject carries one tag, so at most one block applies.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            // Set1
            hurt = true;
            hurt1 = true;
            // Values 1..8: a 1 sets die and pushes away at full speed, anything else pushes away
            // at half speed, and y velocity becomes 0 either way.
            int aa = Random.Range(1, 9);

            if (aa == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            // Set1
            hurt = true;
            hurt1 = true;
            // Setdie
            int aa = Random.Range(1, 9);
            if (aa == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            // Setdie
            int aa = Random.Range(1, 9);
            if (aa == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // Sets die with no knockback.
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
            if (this.transform.position.x > col.transform.position.x)
            {
                // Up and away from the collider; with jumpHigh 0 during a skill there is no lift.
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
            // Up at 2 × jumpHigh (24 at the default 12); xg sends the body down at the same speed.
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
            {
                // Twice the horizontal push of kik.
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }

        }

    }
    /// <summary>
    /// Repeats while overlapping: box holds die, giu sets hurt1 again after it expires, and cau
    /// rolls the 1-in-8 die chance on each call.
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
            // Setdie
            int aa = Random.Range(1, 9);
            if (aa == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
