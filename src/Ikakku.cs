/*
 * Drives a 2D player character: public input methods set direction, jump, attack and skill flags,
 * and Update turns those flags into velocity, runs the timers that clear them, and calls Aniim to
 * pass them to the Animator. Trigger callbacks set hurt flags by collider tag, and Update then
 * calls HealthPla.TruMau or TruNhiuMau every frame while those flags stay set. Start must run
 * first, because Update and every input method use the cached Rigidbody2D and Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ikakku : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Left and Right set these, and only Thooi clears them. If both are true, Update assigns
	/// Right's velocity second, so Right wins.
	/// </summary>
	bool R,L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer, MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1,t2,t3;
	public float max1, max2, max3;
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet, hoi;
	public bool dinh;
	/// <summary>
	/// c counts direction presses, a is the time since the first press, and b is the 0.5 s window
	/// for a double tap.
	/// </summary>
	int c;
	float a;
	float b =0.5f;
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
		// With hoi set, these counters advance at three times real time.
		if (hoi == true) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		// Once set, nothing in this class clears chet.
		if(HealthPla.Mau <0) chet = true;
		// Aniim runs before the ground check, so the Animator gets the previous frame's ground
		// value.
		Aniim ();
		ground = Physics2D.OverlapCircle (ce.transform.position,0.1f, las);
		// Held input is ignored while hurt, while airborne against a wall (dinh), or while die is
		// set.
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground == true) {
			doubleJump = false;
		}
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false; 
			}
		}
		// Example: pressing Left at 0 s makes c 1. Pressing again before a passes 0.5 s makes c 2,
		// which sets velocity to 15*speed for one frame and then resets. If no second press comes,
		// c drops back to 0 after 0.5 s.
		if (c != 0) {
			if (c == 1) {
				a += Time.deltaTime;
				if (a > b) {
					c = 0; 
					a = 0;
				}
			} else if (c >= 2) {
				if (L == true) {
					mybody.velocity = new Vector2 (- 15*speed, mybody.velocity.y);
				}
				if (R == true) {
					mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
				}
				a = 0;
				c = 0;
			}
		}
		// Skill durations are fixed at 1.5 s, 1 s and 2 s. The else branches zero each counter
		// whenever its flag is off.
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else
			demSkil1 = 0;
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			// A max step of 100 snaps y to -3.8 every frame of skill 2 if it is within 100 units.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, -3.8f, transform.position.z), 100f);
			if (demSkil2 > 1f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else
			demSkil2 = 0;
		if (sk3 == true) {
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2f) {
				demSkil3 = 0;
				sk3 = false;
			}
		} else
			demSkil3 = 0;
		// TruMau is called once per frame until ht1 exceeds hu1, so total damage depends on frame
		// rate. Recovery clears die as well as hurt.
		if (hurt1 == true) {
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
		// When hurt1 and hurt2 are both set, whichever timer finishes first clears hurt for both.
		if (hurt2 == true) {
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
	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	/// <summary>
	/// The sign of localScale.x records facing, and ATTACKK reads it to choose its lunge direction.
	/// </summary>
	public void Left()
	{
		this.transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		L = true;
		if(hurt == false && die == false && chet ==false) c += 1;
	}
	public void Right()
	{
		this.transform.localScale = new Vector3 (4.4f, 4.4f, 1);
		R = true;
		if(hurt == false && die == false && chet ==false) c += 1;
	}
	public void Thooi()
	{
		R = false;
		L = false;
		// Only horizontal velocity is zeroed, so a jump or fall keeps going.
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil()
	{
		hoi = true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	public void JuMp()
	{
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// This check runs after the grounded branch, so on the ground only the first jump applies.
		// In the air the second jump is spent until Update sees ground again.
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK()
	{
		att = true;
		if (this.transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (- speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// The skills exclude each other and require standing on the ground, not hurt and not in hoi.
	/// </summary>
	public void Skill1()
	{
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground==true) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
			t3 = 0;
			sk3 = true;
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Random.Range with ints returns 1 to 8, so there is a 1 in 8 chance of die with
		// full-speed knockback; otherwise knockback is half speed. Knockback always points away
		// from the collider on x. Only this tag plays the AudioSource.
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int z = Random.Range (1, 9);
			if (z == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else mybody.velocity = new Vector2 (- speed, 0);
			} else {
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else mybody.velocity = new Vector2 (- speed/2, 0);
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int u = Random.Range (1, 9);
			if (u == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else mybody.velocity = new Vector2 (- speed, 0);
			} else {
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else mybody.velocity = new Vector2 (- speed/2, 0);
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int y = Random.Range (1, 9);
			if (y == 1) {
				die = true;
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else mybody.velocity = new Vector2 (- speed, 0);
			} else {
				if (this.transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else mybody.velocity = new Vector2 (- speed/2, 0);
			}
		}
		// These tags always set die, with no random roll.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else mybody.velocity = new Vector2 (- speed, jumpHigh);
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
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else mybody.velocity = new Vector2 (- speed, jumpHigh);
		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed*2, jumpHigh);
			} else mybody.velocity = new Vector2 (- speed*2, jumpHigh);
		}

	}
	/// <summary>
	/// This repeats on every physics step while overlapping, so "cau" rolls its 1 in 8 die chance
	/// again each step.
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
			int y = Random.Range (1, 9);
			if (y == 1) {
				die = true;
				if (this.transform.position.x >col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				}else mybody.velocity = new Vector2 (-speed, 0);
			} else {
				if (this.transform.position.x >col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				}else mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// With several contacts, the last callback in a step decides dinh. Touching a wall only
		// counts while airborne.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		}else dinh = false;
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" ) {
			dinh = false;
		}
	}
}
