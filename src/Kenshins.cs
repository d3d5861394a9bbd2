/*
 * Runs a player-controlled 2D fighter. The public methods (Left, Right, Thooi, JuMp, ATTACKK, the
 * Skill methods) set flags, and each frame Update turns those flags into Rigidbody2D velocity and
 * timer changes. The flags are the shared state: L and R hold the held direction, att and sk1 to
 * sk3 hold active actions, and hurt, hurt1, hurt2 and die hold hit reactions set by the trigger
 * callbacks. Update clears each timed flag once its counter passes its limit, and Aniim copies the
 * flags to the Animator so animations follow the same state. Facing is stored only in the sign of
 * localScale.x.
 */
using UnityEngine;


public class Kenshins : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;

    public float jumpHigh;
    /// <summary>
    /// Held-direction flags, set by Left and Right and cleared together by Thooi; Update applies
    /// them only while hurt, dinh and die are all false.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Recomputed every Update from a circle of radius 0.1 at ce against the las layers; it also
    /// gates the skills and resets doubleJump.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by the mid-air branch of JuMp and cleared whenever ground is true, so each airborne
    /// stretch allows one extra jump.
    /// </summary>
    public bool doubleJump;
    public Transform ce;

    public LayerMask las;

    public bool att;

    /// <summary>
    /// attTimer counts up while att is set, and att clears once attTimer exceeds MaxAttTimer, so
    /// MaxAttTimer is the attack length in seconds.
    /// </summary>
    public float attTimer, MaxAttTimer;

    public bool sk1, sk2, sk3;

    /// <summary>
    /// Elapsed time for each running skill; zeroed whenever the matching sk flag is off, so every
    /// activation starts from 0.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;

    /// <summary>
    /// t1 to t3 count the seconds since each skill was last started; Skill1 to Skill3 reset them to
    /// 0.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;

    /// <summary>
    /// hu1 and hu2 are the lengths in seconds of the two hurt windows; ht1 and ht2 are their
    /// running counters.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;

    public bool die;

    public bool chet;
    public bool hoi;
    public bool dinh;

    /// <summary>
    /// Tap-dash state: tapCount counts Left and Right presses, tapTimer measures how long the first
    /// press has waited, and tapWindow is the limit in seconds for the second press.
    /// </summary>
    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;
    // Use this for initialization
    void Start () {
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // Skill timers grow by real time every frame, plus 2x more while hoi is set, so one second
        // of hoi adds 3 to each.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }

        // chet only ever latches on here; nothing in this class clears it, and once it is set Left
        // and Right stop counting taps.
        if (HealthPla.Mau < 0)
        {

            chet = true;
        }
            // Aniim runs before the ground check below, so the Animator sees the ground value from
            // the previous frame.
            Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Held direction overwrites only x velocity, keeping y so jumps and falls carry on; if L
        // and R are both set, R wins because it is applied second.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        #region
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A single tap waits up to tapWindow seconds; with 0.5, if 0.6 s pass before a second
        // press, the count resets and the next press starts over.
        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0f;
            }
        }
        else if (tapCount >= 2)
        {
            // A second press inside the window dashes at 15 times speed in the held direction
            // (speed 10 gives 150), then the tap state resets; while the key stays held, the next
            // frame's direction step sets x back to plus or minus speed.
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            tapTimer = 0f;
            tapCount = 0;
        }
        // Skill 1 lasts just over 2 seconds and leaves the movement values alone.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 freezes movement and jumping for about 1 second, then restores speed to 10 and
        // jumpHigh to 12; these fixed values replace whatever speed and jumpHigh held before the
        // skill.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0f;
        }

        // Skill 3 is the same freeze as skill 2 but lasts about 2 seconds.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0f;
        }
        // While hurt1 is set, hoi is cancelled and HealthPla.TruMau is called once per frame; once
        // ht1 passes hu1, the hurt and die flags clear together.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0f;
                hurt = false;
                hurt1 = false;
            }
        }
        // The hurt2 window works the same way with HealthPla.TruNhiuMau and hu2; if both windows
        // run, hurt clears as soon as the first one ends.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0f;
                hurt = false;
                hurt2 = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Copies the state flags into Animator parameters every frame; speed is the absolute x
    /// velocity, so moving left gives the same value as moving right.
    /// </summary>
    void Aniim()
    {
        #region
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
        #endregion
    }

    /// <summary>
    /// Facing flips to a localScale.x of -4.4 even while hurt or dead; only the tap count is
    /// guarded.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        L = true;
        if (!hurt && !die && !chet)
        {
            tapCount += 1;
        }
          
    }

    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        R = true;
        if (!hurt && !die && !chet)
        {
            tapCount += 1;
        }
    }

    /// <summary>
    /// Releasing the direction stops horizontal motion at once but keeps vertical velocity.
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
    /// On the ground this sets upward velocity to jumpHigh; in the air it allows one more jump
    /// until ground is seen again. Both branches read the ground value from the last Update.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att and gives a small lunge of speed/4 in the facing direction read from localScale.x
    /// (speed 10 gives 2.5).
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// A skill starts only on the ground, when not hurt, not in hoi and with no other skill active;
    /// starting it resets t1, the time since last use.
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
    /// Each tag starts a hurt window and a push away from the other collider, chosen by comparing x
    /// positions: if this object is to the right, the x velocity is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        #region
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes the upper bound, so roll runs 1 to 8. A roll of 1 (a
            // 1-in-8 chance) sets die with a full-speed push; otherwise the push is speed/2 (5 at
            // speed 10). Vertical velocity is zeroed either way.
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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
        // These remaining tags always set die; box gives no push at all.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // bay and kik throw the object sideways at speed with upward jumpHigh, pun doubles the
        // sideways part, and len and xg launch straight up or down at twice jumpHigh.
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
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
        #endregion
    }

    /// <summary>
    /// Runs on every physics step while overlapping, so box and giu keep renewing their hurt flags,
    /// and cau rolls its 1-in-8 die chance again on each step.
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
            int roll = Random.Range(1, 9);
            if (roll == 1)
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

    /// <summary>
    /// dinh is true while a wall is touched in the air and false for any other contact reported
    /// here, or on leaving a wall; while it is set, Update ignores the held direction.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
