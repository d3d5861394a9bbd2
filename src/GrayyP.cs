/*
 * An AI opponent built on the same flag-and-timer scheme as the player script. It picks a random
 * target among objects tagged "ene", turns toward it after a half-second delay, and attacks
 * whenever a linecast from stat to attt hits the layers in mas. After a 3-second start delay,
 * Movve rolls a number each frame that chooses walking, dashing, stopping, jumping, hoi or a skill
 * whose t counter has reached its max. Hits are handled by tag, as in the player script, and
 * HealthPla.TruMau or HealthPla.TruNhiuMau is called every frame while hurt1 or hurt2 is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrayyP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the current one. The list is rebuilt when it is empty or the
    /// chosen object has been destroyed.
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
    public float t1, t2, t3;
    public float max1, max2, max3;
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
    /// Seconds since Start, capped just above 3; Movve runs only once it passes 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// hoi lasts until Hoii reaches hho, a random duration of 1–3.5 s chosen in HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Dash cooldown: after a dash, tele blocks another until a exceeds b = 1.5 s.
    /// </summary>
    public bool tele;
    float a;
    int m;
    float b = 1.5f;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // The int overload excludes the upper bound, so m is always a valid index.
            m = Random.Range(0, plaa.Length);
        }    
        else
        {
            m = 0;
        }
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // With no "ene" objects m stays 0, and the facing code below checks Length before
        // indexing.
        if (plaa.Length == 0 || ((plaa.Length > 0) && (plaa[m] == null)))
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
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Same tripled counter rate as the player's hoi, but here hoi also ends on its own
            // timer.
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
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Every listed condition must be clear, so hurt, death, sk1, sk2, hoi and the start delay
        // all stop the random behaviour.
        if (!hurt && demm >3 && !chet && !die && !sk1 && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame; each waits 0.5 s before setting the scale, so the
        // facing follows the target's side with half a second of lag.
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
        // During hurt or any skill sightAtt keeps its last value, so an attack in progress
        // continues until the linecast runs again.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }    
        // A hit on the sight line attacks every frame and cancels hoi.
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
                a = 0f;
            }
        }
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0f;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0f;
        }
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            // A max step of 100 places the body at y = −3.8 in a single frame unless it is more
            // than 100 units away; sk2 and sk3 each last about 1 s.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            if (demSkil2 > 1f)
            {
                demSkil2 = 0f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        }    
        if (sk3)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                demSkil3 = 0f;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // TruMau runs every frame for hu1 seconds; hurt and die are cleared at the end even if
        // hurt2 is still running.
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
                ht2 =0;
                hurt = false;
                hurt2 = false;
            }
        }    
    }
    /// <summary>
    /// sk2 is checked only before the wait, so the flip still happens if sk2 starts during those
    /// 0.5 s.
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
    /// i is 1–99. 1–10 walks (10%), 11–14 stops when grounded, 20/30/40 fire Skill1/2/3 once t
    /// reaches max, 50–60 dash at 5× speed when tele is clear, 80 jumps, and 83 starts hoi when not
    /// attacking; other values do nothing. The roll is made once per frame, so event rates scale
    /// with frame rate.
    /// </summary>
    void Movve()
    {
        int i = Random.Range(1, 100);
        if (!hurt)
        {
            if ((i >= 1) && (i <= 10))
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
            if ((i >= 50) && (i <= 60) && !tele)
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
            if ((i > 10) && (i < 15))
            {
                if (ground)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }    
            if (i == 80)
            {
                Jumpp();
            }    
            if ((i == 83) && !att)
            {
                HoiSkil();
            }    
            if ((i == 20) && (t1 >= max1))
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if ((i == 30) && (t2 >= max2))
            {
                Skill2();
            }
            if ((i == 40) && (t3 >= max3))
            {
                Skill3();
            }
        }    
    }
    /// <summary>
    /// Picks the hoi duration that Update compares Hoii against.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true; 
    }    
    /// <summary>
    /// The second branch is not limited to the air, so a grounded call also sets doubleJump; Update
    /// clears it again while ground stays true.
    /// </summary>
    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector3(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector3(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }    
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0f;
            sk1 = true;
        }
    }    
    /// <summary>
    /// Unlike the player's version, this only sets the flag; the pull to y = −3.8 in Update is the
    /// whole effect.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0f;
            sk2 = true;
        }
    }    
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0f;
            sk3 = true;
        }
    }    
    /// <summary>
    /// Same tag table as the player script. The local m declared in the cau branch is separate from
    /// the field m, so the target index is unaffected.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int i = Random.Range(1, 9);
            if (i == 1)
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
            int j = Random.Range(1, 9);
            if (j == 1)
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
            int m = Random.Range(1, 9);
            if (m == 1)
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
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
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
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh);
            }
        }    
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed *2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2 , jumpHigh);
            }
        }    
    }
    /// <summary>
    /// Runs every physics step while overlapping; cau rerolls its 1-in-8 die chance each step.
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
            int i = Random.Range(1, 9);
            if (i == 1)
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
