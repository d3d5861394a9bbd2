/*
 * Runs a computer-controlled fighter that has the same combat states as the player version but
 * chooses its own actions. Start and Update pick a random target among objects tagged pla and pick
 * again when the list is empty or the chosen one is destroyed. Each frame, a delayed coroutine
 * turns the fighter to face that target. After a three-second start delay, Movve rolls a random
 * number each frame to walk, stop, dash, jump, rest or use a skill, while a line cast toward the
 * front triggers attacks. Hit callbacks set hurt and knockdown flags, which Update counts down
 * while draining the static HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrayyE : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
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
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;

	/// <summary>
	/// Start-up delay timer. It counts up to 3 s, and Movve only runs once it has passed 3.
	/// </summary>
	public float demm;
	public bool hoi;
	/// <summary>
	/// hoi lasts a random hho seconds chosen by HoiSkil. Hoii measures how long it has run and is
	/// zeroed whenever hoi is off.
	/// </summary>
	public float Hoii;
	private float hho;
	/// <summary>
	/// Index into plaa of the current target.
	/// </summary>
	private int m;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// Dash cooldown. It is set by each dash roll and cleared after b seconds, tracked in a.
	/// </summary>
	public bool tele;
	private float a;
	float b = 1.5f;




	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		// The int overload excludes the upper bound, so m is always a valid index.
		if (plaa.Length > 1) {
			m = Random.Range (0, plaa.Length);
		} else {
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
		// A destroyed Unity object compares equal to null, so losing the target triggers a fresh
		// search. With no tagged objects, plaa stays empty, the search repeats every frame and the
		// facing code below is skipped.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null)) {
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if (plaa.Length > 1) {
				m = Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// While resting, the skill timers run at triple speed until Hoii reaches hho.
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2f*Time.deltaTime;
			t2 += 2f*Time.deltaTime;
			t3 += 2f*Time.deltaTime;
		} else {
			Hoii = 0;
		}
		if (demm < 3f) {
			demm += Time.deltaTime;
		}
		Aniim ();
		if(HealthEne.Mau <= 0) {
			chet = true;
		}
		// Random actions wait for the start delay and stop while hurt, knocked down, defeated,
		// resting or using skill 1 or 2. Skill 3 does not block them.
		if (!hurt && demm>3f && !chet &&!die && !sk1 && !sk2 && !hoi) {
			Movve ();
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A new coroutine starts every frame, and each one turns the fighter after 0.5 s, so
		// facing follows where the target was half a second earlier.
		if (plaa.Length > 0) {
			if(transform.position.x > plaa[m].transform.position.x) {
				StartCoroutine(XOOay1 ());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}

		if (ground) {
			doubleJump = false;
		}
		// The sight line is refreshed only when not hurt and no skill is active. Otherwise it
		// keeps its last result, so attacks can continue.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red); 
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// While something on the mas layers crosses the line, Attackk runs every frame and cancels
		// resting.
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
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
			// A maxDistance of 100 snaps the body to y = -3.8 in one step and holds it there while
			// the skill lasts.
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
		// HealthEne.TruMau runs every frame while hurt1 lasts. Clearing it after hu1 seconds also
		// clears die and hurt.
		if (hurt1) {
			hoi = false;
			HealthEne.TruMau ();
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
			HealthEne.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	IEnumerator XOOay1 () {
		// sk2 is checked when the coroutine starts, not after the wait, so a turn can still land
		// during skill 2 if the coroutine began before the skill.
		if (!sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1f);
		}
	}
	IEnumerator XOOay2 () {
		if (!sk2) {
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3 (4.4f, 4.4f, 1f);
		}
	}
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
	/// <summary>
	/// One roll per frame, with c from 1 to 99. 1–10 walks in the facing direction, 11–14 stops
	/// when grounded, and 20, 30 and 40 try skills 1–3 once t1–t3 reach max1–max3. 50–60 dashes at
	/// five times speed, 80 jumps, and 83 starts resting unless attacking; other values do nothing.
	/// At 60 frames a second, a walk roll comes about six times a second.
	/// </summary>
	void Movve() {
		int c = Random.Range (1,100);
		if (!hurt) {
			if (c >= 1 && c <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
					
			}
			if (c >= 50 && c <= 60) {
				if (!tele) {
					if (transform.localScale.x > 0) {
						mybody.velocity = new Vector2 (5f*speed, mybody.velocity.y);
					} else {
						mybody.velocity = new Vector2 (-5f*speed, mybody.velocity.y);
					}	
				}	
				// tele is set even when the dash was skipped, and a is not reset. So at most one
				// dash happens per 1.5 s cooldown.
				tele = true;
			} if (c > 10 && c < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			} if (c == 80) {
				Jumpp ();
			} if (c == 83) {
				if (!att) {
					HoiSkil ();
				}
			} if (c == 20 && t1 >= max1   ) {
	 			mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			} if (c == 30 && t2 >= max2) {
				Skill2 ();
			} if (c == 40 && t3 >= max3 ) {
				Skill3 ();
			}
		}

	}
	public void HoiSkil() {
		 // The float overload includes both ends, so resting lasts between 1 and 3.5 s.
		 hho = Random.Range (1, 3.5f);
		hoi = true;
	}
	public void Jumpp() { 
	 	// On the ground both branches run, so doubleJump is set as well. Update clears it on every
	 	// grounded frame.
	 	if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}   if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk() {
		att = true;
		// Lunges at a quarter of speed toward the facing direction given by the x scale.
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
		if (!hurt && !sk3 && !sk1 && !hoi && ground ) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3() {
		if (!hurt && !sk1 && !sk2 && !hoi && ground ) {
			t3 = 0;
			sk3 = true;
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// h runs from 1 to 8, so one hit in eight knocks down and pushes away at full speed,
			// and the rest push away at half speed. Vertical speed is zeroed either way.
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
		}	if (col.tag == "bay") {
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
	/// Stay fires each physics step while overlapping, so these tags keep the hurt flags set and
	/// restart the drain as soon as a hurt state ends. cau also re-rolls its knockdown each step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
		if (col.tag == "box") { 
			hurt = true;
			hurt2 = true;
			die = true;
		} if (col.tag == "giu") {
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
}
