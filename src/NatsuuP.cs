/*
 * Drives a computer-controlled fighter with the same behaviour as the "pla"-hunting AI, but it
 * targets objects tagged "ene" and draws on HealthPla instead. Each frame Update re-acquires a
 * target if needed and advances the cooldown, charge, skill and stagger clocks. It turns toward
 * the target after a half-second delay, rolls a random action in Movve, and mirrors its flags into
 * the Animator. Trigger callbacks select the hit type by collider tag and set the hurt and die
 * flags plus knockback, and Update later times those flags out. Facing is read from the sign of
 * localScale.x throughout.
 */
using UnityEngine;
using System.Collections;

public class NatsuuP : MonoBehaviour {

    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Objects tagged "ene". The list is searched again whenever it is empty or its selected entry
    /// has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh; 

    bool R = false;
    bool L = false;

    /// <summary>
    /// Updated each frame by a 0.1-radius overlap at ce against the layers in las. Jumping and
    /// Skill1 read it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;     
    public float attTimer;
    public float MaxAttTimer;


    /// <summary>
    /// Empowered flag, earned once St exceeds 1.5 seconds of charging. It stretches Skill1 to 2
    /// seconds and drops that skill's dash.
    /// </summary>
    public bool SS;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Per-skill elapsed time. Each is cleared whenever its skill is inactive.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St adds up charging time and drops to 0 when not charging. HetS measures how long SS has
    /// lasted and is pinned to 0 during a charge.
    /// </summary>
    public float St;
    public float HetS;

    /// <summary>
    /// Cooldown clocks compared with max1 to max3 in Movve. Starting a skill resets its own clock.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// Two stagger tracks: hurt1 is light and lasts hu1, hurt2 is heavy and lasts hu2. The private
    /// ht1 and ht2 time them. hurt is the flag they share.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1 = 0;
    float ht2 = 0;
    public bool die;
    public bool chet;

    /// <summary>
    /// Seconds since Start, used as a 3-second hold before random actions begin.
    /// </summary>
    public float demm;
    /// <summary>
    /// Charging flag. hho is its rolled length and Hoii its elapsed time.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    /// <summary>
    /// Start and end points of the attack-range linecast, tested against the layers in mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Lockout after the fast dash, released once teleTime exceeds 1.5 seconds.
    /// </summary>
    public bool tele;

    float teleMax = 1.5f;
    float teleTime = 0;
    int targetIndex = 0;

    // Use this for initialization
    void Start () {

        demm = 0;

        // The int overload of Random.Range excludes its upper bound, so the random index is always
        // valid. A single match or no match falls back to index 0.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
        }

