/*
 * Runs a computer-controlled fighter against objects tagged "ene", following one chosen at random.
 * Each frame, Update advances cooldown and state clocks. Once three seconds have passed and
 * nothing blocks it, Update lets Movve pick one random action. The sign of localScale.x, set half
 * a second late by coroutines, decides which way walks, dashes and attacks go. Collider tags set
 * hurt flags in the trigger callbacks, and Update clears them after hu1 or hu2 seconds, calling
 * HealthPla every frame in between.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnePunchP : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Objects tagged "ene" found at the last search; m selects the one being followed.
    /// </summary>
    public GameObject[] plaa;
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
    /// <summary>
    /// Elapsed seconds of each running skill, zeroed whenever that skill is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown clocks. A skill can start only when its clock is at least max1, max2 or max3, and
    /// starting it resets the clock.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
	/// <summary>
	/// hurt stops movement and skills. hurt1 or hurt2 decides which HealthPla call repeats each
	/// frame and which of hu1 or hu2 ends the state.
	/// </summary>
	public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
	public bool die;
    public bool chet;
	/// <summary>
	/// Startup delay: it counts up until it reaches 3, and Movve waits until it exceeds 3.
	/// </summary>
	public float demm;
	public bool hoi;
	public float Hoii;
    private float hho;
    /// <summary>
    /// The line cast between these two points, against layer mas, sets sightAtt.
    /// </summary>
    public Transform stat;
    public Transform attt;
	public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    /// <summary>
    /// Dash lockout clock and its 1.5 second limit.
    /// </summary>
    private float a = 0;
    private float b = 1.5f;
    private int m = 0;

    // Use this for initialization
    void Start () {
		demm = 0;
        // With more than one match, m is a random index from 0 to Length-1; otherwise it is 0.
        plaa = GameObject.FindGameObjectsWithTag("ene");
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
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
    }
	
	// Update is called once per frame
	void Update () {
        // A destroyed target compares equal to null in Unity, so this search runs again and may
        // choose a different target.
        if(plaa.Length == 0  || (plaa.Length > 0 && plaa[m] == null))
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
		// In hoi, each cooldown gains an extra 2 × deltaTime, so it recovers three times as fast:
		// 1 s of hoi adds 3 s to t1.
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			Hoii = 0;
		}
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		
		Aniim ();
		// Once set, chet is never cleared in this class, which keeps Movve from running again.
		if (HealthPla.Mau <= 0) {
			chet = true;
		} 
        // ground is refreshed below, so Movve sees last frame's value.
        if(!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine starts each frame and flips the scale 0.5 s later, so turning toward the
        // target lags by that much.
        if (plaa.Length > 0)
        if (transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
        if (ground)
        {
            doubleJump = false;
        }
        // While the fighter is hurt or any skill runs, sightAtt keeps its last value and can keep
        // triggering Attackk.
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Something in reach cancels hoi and drives Attackk every frame.
        if(sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        // tele clears once more than 1.5 s have passed since the dash.
        if(tele == true)
        {
            a += Time.deltaTime;
            if(a>b)
            {
                tele = false;
                a = 0;
            }
        }
        // sk1 lasts just over 2 seconds.
        if(sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1> 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // sk2 freezes physics and zeroes speed and jumpHigh, which also zeroes knockback. After
        // 1.5 s it restores physics and sets fixed values of 10 and 12.
        if (sk2 == true)
        {
            mybody.isKinematic = true;
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5)
            {
                mybody.isKinematic = false;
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
        // sk3 holds jumpHigh at 0 for 1.5 s, then sets it to 12.
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5)
            {
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
		// HealthPla.TruMau is called every frame of the hurt1 state. After hu1 seconds, hurt, die
		// and hurt1 clear.
		if(hurt1)
		{
			hoi = false;
            HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}				
		}
        // This branch mirrors hurt1 with TruNhiuMau and hu2. Whichever of the two timers ends
        // first clears hurt.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau ();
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
    /// Waits 0.5 s and sets x scale to -4; its sign is the facing that movement and attacks read.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-4, 4, 1);
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(4, 4, 1);
    }
    /// <summary>
    /// Pushes flags and absolute horizontal speed to the Animator before this frame's actions
    /// change them.
    /// </summary>
    void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);	
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	void Movve()
	{
			// g is 1 to 99 and the tests below don't overlap. 1–10 walks, 11–14 stops when
			// grounded and 50–60 dashes. 20, 30 and 40 try skills, 80 jumps and 83 starts hoi, and
			// any other value does nothing.
			int g = Random.Range (1,100);
		if (!hurt) {
            if(g>=1 && g <=10)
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
            // The dash uses five times speed in the facing direction and then locks dashing for
            // 1.5 s.
            if (g >= 50 && g <= 60 && tele == false)
            {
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
            if (g > 10 && g < 15 && ground)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (g ==80)
            {
                Jumpp();
            }
            if (g == 83 && att == false)
            {
                HoiSkil();
            }
            // Each skill method applies its own guards as well, so a matching roll may still start
            // nothing.
            if (g == 20 && t1 >=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (g == 30 && t2>=max2)
            {                
                Skill2();
            }
            if (g == 40 && t3 >= max3)
            {
                Skill3();
            }            
		}

	}
	/// <summary>
	/// hoi lasts a random 1 to 3.5 s unless sight of a target or damage ends it first.
	/// </summary>
	public void HoiSkil()
	{
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}
	/// <summary>
	/// A grounded call with doubleJump false runs both branches and uses up the double jump. An
	/// airborne call with doubleJump false gives one extra jump.
	/// </summary>
	public void Jumpp()
	{
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);	
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Sets att and moves forward at speed / 4; Update clears att when sightAtt is false.
	/// </summary>
	public void Attackk()
	{		
			att = true;
			if (transform.localScale.x > 0) {
				mybody.velocity = new Vector2 (speed / 4 , mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
			}
	}
	/// <summary>
	/// Starts only on ground, when not hurt and not in hoi, and when neither of the other skills is
	/// active.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
		}

	}
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
            if(plaa.Length > 0 && plaa[m] !=null)
            {
                // With a step limit of 1000, any target within that distance is reached in one
                // step; z stays the same.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(plaa[m].transform.position.x, plaa[m].transform.position.y, transform.position.z), 1000);
            }            

		}
	}
    /// <summary>
    /// Runs after touching an "ene" collider and, after 0.2 s, sets y to 3 while keeping x and z.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 3, transform.position.z), 1000);
    }
    public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
		}

	}
	/// <summary>
	/// Each damaging tag sets hurt and either hurt1 or hurt2, which picks the HealthPla call and
	/// duration. Knockback goes away from the collider's x position.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.tag == "ene")
        {
            StartCoroutine(SKK2());
        }
        if (col.tag == "danh")
		{
            GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
            // h is 1 to 8. On 1, die is set and the push is full speed; otherwise it is half
            // speed. Both cases zero vertical speed.
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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
            int h = Random.Range(1, 9);
            if (h == 1)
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

        // box sets die but leaves velocity unchanged.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // The fighter is thrown away at speed and up at jumpHigh.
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
        // len sends the fighter up at twice jumpHigh, and xg below sends it down by the same
        // amount.
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2( 0, jumpHigh*2);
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
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // pun doubles the horizontal push used by kik.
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
    /// Called for each physics step of overlap. box and giu keep setting the hurt flags, and cau
    /// rerolls its one-in-eight chance on every step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int h = Random.Range(1, 9);
            if (h == 1)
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
