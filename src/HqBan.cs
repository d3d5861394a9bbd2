/*
 * Drives one enemy: it walks in short random bursts, turns to face the object tagged "pla" after a
 * half-second delay, and attacks when a linecast from sta to en hits anything in mas. Trigger
 * contacts set hurt and sometimes die, with knockback chosen by the other collider's tag; while
 * hurt, Mau drains until hu seconds pass. The flags hurt, die, att and chet are shared by Update,
 * the trigger handlers and ATTACKK, and Aniim copies them into the Animator each frame. When Mau
 * reaches zero the enemy adds gol and bounty to Kiemvang's static counters and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HqBan : MonoBehaviour
{
    public int k;
    public float speed;
    public bool di;
    public int gol;
    public int bounty;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    Rigidbody2D mybody;
    Animator myanim;
    public float ScaleX;
    public float ScaleY;
    public GameObject plaa;
    public Transform sta;
    public Transform en;
    public bool Atak;
    public LayerMask mas;
    public bool die;
    public bool hurt;
    public bool chet;
    public float Mau;
    public float maumax;
    public float at;
    public float atMa;
    public float hu;
    float ht1 = 0;
    void Start()
    {
        // Mau starts full at maumax; Update treats a Mau at or below zero as death.
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        plaa = GameObject.FindGameObjectWithTag("pla");
        // The repeat interval is drawn once here, so each enemy keeps its own walk rhythm of
        // between 0 and 2 seconds, starting after a 1-second delay.
        InvokeRepeating("Movee", 1, Random.Range(0f, 2f));
    }

    void Update()
    {
        // atMa is drawn again every frame between 2 and 5 seconds, so the attack check below
        // compares the growing at against a moving threshold.
        atMa = Random.Range(2f, 5f);
        Aniim();
        if(plaa.transform.position.x > transform.position.x)
        {
            // Facing changes only half a second after each call, inside the XOay coroutines.
            StartCoroutine(XOay1());
        }
        else
        {
            StartCoroutine(XOay());
        }
        if(Mau <= 0)
        {
            chet = true;
            // Kiemvang reads these static counters; for example a gol of 3 adds 3 to va, which
            // Kiemvang shows as 24 K.
            Kiemvang.va += gol;
            Kiemvang.wan += bounty;
            Destroy(gameObject);
        }
        // The linecast is skipped while hurt or dead, so Atak keeps its last value during those
        // states.
        if (hurt ==false && chet == false)
        {
            Debug.DrawLine(sta.transform.position, en.transform.position, Color.red);
            Atak = Physics2D.Linecast(sta.transform.position, en.transform.position, mas);
        }
        at += Time.deltaTime;
        if (at > atMa)
        {
            at = 0;
            // at resets whenever the threshold is passed, even when no attack follows, so the
            // enemy waits another full interval before it can attack.
            if (Atak == true && chet == false && hurt == false)
            {
                ATTACKK();
            }
        }
        if (att == true)
        {
            attTimer += Time.deltaTime;
            // att stays true for MaxAttTimer seconds, and while it does Movee starts no new walk.
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        if (hurt == true)
        {
            // Mau drops by 2 per second while hurt; with an hu of 1.5, one uninterrupted hurt
            // spell costs about 3.
            Mau -= 2 * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1 > hu)
            {
                // Ending hurt also clears die and the "stone" Animator flag, so the enemy can walk
                // and attack again.
                myanim.SetBool("stone", false);
                die = false;
                ht1 = 0;
                hurt = false;
            }
        }
        if (die == false && chet == false && hurt == false && di == true)
        {
            // Walking direction follows the sign of localScale.x set by XOay and XOay1, and
            // walking happens only during the 1-second window in which di is true.
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
    }
    void Aniim()
    {
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("att", att);
        myanim.SetBool("chet", chet);
    }
    void Movee()
    {
        // No walk starts while attacking; otherwise di is set here and thoi clears it one second
        // later.
        if (att == false)
        {
            di = true;
            StartCoroutine(thoi());
        }
    }
    IEnumerator thoi()
    {
        yield return new WaitForSeconds(1f);
        di = false;
    }
    public void ATTACKK()
    {
        if (hurt == false && die == false && chet == false && att == false)
        {
            att = true;
            // Stopping horizontal motion makes the attack happen in place.
            mybody.velocity = new Vector2(0, mybody.velocity.y);
        }
    }
    IEnumerator XOay()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(-ScaleX, ScaleY, 1);
    }
    IEnumerator XOay1()
    {
        yield return new WaitForSeconds(.5f);
        transform.localScale = new Vector3(ScaleX, ScaleY, 1);
    }
    /// <summary>
    /// For "danh", "da" and "cau", Random.Range(1, 9) returns 1 to 8, so there is a 1-in-8 chance
    /// of die with a (10, 12) launch, and otherwise a push of 5; the x sign points away from the
    /// other collider. Only "danh" plays the AudioSource. The other tags always set die: "bay" and
    /// "kik" launch at (10, 12), "pun" at (20, 12), "len" straight up, "xg" straight down, and
    /// "box" leaves velocity unchanged.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, 12);
            }
            else
            {
                mybody.velocity = new Vector2(-10, 12);
            }
        }
        if (col.tag == "len")
        {
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, 24);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            die = true;
           mybody.velocity = new Vector2(0, -24);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10, 12);
            }
            else
            {
                mybody.velocity = new Vector2(-10, 12);
            }
        }
        if (col.tag == "pun")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(20, 12);
            }
            else
            {
                mybody.velocity = new Vector2(-20, 12);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while the colliders overlap, so "cau" rolls again each step and
    /// the chance of die grows with contact time; "giu" keeps hurt set, which keeps Mau draining
    /// without any knockback.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, 24);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10, 12);
                }
                else
                {
                    mybody.velocity = new Vector2(-10, 12);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-5, 0);
                }
            }
        }
    }
}
