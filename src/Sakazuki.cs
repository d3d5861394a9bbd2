/*
 * Controls a 2D player character. The public methods are meant to be called from input: they set
 * direction, jump, attack, skill and hoi flags, and some set the velocity directly. Update turns
 * those flags into movement, a double-tap dash, timed skill and attack states and repeated health
 * deductions through HealthPla. The trigger and collision callbacks set hurt, die and dinh from
 * the other object's tag and push the body away from it. Each frame the flags are copied into
 * Animator parameters, so the animations follow the same booleans.
 */
using UnityEngine.UI;
using UnityEngine;

public class Sakazuki : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Set by Left or Right and cleared only by Thooi, so movement keeps going until Thooi is
	/// called.
	/// </summary>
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
	/// <summary>
	/// Elapsed time of the current hurt1 or hurt2 state, compared against hu1 and hu2.
	/// </summary>
	float ht1;
	float ht2;
	public bool die;
    public bool chet;
	public bool hoi;
    public bool dinh;
    /// <summary>
    /// Counts Left and Right presses for the dash check in Update. a times the gap after the first
    /// press, and b is the 0.5 second window.
    /// </summary>
    int c;
	float a;
	float b = 0.5f;
    // Use this for initialization

    void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;
		// Every other method uses these cached components, so they must be set here before input
		// or physics callbacks arrive.
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();

    }
    
    // Update is called once per frame
    void Update () {
        // The timers t1 to t3 restart from zero when their skill starts. While hoi is set they
        // advance three times as fast, at one from here plus two below.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

	if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
	}

		if (HealthPla.Mau < 0) {
			chet = true;
		}
	    // Called before ground is updated, so the Animator gets the previous frame's ground value.
	    Aniim ();
			ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
			// Horizontal input is ignored while hurt, while pressed against a wall in the air
			// (dinh) or while die is set. When L and R are both set, R wins because it is assigned
			// last.
			if (!hurt && !dinh && !die) {
				if (L) {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				} 
				if (R) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				}
			}
			// Landing makes the air jump in JuMp available again.
			if (ground) {
				doubleJump = false;
			}
			if (att) {
				attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
					attTimer = 0;
					att = false;
				}
			}
		// A second press within 0.5 s causes a dash. For example, Left at 0 s makes c 1, and Left
		// again at 0.3 s makes c 2, so this frame sets x velocity to -15*speed, which is -150 when
		// speed is 10. If the second press comes after 0.5 s, c has already been reset to 0 and
		// the press counts as a new first press.
		if (c==1){
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		}else if (c>=2) {
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

				if (sk1) {
					demSkil1 += Time.deltaTime;
					if (demSkil1 > 1f) {
						demSkil1 = 0;
						sk1 = false;
					}
				} else {
			demSkil1 = 0;
		}

				// Skill 2 freezes movement and jumping for just over 2 s. It then sets speed and
				// jumpHigh to 10 and 12, whatever they were before.
				if (sk2) {
				speed = 0;
				jumpHigh = 0;
					demSkil2 += Time.deltaTime;
					if (demSkil2 > 2f) {
					speed = 10;
					jumpHigh = 12;
						demSkil2 = 0;
						sk2 = false;
					}
				} else {
			demSkil2 = 0;
		}

				if (sk3) {
				// A maximum step of 1000 puts the body at y -3.8 in one frame, and this repeats
				// every frame while sk3 is set.
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,-3.8f,transform.position.z),1000);
				speed = 0;
				jumpHigh = 0;
					demSkil3 += Time.deltaTime;
					if (demSkil3 > 3f) {
					speed = 10;
					jumpHigh = 12;
						demSkil3 = 0;
						sk3 = false;
					}
				} else {
			demSkil3 = 0;
		}



		// HealthPla.TruMau runs once per frame for the whole hu1 window, so the total health lost
		// depends on frame count. Ending the window also clears die and hurt.
		if (hurt1) {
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

		if (hurt2) {

			hoi = false;
			HealthPla.TruNhiuMau ();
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
	/// The parameter names must match those defined in the Animator controller. speed is sent as an
	/// absolute value, so it is the same for either facing.
	/// </summary>
	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}

	public void Left(){
        // The sign of the x scale sets the facing direction that ATTACKK reads.
        transform.localScale = new Vector3(-3.5f, 3.5f, 1);
		L = true;
			if (!hurt && !die && !chet) {
			c++;
		}
	}
	public void Right(){
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
		R = true;
		if (!hurt && !die && !chet) {
			c++;
		}
	}
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil(){
		hoi = true;
	}

	public void ThoiHoi(){
		hoi = false;
	}

	/// <summary>
	/// Both checks read ground, which the first branch does not change. So a grounded jump never
	/// also uses the air jump, and only one air jump is allowed until Update sees the body grounded
	/// again.
	/// </summary>
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void ATTACKK(){
		att = true;
        // The attack nudges the body forward at a quarter of speed, in the facing direction taken
        // from the scale set by Left or Right.
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
	}

	public void Skill1(){
				// A skill starts only on the ground, when not hurt and when neither of the other
				// two skills is active.
				if (ground && !hurt && !sk3 && !sk2) {
						t1 = 0;
						sk1 = true;
				}
		}

	public void Skill2(){
				if (ground && !hurt && !sk3 && !sk1) {
						t2 = 0;
						sk2 = true;
				}
		}

	public void Skill3(){
				if (ground && !hurt && !sk1 && !sk2) {
						t3 = 0;
						sk3 = true;
				}
		}


	void OnTriggerEnter2D(Collider2D col){

		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play ();
			hurt = true;
			hurt1 = true;
			// The int overload of Random.Range excludes the upper bound, so h is from 1 to 8 and
			// die is set one time in eight. Either way the body is pushed horizontally away from
			// the other object, and vertical velocity is zeroed. When die is set the push is full
			// speed, otherwise half speed.
			int h = Random.Range (1, 9);
			if ( h== 1) {
				die = true;
				
				if (transform.position.x > col.transform.position.x) {

					mybody.velocity = new Vector2 (speed, 0);
				} else {mybody.velocity = new Vector2 (-speed, 0);

				} 



			} else {

				if (transform.position.x > col.transform.position.x) {
	
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {mybody.velocity = new Vector2 (-speed/2, 0);

				} 
			}
		}

		if (col.tag == "da") {
				hurt = true;
				hurt1 = true;
				int h = Random.Range (1, 9);
				if (h == 1) {
						die = true;
				
						if (transform.position.x > col.transform.position.x) {

								mybody.velocity = new Vector2 (speed, 0);
						} else {
								mybody.velocity = new Vector2 (-speed, 0);

						} 

				

				} else {

						if (transform.position.x > col.transform.position.x) {

								mybody.velocity = new Vector2 (speed / 2, 0);
						} else {
								mybody.velocity = new Vector2 (-speed / 2, 0);

						} 
				}
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {

					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);

				} 

			} else {

				if (transform.position.x > col.transform.position.x) {

					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);

				} 
			}
		}


		// Sets hurt2 and die without changing velocity.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			  die = true;
		}

		// Pushes the body away and upward at the same time.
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


		// Launches the body straight up at twice jumpHigh, and xg below drives it down at the same
		// rate.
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
			if (transform.position.x > col.transform.position.x) {

				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);

			} 
		}


		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			  die = true;
			if (transform.position.x > col.transform.position.x) {

				mybody.velocity = new Vector2 (speed*2, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed*2, jumpHigh);

			} 
		}
    }

    void OnTriggerStay2D(Collider2D col)
    {

		// Sets the flags again on every physics step while overlapping, so the hurt state cannot
		// time out while inside.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}

		if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;

				}


		// Rolls the 1-in-8 die chance on every physics step spent inside, so staying longer makes
		// die more likely.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {

					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);

				} 

			} else {

				if (transform.position.x > col.transform.position.x) {

					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);

				} 
			}
		}
    }
    void OnCollisionStay2D(Collision2D col)
    {
        // Any other contact, or touching a wall while grounded, clears dinh. With several
        // contacts, the last callback in a step decides its value.
        if (col.gameObject.tag == "wall" && ground == false)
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
        // Leaving the wall frees horizontal movement even if the body is still airborne.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
