/*
 * A player-driven 2D fighter controller. Public methods (Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1-3, HoiSkil) are called from outside to set flags and velocity, and Update advances timers
 * each frame, clears those flags when their durations pass, and copies them into the Animator
 * through Aniim. Trigger callbacks set hurt, hurt1 or hurt2 and die, and push the body away from
 * the collider. While hurt1 or hurt2 holds, Update calls HealthPla every frame until ht1 passes
 * hu1 or ht2 passes hu2. Walking from L and R is applied only while hurt, dinh and die are all
 * false.
 */
using UnityEngine;

public class Tsunaa : MonoBehaviour {

    private Rigidbody2D mybody;
	private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction held by Right or Left; only Thooi clears them, so walking continues every frame
    /// until it is called.
    /// </summary>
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
    /// <summary>
    /// Seconds since each skill last started; Skill1-3 reset them to zero and Update grows them.
    /// </summary>
    public  float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// Durations of the hurt1 and hurt2 states, measured by ht1 and ht2.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// c counts Left/Right presses, a times the gap after the first, and b is the 0.5 s window for
    /// a second press to trigger a dash.
    /// </summary>
    float a;
    int c;
    float b = 0.5f;
    // Use this for initialization
    void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        // While hoi is set the skill timers grow three times as fast: a 0.1 s frame adds 0.3 s.
        if (hoi == true)
        {
            t1 = t1 + (2 * Time.deltaTime);
            t2 = t2 + (2 * Time.deltaTime);
            t3 = t3 + (2 * Time.deltaTime);
        }
        // Nothing in this class sets chet back to false.
        if (HealthPla.Mau < 0)
        {
            chet = true;
            
        }
        // Aniim runs before the ground check, so the Animator gets the previous frame's ground
        // value.
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Walking velocity is rewritten each frame, and only the x part, so gravity and jumps keep
        // their y.
        if (hurt == false && dinh == false && die == false)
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
        // Landing re-arms the single mid-air jump that JuMp allows.
        if (ground == true)
        {
            doubleJump = false;
        }
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A single press opens the window; if no second press comes within b (0.5 s), the count
        // resets.
        if (c == 1)
        {
            a+= Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >=2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // sk1 lasts 1.5 s; the else branch keeps its counter at zero between uses.
        if (sk1==true)
        {
            demSkil1+=Time.deltaTime;
            if (demSkil1>1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // sk2 roots the character for 1 s by zeroing speed and jumpHigh, then sets them to the
        // fixed 10 and 12, not to their values before the skill.
        if (sk2==true)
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
        // sk3 roots the same way for 3 s; Left and Right also ignore input while it runs.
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
        // Health is drained on every frame of the hurt1 state, so total damage grows with the
        // frame count inside hu1. Ending the state also clears die and hurt.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1+=Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as hurt1, but it calls TruNhiuMau and lasts hu2.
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
    }
    /// <summary>
    /// Pushes every state flag into the Animator, with horizontal speed as an unsigned magnitude.
    /// </summary>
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
    /// Faces left by mirroring the x scale at 4.4. Presses made while hurt, knocked down or dead do
    /// not count toward a dash.
    /// </summary>
    public void Left()
    {
        if (sk3==false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c = c + 1;
            }
        }
        
    }
    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true; if (hurt == false && die == false && chet == false)
            {
                c = c + 1;
            }
        }
        
    }
    /// <summary>
    /// Stops horizontal motion at once and clears both directions, which Update needs to stop
    /// walking.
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
    /// The ground branch jumps from the floor; the second branch allows one extra jump in the air
    /// until Update sees ground again.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if(ground ==false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Steps forward at a quarter of speed in the facing direction, read from the sign of the x
    /// scale (speed 10 gives 2.5).
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if(transform.localScale.x>0)
        mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);


    }
    /// <summary>
    /// A skill can start only on the ground, and only if not hurt, not in hoi and with no other
    /// skill active; the start resets its timer.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground==true)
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
        if (hurt == false && sk1 == false && sk2 == false && hoi == false&&ground==true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Separate ifs, not else-ifs, but a collider has one tag, so at most one branch runs.
    /// Random.Range(1, 9) on ints gives 1 to 8, so z == 1 is a 1-in-8 chance of a knockdown at full
    /// speed instead of half. The push is away from the collider on x and zeroes y.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only this tag plays the sound, and it expects an AudioSource on the same object.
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
                mybody.velocity = new Vector2(speed/2, 0);
            }
            else
                mybody.velocity = new Vector2(-speed/2, 0);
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
        // This tag always knocks down, with no push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // These knockbacks use speed and jumpHigh, which are 0 while sk2 or sk3 runs, so during
        // those skills the push shrinks or vanishes.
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
        // Launch straight up at twice jumpHigh; the xg branch below drives straight down instead.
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
            mybody.velocity = new Vector2(0, -jumpHigh *2);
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
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
        }
    }
    /// <summary>
    /// Runs on each physics step while overlapping, so the hurt flags keep being set. Inside cau
    /// the 1-in-8 knockdown roll repeats every step.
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

    /// <summary>
    /// Touching a wall in the air sets dinh, which stops Update from driving horizontal velocity.
    /// The stay callback of any other contact clears it again.
    /// </summary>
    void OnCollisionStay2D (Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh even when still airborne.
    /// </summary>
    void OnCollisionExit2D (Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
