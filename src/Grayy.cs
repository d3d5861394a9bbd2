/*
 * Drives a player-controlled fighter. Its public methods (Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1–3 and the hoi toggles) are called from outside and only set flags or velocity, and Update
 * turns those flags into movement, timed skills and hurt states each frame. Trigger and collision
 * callbacks set the hurt, die and dinh flags, which Update counts down and which block movement.
 * Aniim copies the flags to the Animator every frame, and the static HealthPla is drained while a
 * hurt state lasts.
 */
using UnityEngine;

public class Grayy : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;

	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Held-direction flags set by Left and Right and cleared together by Thooi. Update applies
	/// them as horizontal velocity every frame.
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

	/// <summary>
	/// A skill starts only through its Skill method and only when the other two skills are off.
	/// Update clears it after a fixed time: 1.5 s for sk1, 1 s for sk2 and sk3.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;

	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Seconds since each skill last started. Skill1–3 reset them to zero, and Update advances them
	/// three times as fast while hoi is set.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	/// <summary>
	/// hurt1 and hurt2 choose which health drain Update applies. hu1 and hu2 set how long each
	/// lasts, and ht1 and ht2 measure that time.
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
	public bool hoi;
	public bool dinh;

	/// <summary>
	/// Tap counter for the double-tap dash. Left and Right each add one; Update either lets a
	/// single tap expire after b seconds, tracked in a, or dashes on the second tap.
	/// </summary>
	private int c;
	private float a;
	float b = 0.5f;




	// Use this for initialization
	void Start () {
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// While hoi is set, the skill timers gain an extra two times deltaTime, so they run at
		// triple speed.
		if (hoi) {
			t1 += 2f*Time.deltaTime;
			t2 += 2f*Time.deltaTime;
			t3 += 2f*Time.deltaTime;
		}
		if(HealthPla.Mau<0) {
			chet = true;
		}
		// Aniim runs before the ground check, so the Animator receives the ground value from the
		// previous frame.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Held input moves the body only when it is not hurt, not knocked down and not pinned to a
		// wall in the air. Otherwise physics keeps the current horizontal speed.
		if (!hurt && !dinh && !die) {

			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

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
		// Example: Left sets c to 1. If Left or Right is called again within 0.5 s, c reaches 2,
		// and this branch sets horizontal speed to 15 times speed in the held direction,
		// overriding the normal move set above, then resets the counter. After 0.5 s without a
		// second tap, c returns to 0.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >=2) {
			if (L) {
				mybody.velocity = new Vector2 (-15f*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15f*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0f;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			demSkil2 += Time.deltaTime;
			// A maxDistance of 100 moves the body straight to y = -3.8 in one step whenever it is
			// within 100 units, and holds it there for the whole skill.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, (-3.8f), transform.position.z), 100);
			if (demSkil2 > 1f) {
				demSkil2 = 0f;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, (-3.8f), transform.position.z), 100);
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1f) {
				demSkil3 = 0f;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// HealthPla.TruMau is called every frame while hurt1 lasts, so the total drain depends on
		// frame count and hu1. Ending the state also clears die and hurt, which re-enables
		// movement.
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
	/// Pushes the state flags and the absolute horizontal speed into Animator parameters. The
	/// parameter names must match the Animator controller.
	/// </summary>
	void Aniim () {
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
	public void Left() {
		// Facing and held direction do not change during skill 2. The dash tap counts only while
		// the fighter is able to act.
		if (!sk2) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1f);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
					
		}
	}
	public void Right() {
		if (!sk2) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1f);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}

		} 
	}
	/// <summary>
	/// Releases both directions and stops horizontal motion at once, keeping vertical speed.
	/// </summary>
	public void Thooi() {
		R = false;
		L = false;
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	public void HoiSkil() {
		hoi = true;
	}
	public void ThoiHoi() {
		hoi = false;
	}
	/// <summary>
	/// The first branch jumps from the ground. The second allows one extra jump in the air, and
	/// doubleJump stays set until Update sees ground again.
	/// </summary>
	public void JuMp() {
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		} if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK() {
		att = true;
		// Lunges at a quarter of speed in the facing direction, read from the sign of the x scale
		// set by Left and Right.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4f, mybody.velocity.y);
		}
		else {
			mybody.velocity = new Vector2 (-speed/4f, mybody.velocity.y);
		}
	
	}
	public void Skill1() {
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
		}

	}
	public void Skill2() {
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3() {
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// The int overload excludes the upper bound, so h is 1 to 8 and a knockdown happens
			// one time in eight. A knockdown pushes away from the collider at full speed,
			// otherwise at half speed; vertical speed is zeroed in both cases.
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2f, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2f, 0);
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
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2f, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2f, 0);
				}

			}
		}
		if (col.tag == "cau") {

			hurt = true;
			hurt2 = true;
			int h = Random.Range(1, 9);
			if(h==1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2f,0);
				} else {
					mybody.velocity = new Vector2 (-speed/2f, 0);
				}
		
			}
			
		}
		// These tags always knock down. box gives no push, bay, kik and pun push away and upward
		// (pun at double speed), and len and xg throw straight up or down at twice jumpHigh.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x>col.transform.position.x ) {
				mybody.velocity = new Vector2(speed, jumpHigh); 
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh*2f);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,-jumpHigh*2f);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x>col.transform.position.x ) {
				mybody.velocity = new Vector2(speed, jumpHigh); 
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}

		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x>col.transform.position.x ) {
				mybody.velocity = new Vector2(speed*2f, jumpHigh); 
			} else {
				mybody.velocity = new Vector2 (-speed*2f, jumpHigh);
			}
		}
		}


	/// <summary>
	/// Stay callbacks repeat every physics step while overlapping. So box, giu and cau keep the
	/// hurt flags set for as long as the overlap lasts, restarting the drain right after each one
	/// ends.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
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
			int h = Random.Range(1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}

			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2f, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2f, 0);
				}
			}
		}
		}
	/// <summary>
	/// dinh is true only while touching a wall in the air. Any other stay contact, or leaving a
	/// wall, clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		} 
	} void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		} 
	}
}
