/*
 * Controls a player character through calls from Control37: the public methods only set flags or
 * velocities, and Update turns those flags into movement, dashes, skill durations, cooldown timers
 * and hurt recovery each frame. Trigger and collision callbacks set the hurt, hurt1, hurt2, die
 * and dinh flags and apply knockback, which Update then times out while calling HealthPla. Aniim
 * copies the flags to the Animator every frame, so the animation shows whatever state the other
 * methods leave.
 */
using UnityEngine;

public class Gintokii : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;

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
	public bool hoi;
	public bool dinh;

	/// <summary>
	/// c counts Left and Right presses inside the double-tap window, and a measures that window
	/// against b (0.5 seconds).
	/// </summary>
	int c;
	float a = 0;
	float b = 0.5f;

	// Use this for initialization
	void Start() {
		t1 = 0;
		t2 = 0;
		t3 = 0;

		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update() {

		// Cooldown timers grow without bound until Skill1, Skill2 or Skill3 resets them. While hoi
		// is set they grow three times as fast: at a deltaTime of 0.02, each gains 0.06 per frame.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		if (HealthPla.Mau < 0) {
			chet = true;
		}

		// Runs before the ground check below, so the Animator receives the previous frame's ground
		// value.
		Aniim();

		// OverlapCircle returns a collider or null, so ground is true when any collider on las
		// lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

		// L and R stay set until Thooi clears them; if both are set, R is applied last and wins.
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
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

		// Double-tap dash: one press opens a 0.5-second window, and a second press inside it makes
		// c 2. That gives one frame at 15 times speed (150 with speed 10), after which the
		// steering above sets the velocity back to speed.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L) {
				mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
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

		// Skills 2 and 3 freeze movement and jumping by zeroing speed and jumpHigh, then set them
		// to 10 and 12 when the skill ends, whatever they held before.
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

		// HealthPla.TruMau is called every frame until ht1 passes hu1. At that point hurt and die
		// are cleared, even if hurt2 is still running; hurt2 below does the same with TruNhiuMau
		// and hu2.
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
	/// Blocked entirely during skill 3. c only counts while the character can act, so presses made
	/// while hurt or dead cannot trigger a dash.
	/// </summary>
	public void Left() {
		if (!sk3) {
			transform.localScale = new Vector3(-4.4f, 4.4f, 1.0f);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
	public void Right() {
		if (!sk3) {
			transform.localScale = new Vector3(4.4f, 4.4f, 1.0f);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}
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
	/// The first jump comes from the ground and a second is allowed once in the air; Update clears
	/// doubleJump when ground returns.
	/// </summary>
	public void JuMp() {
		if (ground) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// att stays set for MaxAttTimer seconds. The sign of the scale gives the facing direction for
	/// a push at a quarter of speed.
	/// </summary>
	public void ATTACKK() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// The three skills exclude each other and need the character grounded, unhurt and not in hoi.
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
	/// Each tag picks hurt1 or hurt2 and pushes the body away from the collider's x.
	/// Random.Range(1, 9) yields 1 to 8, so die is set one time in eight with full-speed knockback,
	/// otherwise half speed. Knockback scales with speed, which is 0 during skills 2 and 3, so
	/// those hits give no horizontal push.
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
		// Launch tags: bay and kik throw the body up and away, pun does so at double horizontal
		// speed, and len and xg send it straight up or down at twice jumpHigh.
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
	/// Runs every physics step while overlapping, so these flags keep being set again and cau rolls
	/// its one-in-eight die chance again on each step; giu keeps the light hurt going without
	/// knockback.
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

	/// <summary>
	/// dinh stops steering in Update and is set only while touching a wall in the air; with several
	/// contacts in one step, the last callback decides.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
