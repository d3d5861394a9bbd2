/*
 * Runs a computer-controlled fighter with the player's skill, hurt and animation logic, driven by
 * timers and dice instead of input. Start and Update pick a random object tagged ene as the
 * target, and pick again when the list is empty or the target is destroyed. Each frame it turns
 * toward the target after a delay and attacks when a line cast hits the mas layers. After a
 * three-second start delay, Movve rolls a random action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TsunaaP : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public GameObject[] plaa;

	public float speed;
	public float jumpHigh;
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
	float ht1;
	float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// demm counts up to 3 seconds from Start, and movement decisions wait for it.
	/// </summary>
	public float demm;
	public bool hoi;
	/// <summary>
	/// Hoii times the current hoi against hho, a random length chosen in HoiSkil.
	/// </summary>
	public float Hoii;
	float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	float a = 0;
	int m;

	// Use this for initialization
	void Start() {
		demm = 0;

		plaa = GameObject.FindGameObjectsWithTag("ene");
		if (plaa.Length > 1) {
			// Integer Random.Range excludes the upper bound, so m is a valid index.
			m = Random.Range(0, plaa.Length);
		} else {
			m = 0;
		}

		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	float b = 1.5f; //Khoảng thời gian giữa 2 lần teleport

	// Update is called once per frame
	void Update() {

		// Unity reports a destroyed target as null, which starts a fresh search; if no ene objects
		// remain, the facing code below is skipped by its Length checks.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null) {
			plaa = GameObject.FindGameObjectsWithTag("ene");
			if (plaa.Length > 1) {
				m = Random.Range(0, plaa.Length);
			} else {
				m = 0;
			}
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// hoi ends on its own after hho seconds; while it lasts, the cooldowns rise three times as
		// fast.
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

		if (demm < 3f) {
			demm += Time.deltaTime;
		}

		Aniim();

		// Unlike the player script, a health of exactly zero also sets chet.
		if (HealthPla.Mau <= 0) {
			chet = true;
		}

		// Skill 1 does not block Movve, but hurt, death, skills 2 and 3 and hoi do.
		if (!hurt && demm > 3f && !chet && !die && !sk3 && !sk2 && !hoi) {
			Movve();
		}

		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

		// A new coroutine starts every frame, and each one flips the scale 0.5 seconds later.
		// Facing therefore follows where the target was half a second earlier; sk3 is checked only
		// when each coroutine starts.
		if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {
			StartCoroutine(XOOay1());
		} else if (plaa.Length > 0) {
			StartCoroutine(XOOay2());
		}

		if (ground) {
			doubleJump = false;
		}

		// sightAtt is refreshed only while unhurt and outside skills; otherwise it keeps its last
		// value, so attacks continue.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}

		// Attacking lasts exactly as long as the line hits something, and it cancels hoi.
		if (sightAtt) {
			Attackk();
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

		// Skill 1 lasts 1.5 seconds here; skills 2 and 3 keep the player's 1 and 3 seconds and the
		// reset to speed 10 and jumpHigh 12.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}

		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}

		if (sk3) {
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

		if (hurt1) {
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

		if (hurt2) {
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

	IEnumerator XOOay1() {
		if (!sk3) {
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3(-4.4f, 4.4f, 1.0f);
		}
	}
	IEnumerator XOOay2() {
		if (!sk3) {
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3(4.4f, 4.4f, 1.0f);
		}
	}

	void Aniim() {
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
	/// Called once per frame, so each outcome is a per-frame chance over rand in 1 to 99. A roll of
	/// 1 to 10 walks forward (about 6 times a second at 60 frames), 50 to 60 dashes at 5 times
	/// speed when tele is clear, and 11 to 14 stops when grounded. A roll of 80 jumps and 83 starts
	/// hoi, while 20, 30 and 40 start the skills once the cooldowns reach max1, max2 and max3.
	/// </summary>
	void Movve() {
		int rand = Random.Range(1, 100);
		if (!hurt) {
			if (rand >= 1 && rand <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2(speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if (rand >= 50 && rand <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
				}
				tele = true;
			}
			if (rand > 10 && rand < 15 && ground) {
				mybody.velocity = new Vector2(0, mybody.velocity.y);
			}
			if (rand == 80) {
				Jumpp();
			}
			if (rand == 83 && !att) {
				HoiSkil();
			}
			if (rand == 20 && t1 >= max1) {
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if (rand == 30 && t2 >= max2) {
				Skill2();
			}
			if (rand == 40 && t3 >= max3) {
				Skill3();
			}
		}
	}

	public void HoiSkil() {
		// Float Random.Range includes both ends, so hoi lasts between 1 and 3.5 seconds.
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// The second branch does not test ground, so a grounded jump also sets doubleJump, which
	/// Update clears again while grounded.
	/// </summary>
	public void Jumpp() {
		if (ground) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// Update calls this every frame the line cast hits, pushing forward at a quarter of speed.
	/// </summary>
	public void Attackk() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// The same exclusion rules as the player apply: grounded, unhurt, not in hoi, and no other
	/// skill active.
	/// </summary>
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

	/// <summary>
	/// Hits follow the player's rules: one in eight sets die with full-speed knockback away from
	/// the collider, and the rest use half speed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int die1 = Random.Range(1, 9);
			if (die1 == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, 0);
				} else {
					mybody.velocity = new Vector2(-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2, 0);
				} else {
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int die1 = Random.Range(1, 9);
			if (die1 == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, 0);
				} else {
					mybody.velocity = new Vector2(-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2, 0);
				} else {
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int die1 = Random.Range(1, 9);
			if (die1 == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, 0);
				} else {
					mybody.velocity = new Vector2(-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2, 0);
				} else {
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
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
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, jumpHigh * 2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, -jumpHigh * 2);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2(speed * 2, jumpHigh);
			} else {
				mybody.velocity = new Vector2(-speed * 2, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Repeats every physics step while overlapping, keeping box, giu and cau hits active and
	/// rolling cau's die chance again each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col) {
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
			int die1 = Random.Range(1, 9);
			if (die1 == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed, 0);
				} else {
					mybody.velocity = new Vector2(-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2(speed / 2, 0);
				} else {
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
	}
}
