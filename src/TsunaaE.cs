/*
 * An AI fighter with the same skill, hurt and animation state as the player controller, but driven
 * by itself. It targets one object tagged "pla", picked at random. Coroutines turn it to face the
 * target after a delay, and after a 3 s start delay Movve rolls a random action each frame. A
 * linecast from stat to attt against layer mask mas sets sightAtt, which triggers Attackk. Hits
 * are handled as in the player class but drain HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsunaaE : MonoBehaviour {

    private Rigidbody2D mybody;
	private Animator myanim;
    /// <summary>
    /// Candidate targets and the index m of the one being tracked.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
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
    /// Seconds since start, capped near 3, used to delay the first moves.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii counts seconds in hoi; hho is the random length HoiSkil picks.
    /// </summary>
    public float Hoii;
    float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// tele blocks a second 5x dash until a passes b (1.5 s).
    /// </summary>
    public bool tele;
    float b = 1.5f;
    float a;
    int m;
    // Use this for initialization
    void Start () {
        demm = 0;
        // Random.Range on ints excludes the upper bound, so m is always a valid index from 0 to
        // Length - 1.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        m = 0;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // && binds tighter than ||, so this searches again when the list is empty or the chosen
        // target is destroyed. If none is found, m is 0 and later code checks Length before
        // indexing.
        if (plaa.Length ==0 || plaa.Length> 0 && plaa[m] == null)
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
                m = 0;
        }
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        // hoi ends by itself after hho seconds and, while it lasts, makes the skill timers grow
        // three times as fast.
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 = t1 + (2 * Time.deltaTime);
            t2 = t2 + (2 * Time.deltaTime);
            t3 = t3 + (2 * Time.deltaTime);
        }
        else
            Hoii = 0;
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;

        }
        // Besides the flags, demm must pass 3, so no random action happens in the first 3 seconds.
        if (hurt == false && demm > 3 && chet == false && die==false && sk3==false && sk2==false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts on every frame, and each sets the facing 0.5 s later, so turning
        // lags the target by half a second.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(Wait(0.5f));
        }
        else if (plaa.Length > 0)
            StartCoroutine(Wait1(0.5f));
        if (ground == true)
        {
            doubleJump = false;
        }
        // The attack linecast is refreshed only when not hurt and not in a skill; otherwise
        // sightAtt keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // While the target is in the line, Attackk runs every frame and cancels hoi.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        // Cooldown after the dash in Movve, released after 1.5 s.
        if (tele == true)
        {
            a += Time.deltaTime;
            if (a>b)
            {
                tele = false;
                a = 0;
            }
        }
        // Skill durations match the player's: 1.5 s, 1 s and 3 s. The last two set speed and
        // jumpHigh to 10 and 12 when they end.
        if (sk1 == true)
        {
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
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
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
        // Damage is applied every frame of the hurt state, here to HealthEne.
        if (hurt1 == true)
        {
            hoi = false;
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
    /// sk3 is checked when the coroutine starts, before the wait, not when the flip is applied.
    /// </summary>
    IEnumerator Wait(float a)
    {
        if (sk3 == false)
        {
            yield return new WaitForSeconds(a);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator Wait1(float a)
    {
        if (sk3 == false)
        {
            yield return new WaitForSeconds(a);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }
    void Aniim()
    {
		myanim.SetBool("ground",ground);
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
    /// Random.Range(1, 100) gives 1 to 99 and is rolled each frame. For example, 1-10 walk forward,
    /// 50-60 dash at 5x speed (50 for speed 10) if tele allows, 11-14 stop on the ground, 80 jumps,
    /// 83 starts hoi, and 20, 30 or 40 try a skill once its timer reaches max1, max2 or max3.
    /// </summary>
    void Movve()
    {
        int ran = Random.Range(1, 100);
        if (hurt == false)
        {
            if (ran >= 1 && ran <= 10)
            {

                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);

            }
            if (ran >= 50 && ran <= 60 && tele==false)
            {

                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                tele = true;
            }
            if (ran >10 && ran <15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);

            }
            if (ran == 80 )
            {
                Jumpp();
            }
            if (ran == 83 && att ==false)
            {
                HoiSkil();
            }
            if (ran == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (ran == 30 && t2 >= max2)
            {


                Skill2();
            }
            if (ran == 40 && t3 >= max3)
            {
                Skill3();
            }
        }
    }
    /// <summary>
    /// hoi lasts a random 1 to 3.5 s; the float overload of Random.Range can return either end.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// The second branch does not check ground, so a grounded jump with doubleJump false runs both
    /// and sets doubleJump. Update clears it again while grounded.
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
    /// Steps forward at a quarter of speed in the facing direction, as the player's attack does.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);

    }
    /// <summary>
    /// Same start conditions as the player's skills: on the ground, not hurt, not in hoi, with no
    /// other skill active.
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
    /// Hit handling matches the player's, with a 1-in-8 knockdown roll for danh, da and cau and a
    /// guaranteed knockdown for the other tags. Horizontal knockback is 0 while sk2 or sk3 holds
    /// speed at 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int z = Random.Range(1, 9);
            if (z == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
                if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int z = Random.Range(1, 9);
            if (z == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
                if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int z = Random.Range(1, 9);
            if (z == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
                if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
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
                mybody.velocity = new Vector2(-speed, jumpHigh);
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
                mybody.velocity = new Vector2(-speed, jumpHigh);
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
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
        }
    }
    /// <summary>
    /// Repeats every physics step while overlapping, keeping the hurt flags set and re-rolling the
    /// cau knockdown each step.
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
            int z = Random.Range(1, 9);
            if (z == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
                if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed / 2, 0);
        }
    }
}
