/*
 * Controls one networked 2D fighter. Button methods set movement, jump, attack, skill and hoi
 * flags, and Update turns them into velocity while running the attack, double-press dash, skill
 * and hurt timers. Trigger and collision callbacks start hurt states with knockback chosen by the
 * tag of the object touched, and the hurt timers then drain mau. Every copy sends Mauu to all
 * clients each frame to scale MMa, while only the PhotonView owner broadcasts its state through
 * Aniim, so each client's Animator follows the owner.
 */
using UnityEngine;

public class JojoH : MonoBehaviour
{
    Rigidbody2D mybody;

    Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are set by Right and Left, cleared together by Thooi, and read by Update to set
    /// horizontal velocity.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Update sets ground to true when a circle of radius 0.1 at ce overlaps any layer in las.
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
    /// The t counters grow with time and are set back to 0 when the matching skill starts; Ctr8
    /// compares them with max1 to max3.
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
    /// hu1 and hu2 are how many seconds the hurt1 and hurt2 states last; ht1 and ht2 count up
    /// toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;
    public bool hoi;
    /// <summary>
    /// dinh is set by OnCollisionStay2D while touching a "wall" in the air, and it blocks input
    /// movement in Update.
    /// </summary>
    public bool dinh;

    GameObject plaa;

    public GameObject MMa;

    /// <summary>
    /// c counts Left/Right presses for the dash check, a times the gap after the first press, and b
    /// is that gap's 0.5 s limit.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
	// Use this for initialization
	void Start ()
    {
        mau = MauMax;

        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    void Update ()
    {
        // The counters advance only once an object tagged "ene" has been found. Until then plaa is
        // searched for every frame.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }

        // While hoi is set, the counters gain an extra 2 × deltaTime. With plaa found, one second
        // of hoi raises each t by 3 instead of 1.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // chet is only ever set to true in this class. Once mau reaches zero, it stays true.
        if (mau <= 0)
        {
            chet = true;
        }

        // Each copy broadcasts Mauu every frame, so every client rescales MMa from its own copy of
        // mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner sends its flags. The ground value sent is the one from the previous
            // frame, because ground is recomputed just below.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, 
ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Input movement is skipped while hurt, dinh or die is set. If L and R are both true, R
        // wins because it is written last.
        if (!hurt && !dinh && !die)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        if (ground == true)
        {
            doubleJump = false;
        }

        // att is cleared once attTimer passes MaxAttTimer, which ends the attack animation state
        // sent through Aniim.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }

        }

        // Dash check. One counted press starts a 0.5 s window. A second press inside it brings c
        // to 2, and the next Update sets x velocity to 15 × speed for that frame (speed 10 gives
        // 150). If the window expires, c and a return to 0.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }

            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // sk1 holds jumpHigh at 0. After more than 1 s it sets jumpHigh to 12 rather than to
        // whatever value it had before.
        if (sk1 == true)
        {
            jumpHigh =  0;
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
            // The skill timers are zeroed whenever their skill is off, so each activation is timed
            // from zero.
            demSkil1 = 0;
        }

        // sk2 freezes both speed and jumpHigh for over 2 s, then sets them to 10 and 12. Left and
        // Right are ignored during this time.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                speed = 10f;
                jumpHigh = 12f;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3 == true)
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

        // hurt1 drains mau at 1.5 per second until ht1 exceeds hu1. For example, hu1 = 2 drains
        // about 3. On expiry it clears die and hurt even if hurt2 is still running.
        if (hurt1 == true)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;

            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // hurt2 drains at 2.5 per second for hu2 seconds. Both hurt states also cancel hoi every
        // frame they run.
        if (hurt2 == true)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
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
    /// Sets MMa's x scale to mau / MauMax, and to 0 once mau is not positive. For example, mau 30
    /// with MauMax 100 gives 0.3.
    /// </summary>
    [PunRPC]
    private void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    /// <summary>
    /// Runs on every client with the owner's values and copies them into the Animator parameters.
    /// The absolute x velocity becomes "speed".
    /// </summary>
    [PunRPC]
    private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett,float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }

    #region Nut
    /// <summary>
    /// Does nothing while sk2 runs. Otherwise it faces left by negating the x scale of 4.4 and
    /// counts toward the dash unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;

            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }
    }
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;

            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Stops both movement flags and zeroes x velocity while keeping the vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// ground does not change between the two checks, so at most one branch runs. In the air, one
    /// extra jump is allowed until Update sees ground again and clears doubleJump.
    /// </summary>
    public void JuMp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Pushes at speed / 4 in the facing direction, taken from the sign of the x scale. Update
    /// clears att after MaxAttTimer.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// A skill starts only when grounded, not hurt, not in hoi and with no other skill active. The
    /// t1 versus max1 comparison is made in Ctr8, not here.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0f;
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
    #endregion

    /// <summary>
    /// Plays the attached AudioSource on every client, triggered from OnTriggerEnter2D on a "danh"
    /// hit.
    /// </summary>
    [PunRPC]
    private void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag is tested separately. For "danh", "da" and "cau", Random.Range(1, 9) returns an int
    /// from 1 to 8, so ch == 1 is a 1-in-8 case. That case sets die and knocks back at full speed;
    /// otherwise the knockback is half speed. The push is always away from the collider along x,
    /// and vertical velocity is zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner sends the sound RPC, so each client plays it once per hit.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // "cau" uses hurt2, which drains mau faster than hurt1.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // "box" sets the hurt state without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay", "kik" and "pun" launch the player away and upward at jumpHigh; "pun" doubles the
        // horizontal push.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;

            if(transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        // "len" and "xg" launch straight up or down at twice jumpHigh.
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

            if(transform.position.x > col.transform.position.x)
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
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
    }

    /// <summary>
    /// Runs on every physics step while overlapping. "box" and "giu" keep re-arming hurt, and "cau"
    /// re-rolls the 1-in-8 case each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if(col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }

        if(col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

    }
    /// <summary>
    /// Marks dinh while in contact with a "wall"-tagged object and not grounded. This stops input
    /// movement so the player cannot push into the wall.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall contact clears dinh.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
