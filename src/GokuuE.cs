/*
 * Drives an AI fighter that picks a target among objects tagged "pla" and acts on its own each
 * frame. Update advances timers and state flags, runs the random action picker Movve after a
 * three-second start delay, turns to face the target and sends the flags to the Animator through
 * Aniim. Skills, the hoi charge state and hurt states are boolean flags, each cleared by its own
 * timer inside Update. Trigger callbacks set hurt flags and knockback velocity by the colliding
 * tag.
 */
using UnityEngine;
using System.Collections;

public class GokuuE : MonoBehaviour {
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
	public bool SS;
	public bool SSS;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float St;
	public float SSt;
	public float HetS;
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool  hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	public float demm;
	public bool hoi;
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	public bool tele;
	float a;
	float b = 1.5f;
	int m;
	// Use this for initialization
	void Start () {		
		demm = 0f;
		// The target index is drawn once here and again only when the list is empty or the chosen
		// object has been destroyed.
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		if (plaa.Length > 1) {
			m = Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent <Animator> ();
	}
	// Update is called once per frame
	void Update () {
		// When the array is empty, the right side of the || is not evaluated, so plaa[m] is never
		// indexed on an empty array.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa [m] == null)) {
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
		// St and SSt only grow inside the hoi branch further down, so a threshold crossed there is
		// acted on in the next frame.
		if (St > 1.5f) {
			SS = true;
		}
		if (SSt > 1.5f) {
			SSS = true;
			SS = false;
			St = 0f;
		}
		if (SS || SSS) {
			HetS +=Time.deltaTime;
			// HetS only passes 10 seconds outside hoi, because hoi resets it every frame.
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3) {
				SS = false;
				SSS = false;
				HetS = 0f;
			}
		}
		if (SSS) {
			SS = false;
		}
		// While hoi lasts, St counts up to SS, and once SS is set SSt counts up to SSS. All three
		// cooldown timers also run three times as fast. Leaving hoi resets St and SSt, so each
		// stage needs more than 1.5 seconds of unbroken hoi.
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0f;
			}
			HetS = 0f;
			if (!SS) {
				St += Time.deltaTime;
			} else {
				St = 0f;
				SSt += Time.deltaTime;
			}
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		} else {
			St = 0f;
			SSt = 0f;
		}
		if (demm < 3f) {
			demm += Time.deltaTime;
		}
		Aniim ();
		if (HealthEne.Mau <= 0f) {
			chet = true;
		}
		// demm caps just past 3, so Movve starts about three seconds after Start and is blocked
		// while hurt, in a skill or in hoi.
		if (!hurt && demm > 3f && !chet && !die && !sk3 && !sk2 && !hoi) {
			Movve ();
		}
		// Movve above runs before this check, so it reads the ground value from the previous
		// frame.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		if (plaa.Length > 0) {
			// A new coroutine starts every frame. Each one sets the scale after 0.5 s, so facing
			// follows the target with half a second of lag. The sign of localScale.x is what Movve
			// and Attackk use as the facing direction.
			if (transform.position.x> plaa [m].transform.position.x) {
				StartCoroutine (XOOay1());
			} else {
				StartCoroutine (XOOay2 ());
			}
		}
		if (ground) {
			doubleJump = false;
		}
		// While hurt or in a skill, sightAtt is not refreshed and keeps its last value.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// While the line of sight holds, Attackk runs every frame and cancels hoi.
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		// tele blocks a second dash in Movve until a exceeds b, which is 1.5 seconds.
		if (tele) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0f;
			}
		}
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				demSkil1 = 0f;
				sk1 = false;
			}
		} else {
			demSkil1 = 0f;
		}
		if (sk2) {
			// The body is made kinematic and stopped for 1.5 s, or 2.5 s under SSS. Afterwards
			// speed and jumpHigh are set to 10 and 12, not to their earlier values.
			mybody.isKinematic = true;
			speed = 0f;
			jumpHigh = 0f;
			demSkil2 += Time.deltaTime;
			if (!SSS) {
				if (demSkil2 > 1.5f) {
					mybody.isKinematic = false;
					speed = 10f;
					jumpHigh = 12f;
					demSkil2 = 0f;
					sk2 = false;
				}
			} else {
				if (demSkil2 > 2.5f) {
					mybody.isKinematic = false;
					speed = 10f;
					jumpHigh = 12f;
					demSkil2 = 0f;
					sk2 = false;
				}
			}

				

		} else {
			demSkil2 = 0f;
		}
		if (sk3) {
		
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2.5f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0f;
				sk3 = false;
			}

		} else {
			demSkil3 = 0f;
		}
		// TruMau is called once per frame for hu1 seconds. Ending the hurt also clears die.
		if (hurt1) {
			hoi = false;
			HealthEne.TruMau ();
			ht1 +=Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0f;
				hurt = false; 
				hurt1 = false;
			}
		} 
		if (hurt2) {
			hoi = false;
			HealthEne.TruNhiuMau ();
			ht2 +=Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0f;
				hurt = false; 
				hurt2 = false;
			}
		} 
	}
	IEnumerator XOOay1(){
		// The skill check runs only when the coroutine starts, not after the wait.
		if (!sk3 && !sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1f);
		}
	}
	IEnumerator XOOay2(){
		if (!sk3 && !sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (4.4f, 4.4f, 1f);
		}		
	}

	void Aniim(){
		myanim.SetBool ("ground",ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed",Mathf.Abs(mybody.velocity.x));
		myanim.SetBool ("SS", SS);
		myanim.SetBool ("SSS", SSS);
	}
	void Movve(){
		// The integer overload excludes the upper bound, so r is 1 to 99. Values 1–10 walk, 11–14
		// stop when grounded, 50–60 dash at five times speed, and 20, 30, 40, 80 and 83 each
		// trigger one action. Any other value leaves the velocity unchanged.
		int r = Random.Range (1, 100);
		if (!hurt) {
			if (r >= 1 && r <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);

				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);

				}

			}
			if (r >= 50 && r <= 60 && !tele) {
				if (transform.localScale.x >0f) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);

				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);

				}
				tele = true;



			}
			if (r > 10 && r < 15 && ground) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				
			}
			if (r == 80) {
				Jumpp ();
			}

			
			if (r == 83 && !att) {
				HoiSkil ();
			}
			if (r == 20 && t1>=max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (r == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (r == 40 && t3 >= max3) {
				Skill3 ();
			}
		}
	}
	public void HoiSkil(){
		// The float overload gives a hoi length from 1 to 3.5 seconds.
		hho = Random.Range (1f, 3.5f);
		hoi = true;
	}
	public void Jumpp(){
		// On the ground doubleJump was cleared by Update, so both branches run: the same velocity
		// is set twice and the air jump is used up. In the air with doubleJump false, only the
		// second branch gives one more jump.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0f) {
			// Moves forward at a quarter of speed, in the direction of the scale sign.
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}

	}
	public void Skill1(){
		if (!hurt && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0f;
			sk1 = true;
		}

	}
	public void Skill2(){
		// Skills 1 to 3 each need ground and no hurt, hoi or other active skill. Each one resets
		// only its own cooldown timer.
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0f;
			sk2 = true;
			if (SS) {
				if (plaa.Length > 0 && plaa [m] != null) {
					// A max distance of 1000 reaches the target in one step for any closer target,
					// so under SS the body jumps straight to the target.
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (plaa [m].transform.position.x, plaa [m].transform.position.y, transform.position.z), 1000);
				}
			}
		}
	}

	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		// Moves straight to y = 3, keeping x and z, 0.2 s after touching a "pla" trigger.
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 3f, transform.position.z), 1000);
	}
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0f;
			sk3 = true;
		}
	}
    void OnTriggerEnter2D (Collider2D col){
		if (col.tag == "pla") {
			StartCoroutine (SKK2 ());
		}
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) gives 1 to 8, so there is a 1 in 8 chance of die with knockback
			// at full speed away from the collider. Otherwise the knockback is at half speed.
			int pr = Random.Range (1, 9);
			if (pr == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int pr = Random.Range (1, 9);
			if (pr == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}


		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int pr = Random.Range (1, 9);
			if (pr == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}


		}
		// These tags always set die. Most of them also set a fixed knockback, for example "len"
		// sends the body up at twice jumpHigh and "pun" sideways at twice speed.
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
			mybody.velocity = new Vector2 (0f, jumpHigh*2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0f, -jumpHigh*2);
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
	/// <summary>
	/// Staying inside these triggers renews the hurt flags every physics step. For "cau" the 1 in 8
	/// die roll is repeated each step, so a long contact almost surely ends in die.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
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
			int pr = Random.Range (1, 9);
			if (pr == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0f);
				}
			}


		}
	}
}