            t1 = 0;
        t2 = 0;
        t3 = 0;


        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }
	
	// Update is called once per frame
	void Update () {

        

        // Unity's equality check reports destroyed objects as null, so a destroyed target leads to
        // a fresh tag search.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[targetIndex] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }

        // Base cooldown advance. The charging branch below adds twice as much again, for triple
        // speed.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // This is checked before this frame's charge is added, so SS appears one frame after St
        // crosses 1.5.
        if(St > 1.5f)
        {
            SS = true;
        }

        if(SS)
        {
            HetS += Time.deltaTime;
            // SS times out only after 10 seconds in which neither a charge nor a skill is active.
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
        }

        // Example: if hho rolls 3, St climbs to about 3 before the charge ends, which passes 1.5
        // and grants SS.
        if(hoi)
        {
            Hoii += Time.deltaTime;

            if(Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            HetS = 0;
            St += Time.deltaTime;
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }

        // Grows until it passes 3, then stops, so the movement gate below stays open.
        if(demm < 3)
            demm += Time.deltaTime;

        Aniim();

        // HealthPla.Mau at zero or below sets chet. This class never resets it, so random actions
        // stay blocked.
        if(HealthPla.Mau <= 0)
        {
            chet = true;
        }


        // Movve runs only when there is no stagger, knockdown, defeat, skill 2 or 3, or charge,
        // and only after the 3-second hold.
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !sk3 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // A turn coroutine is started every frame there is a target. Each one applies its facing
        // 0.5 seconds later.
        if (plaa.Length > 0)
        {
            if(transform.position.x > plaa[targetIndex].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }

        // Touching ground re-arms the extra jump in Jumpp.
        if (ground)
        {
            doubleJump = false;
        }

        // The linecast updates only outside stagger and skills, so sightAtt keeps its previous
        // value during them.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        
       
        // In range, attacking repeats every frame and cancels any charge.
        if(sightAtt)
        {
            Attackk();
            hoi = false;
        } 
        else
        {
            att = false;
        }

        if(tele)
        {
            teleTime += Time.deltaTime;
            if (teleTime > teleMax)
            {
                tele = false;
                teleTime = 0;
            }
        }

        // jumpHigh is held at 0 during skill 1 and returns to 12 at its end: after 1 second
        // normally, or 2 seconds under SS.
        if(sk1)
        {
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(!SS)
            {
                if (demSkil1 > 1f)
                {
                    demSkil1 = 0;
                    jumpHigh = 12;
                    sk1 = false;
                }
            }
            else
            {
                if (demSkil1 > 2f)
                {
                    demSkil1 = 0;
                    jumpHigh = 12;
                    sk1 = false;
                }
            }
            
        }
        else
        {
            demSkil1 = 0;
        }

        if(sk2)
        {
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        // Skill 3 holds speed and jumpHigh at 0 for 1.5 seconds and then writes the fixed values
        // 10 and 12 back.
        if(sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 1.5f)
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

        // HealthPla.TruMau is invoked every frame until ht1 exceeds hu1. Ending this track clears
        // hurt and die even if hurt2 is still active.
        if(hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // The heavy track mirrors the light one, using TruNhiuMau and hu2.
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
   /// skill 2 is checked only before the half-second wait. The x scale of -4.4 faces left and 4.4
   /// faces right.
   /// </summary>
   IEnumerator XOOay1()
    {
        if (!sk2) { 
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (!sk2)
        { 
            yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }

    /// <summary>
    /// Feeds each state flag, plus the absolute x velocity, to the Animator every frame.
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
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("SS", SS);
    }

    void Movve()
    {
        // Rolls 1 to 149. Walking forward covers 1–10, stopping on the ground covers 11–14, and
        // the dash covers 50–60. A jump is 80, a charge is 83, and the skills are 20, 30 and 40.
        int M = Random.Range(1,150);
        if (!hurt)
        {
            if (M >= 1 && M <= 10)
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

            // Dashes at five times speed toward the current facing, and tele blocks a repeat for
            // 1.5 seconds.
            if(M >= 50 && M <= 60 && !tele)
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

            if(M > 10 && M < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }


            if(M == 80)
            {
                Jumpp();
            }
        
            if(M == 83 && !att)
            {
                HoiSkil();
            }
        }

        // These rolls are not inside the hurt check. The Skill methods guard against hurt and
        // overlapping skills themselves.
        if (M == 20 && t1 >= max1)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill1();
        }

        if(M == 30 && t2 >= max2)
        {
            Skill2();
        }

        if(M == 40 && t3 >= max3)
        {
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill3();
        }
    }

    /// <summary>
    /// The float overload includes both ends, so a charge lasts between 1 and 3.5 seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// A jump from the ground also sets doubleJump, so only a character that left the ground
    /// without jumping gets one jump in the air.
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

    /// <summary>
    /// Sets the attack flag and moves forward at a quarter of speed toward the current facing.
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
   /// Needs ground and no other skill, stagger or charge. The delayed dash is scheduled only when
   /// SS is off.
   /// </summary>
   public void Skill1()
    {
        if(!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
            if(!SS)
            {
                StartCoroutine(SKK1());
            }
        }
    }

    /// <summary>
    /// The dash runs at three times speed in whichever direction the character faces after the
    /// 0.2-second delay.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y);
            }

    }

    /// <summary>
    /// Skill 2 stops facing changes from starting and ends after 0.7 seconds.
    /// </summary>
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    /// <summary>
    /// Skill 3 does not require ground.
    /// </summary>
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Each hit tag has its own if. Horizontal knockback always points away from the collider,
    /// based on comparing x positions.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            // Int range 1 to 8 gives a 1-in-8 knockdown at full speed. Otherwise the push is half
            // speed, and vertical velocity is zeroed either way.
            int Die = Random.Range(1, 9);
            if (Die == 1)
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

            int Die = Random.Range(1, 9);
            if(Die == 1)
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

        // Same random knockback as the light hits, applied on the heavy track.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int Die = Random.Range(1, 9);
            if(Die == 1)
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

        // Heavy knockdown with no velocity change.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

              die = true;
        }

        // Flings the character away and up. jumpHigh, and under skill 3 speed as well, may be 0 at
        // this moment, which flattens the launch.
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

        // Vertical launch at twice jumpHigh. The xg case below is the downward counterpart.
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

        // Doubles the horizontal push of the kik case.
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
    /// Runs each physics step during contact, so these hits keep reapplying their flags.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;

            die = true;
        }

        // Keeps the light stagger active with no velocity change.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        // Rolls the knockdown again on every step of contact, so the chance grows the longer the
        // overlap lasts.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int Die = Random.Range(1, 9);
            if (Die == 1)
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
