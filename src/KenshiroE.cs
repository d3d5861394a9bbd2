/*
 * Drives a computer-controlled fighter that follows the player fighter's hit, skill and animation
 * rules but chooses its own actions. Start and Update look up objects tagged pla and keep one
 * random target, searching again when the list is empty or the target is destroyed. After a 3
 * second start delay, Update calls Movve each frame to roll a random action. The fighter turns to
 * face the target through delayed coroutines and attacks whenever a line cast between stat and
 * attt hits the mas layers. Trigger callbacks set hurt flags and knockback, and Update drains
 * HealthEne while hurt until the hurt timer expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KenshiroE : MonoBehaviour
{
    /// <summary>
    /// Candidate targets, with m indexing the current one.
    /// </summary>
    public GameObject[] plaa;
    private int m;
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;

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
    /// Seconds since start, capped just above 3. Movve is not called until it passes 3.
    /// </summary>
    public float demm;


    /// <summary>
    /// hoi lasts hho seconds, a duration drawn by HoiSkil, and Hoii counts up to it.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;

    /// <summary>
    /// Endpoints of the attack sight line checked in Update.
    /// </summary>
    public Transform stat;
    public Transform attt;

    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Dash cooldown. The Movve dash sets tele, and it clears after b = 1.5 seconds counted in a.
    /// </summary>
    public bool tele;
    float a;
    float b = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // With one or no targets m stays 0. Random.Range excludes the upper bound, so m is a valid
        // index whenever the list has entries.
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

    // Update is called once per frame
    void Update()
    {
        // A destroyed target compares equal to null in Unity, which triggers a new search. With no
        // pla objects the search repeats every frame and m stays 0.
        if(plaa.Length== 0 || (plaa.Length > 0 && plaa[m] == null))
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

        if (hoi == true)
        {
            // hoi ends by itself after hho seconds, and while it lasts the skill cooldowns run at
            // triple speed.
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

        // Unlike the player check, a health of exactly zero already sets chet.
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }

        // Random behaviour is skipped while hurt, knocked down, dead, in sk3, in hoi or during the
        // first 3 seconds.
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !hoi)
        {
            Movve();
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // A new coroutine starts every frame and each one turns the fighter after 0.5 seconds.
        // Facing therefore follows the target with a half-second lag, and many coroutines can be
        // waiting at once.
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



        // The sight line is recast only while not hurt and no skill is active. Otherwise sightAtt
        // keeps its last value, so attacks can continue through a skill.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);


            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);




        }
        // While the line hits, Attackk runs every frame and hoi is cancelled. att follows sightAtt
        // directly instead of using a timer.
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
            // Once a exceeds 1.5 seconds, Movve may dash again.
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        //Ki skill
        if (sk1 == true)
        {
            // Skill durations match the player fighter: 2 seconds for sk1 and sk2, 2.5 for sk3.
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
        if (sk3 == true)
        {
            // sk3 freezes movement and jumps, then restores the fixed values 10 and 12.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5)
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




        //bi danh
        if (hurt1 == true)
        {
            // Light and heavy hits drain HealthEne once per frame until ht1 passes hu1 or ht2
            // passes hu2, then clear hurt and die.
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

    IEnumerator XOOay1()
    {
        // sk3 is checked only before the wait, so a skill that starts during the 0.5 second delay
        // does not stop the turn.
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);

            // Faces left, toward a target with a smaller x.
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }




    }
    IEnumerator XOOay2()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);

            // Faces right, toward a target at the same or a larger x.
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }

    void Aniim()
    {
        // Sends the same Animator parameters as the player fighter.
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
        // Integer Random.Range gives 1 to 99, and each band of values picks an action; values
        // matching no band leave velocity unchanged. Movve runs every frame, so a single-value
        // action such as the jump is picked about once in 99 frames.
        int c = Random.Range(1, 100);

        if (hurt == false)
        {
            if (c >= 1 && c <= 10)
            {
                // Values 1 to 10 walk forward in the facing direction at speed.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (c >= 50 && c <= 60 && tele == false)
            {
                // Values 50 to 60, when off cooldown, dash at five times speed (speed 10 gives 50)
                // and start the tele cooldown.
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
            // Values 11 to 14 stop the fighter, but only on the ground.
            if (c > 10 && c < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            // 80 jumps, and 83 starts hoi unless the fighter is attacking.
            if (c == 80)
            {
                Jumpp();
            }
            if (c == 83 && att == false)
            {
                HoiSkil();
            }
            // 20, 30 and 40 try a skill once its timer has reached its max cooldown, and Skill1
            // halts the fighter first. The skill methods can still refuse, for example when
            // airborne.
            if (c == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (c == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (c == 40 && t3 >= max3)
            {
                Skill3();
            }

        }

    }

    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so hoi lasts between 1 and 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        // This branch also runs on the ground, so a grounded jump sets doubleJump at once. Update
        // clears it again while the ground check still succeeds; in the air, an unused doubleJump
        // grants one more jump.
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
            // Lunges at a quarter of speed toward the facing direction.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }



    }

    public void Skill1()
    {
        // Uses the same start conditions as the player: grounded, unhurt, not in hoi and no other
        // skill running. Resetting the timer restarts the cooldown that Movve checks.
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
    /// Hit reactions by trigger tag, matching the player fighter. danh, da and bay set hurt1 and
    /// the other tags here set hurt2, while die marks a knockdown.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Values run 1 to 8, so one hit in eight knocks down and pushes away at full speed and
            // the rest push away at half speed. Vertical velocity is zeroed either way.
            int rank = Random.Range(1, 9);

            if (rank == 1)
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

            int rank = Random.Range(1, 9);

            if (rank == 1)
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
            int rank = Random.Range(1, 9);

            if (rank == 1)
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

        // bay, kik and pun launch away and upward, len and xg launch straight up or down at twice
        // jumpHigh, and box only knocks down.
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
    /// Stay callbacks repeat every physics step. box keeps the knockdown, giu keeps a light hurt
    /// without knockback, and cau re-rolls its knockback each step.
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

            int rank = Random.Range(1, 9);

            if (rank == 1)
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
