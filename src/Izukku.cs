/*
 * Turns external input calls into character movement: Left, Right, Thooi, JuMp, ATTACKK, Skill1-3,
 * HoiSkil and ThoiHoi only set flags or velocity, and Update turns those flags into motion, timers
 * and animator parameters each frame. Input methods, physics callbacks and Update all read and
 * write the same public bools (hurt, die, sk1-sk3, hoi, dinh). Trigger callbacks set hurt flags
 * and knockback velocity. Update then calls into HealthPla every frame while a hurt timer runs and
 * clears the flags when the timer expires.
 */
using UnityEngine;

public class Izukku : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point; Update tests a circle of radius 0.1 around it against the layers in las.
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
    /// Time since each skill was last started; Skill1-3 reset them to 0 and Update advances them,
    /// three times as fast while hoi is set.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt is the general stun flag that blocks movement and skills. hurt1 and hurt2 each run
    /// their own timer (ht1 against hu1, ht2 against hu2), and whichever expires first clears hurt.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    /// <summary>
    /// die is set by hits and cleared when a hurt timer ends; chet is set once health drops below
    /// zero and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;

    public bool hoi;


    /// <summary>
    /// Set while touching a wall in the air; while set, Update ignores the held direction.
    /// </summary>
    public bool dinh;

    /// <summary>
    /// Counts direction presses for the double-tap dash; tapTimer measures the window since the
    /// first press.
    /// </summary>
    int tapCount;

    float tapTimer;
    float tapWindow=0.5f;
	// Use this for initialization
	void Start ()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The base rate plus the extra 2 * deltaTime below gives three times the rate while hoi is
        // set, e.g. a 0.02 s frame adds 0.06.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // The test is strictly below zero, so a health of exactly 0 does not set chet.
        if(HealthPla.Mau<0)
        {
            chet = true;
        }

        // Animator parameters are pushed before ground is refreshed, so they show the previous
        // frame's ground state.
        Aniim();

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
 
        // If both L and R are set, R is applied last and wins.
        if (hurt == false&&dinh==false&&die==false)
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
         

        // Landing re-arms the air jump used by JuMp.
        if (ground)
        {
            doubleJump = false;
        }

        if(att==true)
        {
            attTimer += Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // A first press starts the 0.5 s window, and if no second press arrives in time the count
        // resets. Two presses of Left or Right inside the window reach the dash branch below.
        if(tapCount==1)
        {
            tapTimer += Time.deltaTime;
            if(tapTimer>tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else if(tapCount>=2)
        {
            // Dash: one frame of horizontal velocity at 15 times speed in the held direction, e.g.
            // speed 10 gives 150. Unlike normal movement, it is not gated by hurt, dinh or die.
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }

            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }

            // Reset after the dash so the next dash needs two fresh presses.
            tapTimer = 0;
            tapCount = 0;
        }

        #region kill skill
        // sk1 expires after just over 1 s. While sk1 is off, the counter is held at 0 so the next
        // use starts fresh.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // sk2 freezes movement and jumping by zeroing speed and jumpHigh. After 1 s it sets them
        // to the fixed values 10 and 12, not to the values they had before.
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
        // sk3 works like sk2 but lasts 2 s; Left and Right also ignore input while it is set.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 =0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        #endregion

        #region hurt
        // HealthPla.TruMau is called once per frame for as long as hurt1 stays set, so the number
        // of calls grows with hu1 and the frame rate; healing is cancelled meanwhile.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            // Ending either hurt timer clears hurt and die, even if the other timer is still
            // running.
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same cycle as hurt1, but with HealthPla.TruNhiuMau and duration hu2.
        if (hurt2 == true)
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
        #endregion
    }

    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so either direction reads as
    /// moving.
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

    /// <summary>
    /// The sign of localScale.x records facing, which ATTACKK reads. Presses are ignored entirely
    /// during sk3, and they only count toward the dash while not hurt, dying or dead.
    /// </summary>
    public void Left()
    {
        if(sk3== false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;

            if(hurt == false &&die == false&&chet==false)
            {
                tapCount++;
            }  
            
        }
        
    }

    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (hurt == false && die == false&&chet==false)
            {
                tapCount++;
            }

        }

    }

    /// <summary>
    /// Clears both direction flags and stops horizontal motion while keeping vertical velocity, so
    /// a jump or fall continues.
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
    /// ground is read once, so exactly one branch can run: a grounded call jumps, and an airborne
    /// call jumps once more and sets doubleJump until Update sees ground again.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// att feeds the animator and the MaxAttTimer countdown in Update; the lunge at a quarter of
    /// speed follows facing.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x>0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Needs ground and no hurt, heal or other active skill. It does not check sk1 itself, so a
    /// repeat call restarts t1 but not the running demSkil1 timer.
    /// </summary>
    public void Skill1()
    {
        if(hurt == false&&sk3==false&&sk2==false&&hoi==false&&ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false&&hoi==false&&ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false&&hoi==false&&ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// The tag picks the hurt channel and the knockback. Horizontal knockback points away from the
    /// collider's x position, and most branches zero vertical velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // The int overload of Random.Range excludes the maximum, so i is 1 to 8 and the die
            // branch has a 1 in 8 chance. That branch knocks back at full speed; otherwise
            // knockback is half speed.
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

        // Same handling as danh, without the sound.
        if (col.tag == "da")
        {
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
        // Like danh, but on the hurt2 channel.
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

        // box sets die without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Launches away and upward at speed and jumpHigh; during sk2 or sk3 both are 0, so there
        // is no launch.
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

        // len throws straight up at twice jumpHigh; xg below throws straight down.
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
        // Like bay but on the hurt2 channel; pun below doubles the horizontal push.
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
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs every physics step while overlapping, so the hurt state is re-armed right after its
    /// timer ends for as long as the overlap lasts. cau also re-rolls its 1 in 8 die chance and
    /// reapplies knockback each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // giu keeps the character hurt through hurt1, with no knockback.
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

    /// <summary>
    /// Called per contact: touching a wall while not grounded sets dinh, and a callback for any
    /// other contact in the same step clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag=="wall" && ground ==false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving the wall clears dinh when no further Stay callback does.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
             dinh = false;
           
        }
    }
}
