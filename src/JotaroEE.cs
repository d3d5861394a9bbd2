/*
 * Drives a computer-controlled 2D fighter that targets objects tagged "pla". Each frame it turns
 * toward one target, rolls a random action in Movve when no skill, hurt, hoi or startup state
 * blocks it, and attacks whenever a linecast from stat to attt hits the mas layers. Skill and hurt
 * states are bool flags that Update counts down with their own timers, and Aniim copies every flag
 * into the Animator. Trigger callbacks react to collider tags by setting hurt flags and knockback
 * velocity. The hurt timers then call HealthEne's methods every frame until they expire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JotaroEE : MonoBehaviour
{
    // Movee
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; Update fetches them again whenever the array is empty or the chosen entry
    /// m has been destroyed.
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
    /// Elapsed time of each running skill; each is reset to 0 on every frame its skill flag is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown clocks compared against max1..max3 in Movve; they count up every frame, and three
    /// times as fast while hoi is set.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;


    // Hutr
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are how long hurt1 and hurt2 last before Update clears them; ht1 and ht2 are the
    /// running counts.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    // DIE
    public bool die;
    public bool chet;
    /// <summary>
    /// Startup clock: Movve is only reached once demm exceeds 3, and it stops counting once it
    /// reaches 3.
    /// </summary>
    public float demm;

    // Hoi
    public bool hoi;
    /// <summary>
    /// Hoii counts how long hoi has run; hho is the random limit chosen in HoiSkil.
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
    /// While tele is set, Movve cannot start another 5× speed burst; it clears after teleTimer
    /// passes teleTime (1.5 s).
    /// </summary>
    float teleTimer;
    float teleTime=1.5f;

    int m;
    // START
    void Start()
    {
        demm = 0;
        //Movee
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            // Integer Random.Range excludes its upper bound, so m is a valid index from 0 to
            // Length-1. With one or no object m is 0, and the Length checks in Update keep an
            // empty array from being indexed.
            m = Random.Range(0,plaa.Length);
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
        // Destroyed Unity objects compare equal to null, so this fetches again when the chosen
        // target is gone. Only entry m is checked; other destroyed entries stay in the array.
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

        // Hoi
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // With the base increment above, cooldowns run at three times normal speed during hoi:
            // 0.1 s of hoi adds 0.3 s to each of t1..t3.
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
        // Aniim runs before ground, att and the skill flags are recomputed below, so the Animator
        // receives this frame's values only on the next frame.
        Aniim();

        if (HealthEne.Mau <= 0)
        {
            // This class only ever sets chet to true, and while it holds Movve is not called.
            chet = true;
        }
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each one flips the sprite 0.5 s later, so facing
        // follows the target with half a second of delay. The sign of the x scale set here is what
        // Movve and Attackk use as forward.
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
            // sightAtt is recomputed only outside hurt and skill states; otherwise it keeps its
            // last value, so an attack already in sight goes on.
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
            { tele = false; teleTimer = 0;
            }
        }
        // SKill1
        if (sk1)
        {
            // A jumpHigh of 0 during the skill stops Jumpp and removes the vertical part of hit
            // knockback. When the skill ends it is set to 12, whatever value it had before.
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
            // speed is set to 10 when skill 2 ends, so a different Inspector speed lasts only
            // until the first Skill2.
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
            // HealthEne.TruMau is called once per frame for as long as hurt1 stays set, not once
            // per hit.
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // hurt1 and hurt2 share hurt and die, so whichever timer runs out first clears
                // both shared flags, even while the other is still counting.
                die = false;
                ht1 = 0;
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
    /// sk2 is read only when the coroutine starts, before the wait; a coroutine already waiting
    /// when sk2 begins still changes the scale.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk2)
        {
            yield return new WaitForSeconds(0.5f);
            // A negative x scale mirrors the sprite to face left, toward a target with a smaller
            // x.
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
    /// Parameter names must match the Animator controller's. speed is the absolute horizontal
    /// velocity, so direction does not affect it.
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
        // Integer Random.Range(1, 100) gives 1..99, and the bands below form an action table: 1-10
        // walk forward, 11-14 stop if grounded, 20/30/40 use skills whose cooldowns are ready,
        // 50-60 burst, 80 jump, 83 hoi. Any other roll leaves velocity as it was. Example: a roll
        // of 55 with tele off, x scale 4.4 and speed 10 sets x velocity to 50 and starts the 1.5 s
        // tele block.
        int abc = UnityEngine.Random.Range(1, 100);
        if (!hurt)
        {
            if (abc >= 1 && abc <= 10)
            {
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2( speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (abc >= 50 && abc <= 60 && !tele )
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
                 // Horizontal velocity is zeroed even when Skill1 then refuses because of its own
                 // checks.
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
        // Float Random.Range includes both ends, so hoi lasts 1 to 3.5 seconds before Update
        // clears it; an attack in sight clears it sooner.
        hho = Random.Range(1, 3.5f);
        hoi = true;

    }

    public void Jumpp()
    {
        // On the ground with doubleJump false, both branches run, so a grounded jump also uses up
        // the air jump. Off the ground only the second branch can fire, giving one air jump until
        // Update sees ground again and clears doubleJump.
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
            // Attacking pushes forward at a quarter of speed: with speed 10 that is 2.5 units per
            // second in the facing direction.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

    }
    public void Skill1()
    {
        // The skill methods check exclusivity and grounding but not the t1 >= max1 cooldown. Movve
        // checks that, so a direct caller skips it.
        if (!hurt && !sk3 && !sk2 && !hoi && ground )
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
    /// Every tag is tested in turn without else, but a GameObject has one tag, so at most one block
    /// runs per contact.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            // Set1
            hurt = true;
            hurt1 = true;
            // Integer range 1..8, so aa == 1 is a 1-in-8 chance of die with knockback at full
            // speed; otherwise the push is half speed. The push points away from the collider: if
            // this object's x is greater, it moves right. Vertical velocity is set to 0 in both
            // cases.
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
        // box sets die without changing velocity.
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
                // Knockback up and away; jumpHigh is 0 during any skill, so a hit at that time
                // gives no lift.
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
            // Straight up at twice jumpHigh, which is 24 with jumpHigh at 12; xg below pushes down
            // by the same amount.
            mybody.velocity = new Vector2(0,jumpHigh*2);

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
                // Like kik, but with double horizontal speed.
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }

        }

        }
    /// <summary>
    /// Called repeatedly while the overlap lasts. box keeps die set, giu keeps setting hurt1 again
    /// after its timer clears it, and cau rolls its 1-in-8 die chance again on each call.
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
