/*
 * Runs a computer-controlled character that targets a random object tagged "ene", turns to face it
 * and, after a three-second start delay, picks a random action each frame. Update is the only
 * driver: it advances the skill cooldowns t1 to t3, times the hoi, tele, skill and hurt states and
 * clears each flag when its timer ends, and Aniim mirrors the flags into the Animator. Movve,
 * Attackk and the skills only set flags and velocities, and the trigger callbacks set the hurt
 * flags and knock the body away. Health is read and reduced through static HealthPla members.
 */
using System.Collections;
using UnityEngine;

public class ErzaaP : MonoBehaviour
{
    private float b = 1.5f;

    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// plaa holds the objects tagged "ene" from the last scan, and m is the current target index.
    /// Random.Range with ints excludes the top, so m stays within 0 to Length - 1, and it is
    /// redrawn only on a rescan.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    bool R, L;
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
    float ht1;
    float ht2;

    public bool die;
    public bool chet;

    /// <summary>
    /// demm counts up from 0 and stops after reaching 3; Movve only runs once it exceeds 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// HoiSkil draws the hoi length hho between 1 and 3.5 seconds, and Hoii measures it; attacks
    /// and hits cancel hoi early.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    float a;

    int m;

    void Start()
    {
        demm = 0;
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
        // Scan again when the list is empty or the chosen target has been destroyed, which Unity's
        // == null reports as true. When no object tagged "ene" exists, the facing step below is
        // skipped.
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
        // Two extra seconds per second on top of the normal step make the cooldowns fill three
        // times as fast. With max1 at 6, Skill1 is ready after 2 seconds of hoi.
        if (hoi)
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
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // The test is <= 0 here but < 0 in Kanekii; chet is never cleared in this class.
        if (HealthPla.Mau <= 0f)
        {
            chet = true;
        }
        // Skill 3 is not in this guard, so random actions go on during it.
        if (!hurt && demm > 3f && !chet && !die && !sk1 && !sk2 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // The inner if and else both belong to this check. A new facing coroutine starts every
        // frame, and each sets the scale 0.5 seconds later, so the character turns toward where
        // the target was half a second earlier.
        if (plaa.Length > 0)
        if (transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }

        if (ground) doubleJump = false;

        // While hurt or in a skill the linecast is skipped and sightAtt keeps its last value, so
        // an attack already seen goes on.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // att has no timer here: it stays set exactly while the linecast from stat to attt hits
        // something in mas, and each such frame cancels hoi and repeats the nudge.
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
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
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
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Skill 3 holds jumpHigh at 0 for 1.5 seconds, then writes 12, so afterwards jumpHigh is
        // 12 whatever the inspector set.
        if (sk3)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // Each hurt flag calls its HealthPla method on every frame it is set. ht1 is not reset by
        // new hits, so they do not lengthen hurt1, and whichever timer ends first also clears hurt
        // and die.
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
    /// The sign of the x scale is the facing that Movve, Attackk and SKK2 read; XOOay1 makes it
    /// negative when the target lies to the left.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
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

    /// <summary>
    /// n is an int from 1 to 99, drawn once per call. 1-10 walks in the facing direction, 11-14
    /// stops when grounded, and 50-60 dashes at five times speed unless tele is set. 80 jumps, 83
    /// starts hoi unless attacking, and 20, 30 and 40 try a skill whose cooldown is ready. Other
    /// values leave velocity as it was.
    /// </summary>
    void Movve()
    {
        int n = Random.Range(1, 100);
        if (!hurt)
        {
            if (n >= 1 && n <= 10)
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
            if (n >= 50 && n <= 60 && !tele)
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
            if (n > 10 && n < 15)
            {

                if (ground) mybody.velocity = new Vector2(0, mybody.velocity.y);

            }
            if (n == 80)
            {
                Jumpp();
            }
            if (n == 83 && !att)
            {
                HoiSkil();
            }
            if (n == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (n == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (n == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);

        hoi = true;
    }
    /// <summary>
    /// On the ground both branches run, so the first jump also sets doubleJump. Update clears it on
    /// any frame ground is still true, and in the air the second branch gives one more jump.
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
    /// Skills exclude each other and hoi, and need ground with no hurt. Success resets the cooldown
    /// to 0; failure does nothing.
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
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// After 0.3 seconds the body launches diagonally at three times speed and jumpHigh upward,
    /// using the facing read when the delay ends.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, jumpHigh);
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
    /// Random.Range(1, 9) gives 1 to 8, so one hit in eight sets die and knocks the body away from
    /// the collider at full speed, the rest at half speed, with vertical velocity zeroed. danh, da
    /// and bay start hurt1; the other tags here start hurt2.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
        // box only sets flags. bay, kik and pun throw the body away and up by jumpHigh, pun at
        // double side speed, while len and xg launch it straight up or down at twice jumpHigh.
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
    /// Runs every physics step during overlap, so box and giu keep the hurt flags set and cau
    /// re-rolls the die chance and knockback each step.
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
