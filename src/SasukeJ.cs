/*
 * Controls one networked fighter. Button methods set movement, jump, attack and skill flags;
 * Update advances timers and applies velocity from those flags; trigger callbacks turn hits from
 * tagged colliders into hurt states with knockback. Each frame, every copy asks all clients to
 * redraw the health bar from their own mau. The owning copy also broadcasts its flags through
 * Aniim, so each client's Animator shows the same state. t1 to t3 rise with time, three times as
 * fast while hoi is set, and are reset when a skill starts.
 */
using UnityEngine;

public class SasukeJ : MonoBehaviour {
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
	/// <summary>
	/// Seconds spent so far in the hurt1 and hurt2 states, compared with hu1 and hu2.
	/// </summary>
	float ht1;
	float ht2;
	public bool die;
	/// <summary>
	/// Set once mau drops to zero or below; nothing in this class clears it.
	/// </summary>
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// Counts direction presses. A second press within b seconds of the first triggers a dash in
	/// Update.
	/// </summary>
	int c;
	float a;
	float b=0.5f;
	// Use this for initialization
	void Start () {

		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// The health bar is found by the Mau1 tag; Mauu rescales it.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Sent every frame from every copy, so each client redraws the health bar from
		// its own mau.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		// Only the owning copy sends its flags. This happens before ground is recomputed below, so
		// the animators get the previous frame's ground value.
		if (GetComponent<PhotonView> ().isMine == true) {
			
			GetComponent<PhotonView> ().RPC("Aniim",PhotonTargets.All,ground,att, sk1, sk2, sk3, hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}
		// Grounded means any collider in las lies within radius 0.1 of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering is ignored while hurt, clinging to a wall in the air (dinh), or knocked down
		// (die).
		if (hurt == false && dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
		}
		if (ground == true) {
			doubleJump = false;
		}
		// An attack stays active for MaxAttTimer seconds, then att is cleared.
		if (att == true) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}
		}
		// After one press, the dash window closes after b = 0.5 s and the count goes back to zero.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		}
		// A second press in the window sets velocity to 15 times speed toward the held direction,
		// for example 150 at speed 10, and clears the count.
		if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2(-15*speed,mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2(15*speed,mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		// Skill 1 stops jumping for 1 s and then sets jumpHigh to 12, not to its earlier value.
		if (sk1 == true) {
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				jumpHigh = 12f;
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2 == true) {
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2f) {
				jumpHigh = 12f;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// Skill 3 slows the fighter to speed 5 and stops jumping for 10 s, then sets speed 10 and
		// jumpHigh 12.
		if (sk3 == true) {
			speed = 5;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10f) {
				speed = 10;
			jumpHigh = 12f;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 stops healing and drains 1.5 health per second until hu1 seconds pass; with hu1 =
		// 2 that is 3 health. It then clears hurt and die.
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// hurt2 drains faster, at 2.5 per second for hu2 seconds.
		if (hurt2 == true) {
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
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
	/// Runs on every client that receives it and uses that client's own mau, clamping the bar at
	/// zero width.
	/// </summary>
	[PunRPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0,1,1);
		}
	}


	/// <summary>
	/// Applies the owner's flags and horizontal speed to this client's Animator, one parameter
	/// each.
	/// </summary>
	[PunRPC]
	void Aniim(bool gr,bool at, bool s1s, bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
	}


	public void Left()
	{
		
		// Facing is the sign of scale x; ATTACKK reads it to choose the lunge direction.
		transform.localScale = new Vector3 (-3, 3, 1);
		L = true;
		if (hurt == false && die == false && chet == false) {
			c = c + 1;
		}
	}
	public void Right()
	{
		
		transform.localScale = new Vector3 (3,3, 1);
		R = true;
		if (hurt == false && die == false && chet== false) {
			c = c + 1;
		}
	}
	/// <summary>
	/// Called when a direction is released; it clears both directions and stops horizontal motion.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0,mybody.velocity.y);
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
	/// On the ground this is a plain jump. In the air, one extra jump is allowed until Update sees
	/// the ground again.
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
	public void ATTACKK()
	{
		att = true;
		// The attack pushes a quarter of speed in the facing direction.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		
		// A skill starts only when grounded, unhurt, not healing and with no other skill active.
		// Starting it resets its t counter, which is what hides its button.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		
		if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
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
	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// The owner plays the hit sound on all clients. Random.Range(1, 9) gives 1 to 8, so 1 hit
		// in 8 knocks down with a full-speed push away from the collider's x; other hits push at
		// half speed.
		if (col.tag == "danh") {
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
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
		// Same as danh but without the sound.
		if (col.tag == "da") {
			
			hurt = true;
			hurt1 = true;
			int h1 = Random.Range (1, 9);
			if (h1 == 1) {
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
		// Same rolls, but uses the faster hurt2 drain.
		if (col.tag == "cau") {
			
			hurt = true;
			hurt2 = true;
			int h2 = Random.Range (1, 9);
			if (h2 == 1) {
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
		// A knockdown with no push.
		if (col.tag == "box") {
			
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// Launches away from the collider and up at jump height.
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
		// len launches straight up at twice the jump height; xg below sends the fighter straight
		// down.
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
		// Like kik, but the sideways push is doubled.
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
	/// These run on every physics step while overlapping. For cau the 1-in-8 roll repeats each
	/// step, so a long overlap is very likely to end in a knockdown.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// giu holds the fighter in hurt1 without any knockback.
		if (col.tag == "giu") {
			
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "cau") {
			
			hurt = true;
			hurt2 = true;
			int h2 = Random.Range (1, 9);
			if (h2 == 1) {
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
	/// <summary>
	/// dinh is true only while touching a wall in the air. A stay with any other object sets it
	/// back to false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		} 
	}

}
