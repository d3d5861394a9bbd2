/*
 * Drives a player-controlled 2D fighter. Input calls Left, Right, Thooi, JuMp, ATTACKK, HoiSkil
 * and Skill1 to Skill3, and these only set flags or velocity. Update then advances the timers and
 * ends skills, hurt states and the tap-to-dash window, and Aniim copies the flags to the Animator
 * each frame. Trigger and collision callbacks from the physics step set hurt, die and wall-contact
 * flags and apply knockback, which Update then times out. Health is read and reduced through the
 * static HealthPla class, and Start must run first so the Rigidbody2D and Animator references
 * exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Freeze : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags set by Left or Right and cleared only by Thooi; while set, Update
	/// rewrites horizontal velocity every frame.
	/// </summary>
	bool R;
	bool L;


	/// <summary>
	/// Recomputed each frame by an overlap circle of radius 0.1 at ce against las; it gates JuMp
	/// and Skill1 and resets doubleJump.
	/// </summary>
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	/// <summary>
	/// Set once St exceeds 2, and kept until HetS passes 10 seconds with no skill and no hoi
	/// active; while it is true, Skill2 skips its dash.
	/// </summary>
	public bool SS;
	//skill

	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Seconds of unbroken hoi: Update zeroes it on any frame hoi is false, so SS needs more than 2
	/// continuous seconds of hoi.
	/// </summary>
	public float St;
	//skill humsau
	public float HetS;

	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;
	//hut mau
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;

	private float ht1;
	private float ht2;

    /// <summary>
    /// Tap counter for the double-tap dash: each Left or Right call adds one, and Update either
    /// expires it after b (0.5 s) counted in a, or fires the dash once it reaches two.
    /// </summary>
    private int c;
    private float a = 0.0f;
    private float b = 0.5f;
    //chet
    public bool die;
	public bool chet;
    public bool hoi;
    public bool dinh;

	
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent <Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
	}



	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
        if (St>2f) {
            SS = true;
        }
        if (SS) {
            HetS += Time.deltaTime;
            if (HetS > 10f&&hoi==false&&sk1==false&&sk2==false&&sk3==false) {
                SS = false;
                HetS = 0f;
            }
        }
        //hoi phuc
        if (hoi) {
            // Holding HetS at zero stops SS from expiring during hoi; the extra 2×deltaTime makes
            // the skill timers run three times as fast, so one second of hoi adds 3 to t1.
            HetS = 0f;
            St += Time.deltaTime;
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }else
            St=0;
        // chet is latched here once the shared health value drops below zero; this class never
        // clears it.
        if (HealthPla.Mau<0) {
            chet = true;
        }
        // Aniim runs before ground is re-sampled below, so the Animator gets the previous frame's
        // ground value.
        Aniim();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering is suppressed while hurt, while dinh marks airborne wall contact, or during
		// die, so knockback velocities from the triggers are not overwritten.
		if (hurt==false && dinh==false&&die==false) {
			
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		//jump
		if (ground == true) {
			doubleJump = false;
		}

        //tg att
        if (att==true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}

        //double run
        if (c==1) {
            a += Time.deltaTime;
            if (a > b) { c = 0; a = 0; }
        }else if (c>=2) {
            // The burst lasts one frame at 15×speed in the held direction; on the next frame
            // normal steering sets the speed back while L or R stays held.
            if (L) {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R) {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;c = 0;
        } 

		//skill1
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1)
			{
				
				demSkil1 = 0;
				sk1=false;
			}
		} else {
			demSkil1 = 0;
		}

		//skill2
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1)
			{
				
				demSkil2 = 0;
				sk2=false;
			}
		} else {
			demSkil2 = 0;
		}

		//skill3
		if (sk3 == true) {
			// Skill3 holds speed and jumpHigh at zero every frame it runs. When it ends, it writes
			// back the fixed values 10 and 12, whatever they were before.
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1)
			{
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3=false;
			}
		} else {
			demSkil3 = 0;
		}
		//hut
		if (hurt1 == true) {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

	}
	/// <summary>
	/// Pushes the state flags and the absolute horizontal speed into Animator parameters each
	/// Update.
	/// </summary>
	void Aniim()
    {
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS", SS);

    }
/// Move
	public void Left()
    {
        // Turning and tap counting are refused during Skill2 or Skill3. Facing is kept as the sign
        // of localScale.x, which ATTACKK and SKK2 read.
        if (!sk3&&!sk2)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);

            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
        
    }
	public void Right()
    {
        if (!sk3&&!sk2)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
            
	}
	/// <summary>
	/// Releases both direction flags and stops horizontal motion at once, keeping vertical
	/// velocity.
	/// </summary>
	public void Thooi()
    {
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
    //hoi
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
	/// <summary>
	/// The two ifs exclude each other through ground, so one call gives at most one jump; the air
	/// jump is available once until Update sees ground again.
	/// </summary>
	public void JuMp()
    {
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Update clears att after MaxAttTimer seconds; each call also pushes the body forward at a
	/// quarter of speed in the facing direction.
	/// </summary>
	public void ATTACKK()
    {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Starts only on the ground and never during hurt, hoi, Skill2 or Skill3; t1 restarts from
	/// zero and counts time since use.
	/// </summary>
	public void Skill1()
    {
		if (hurt == false&&sk3==false&&sk2==false&&hoi==false&&ground==true) {
				t1 = 0;
				sk1 = true;
		}
	}
	public void Skill2()
    { 
		
		if (hurt == false&&sk3==false&&sk1==false&&hoi==false) {
				t2 = 0;
				sk2 = true;

            // With SS false, Skill2 also schedules SKK2, which after 0.2 s sets horizontal
            // velocity to 40 toward the facing read at that moment; with SS true there is no dash.
            if (SS == false) { StartCoroutine(SKK2()); }
        }
        }
        IEnumerator SKK2()
        {
            yield return new WaitForSeconds(.2f);

            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(40, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-40, mybody.velocity.y);
            }
        }
	public void Skill3()
    {
		if (hurt == false&&sk1==false&&sk2==false&&hoi==false) {
				t3 = 0;
				sk3 = true;
		}
	}

		
	/// <summary>
	/// Each listed tag starts a hurt state. hurt1 tags lead to per-frame TruMau and hurt2 tags to
	/// TruNhiuMau, each for its timed window, and knockback points away from the other collider's
	/// x.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
    {
		if (col.tag == "danh") {
            GetComponent<AudioSource>().Play();
            hurt = true;
			hurt1 = true;
			// The int form of Random.Range excludes the upper bound, so k is 1 to 8: die and
			// full-speed knockback happen one time in eight, otherwise the push is half speed.
			// Vertical velocity is zeroed either way.
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// These tags always set die; len and xg launch vertically at twice jumpHigh, which is 0
		// during Skill3.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, -jumpHigh*2);
		}
		if (col.tag == "kik") {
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
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed * 2, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed * 2, jumpHigh);
			}
		}

	}
	/// <summary>
	/// Runs every physics step while overlapping, so box and giu keep the hurt flags set, and cau
	/// rerolls its one-in-eight chance and re-applies knockback each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
    {
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}

	}

    /// <summary>
    /// dinh follows whichever contact reported last: a wall while airborne sets it, and any other
    /// contact, or a wall while grounded, clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall"&&ground==false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
