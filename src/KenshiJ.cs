/*
 * Drives a networked 2D fighter. Public calls set movement, jump, attack and skill flags, and
 * Update turns those flags into Rigidbody2D velocities and counts down each timed state. Trigger
 * and collision callbacks set hurt, die and dinh and push the body away from what hit it; while
 * hurt1 or hurt2 is set, mau drains until its timer runs out. Every instance broadcasts Mauu each
 * frame to resize MMa, and the owner also broadcasts Aniim so that every client's Animator mirrors
 * its state.
 */
using UnityEngine;

public class KenshiJ : MonoBehaviour {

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
	// mau
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;

	GameObject plaa;
	public GameObject MMa;

	/// <summary>
	/// c counts direction presses for the double-tap dash; a is the time since the first press and
	/// b, 0.5 s, is the window.
	/// </summary>
	int c=0;

	float a=0;
	float b=0.5f;

	void Start(){
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
		
	void Update () {
		
			// Each t grows with real time; with hoi set it grows three times as fast, e.g. 1 s of
			// hoi adds 3.
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
			if (hoi) {
				t1 += 2 * Time.deltaTime;
				t2 += 2 * Time.deltaTime;
				t3 += 2 * Time.deltaTime;
			}

			if (mau <= 0) {
				chet = true;
			}

		// Sent by every instance, not only the owner, so each client receives this call from every
		// connected client every frame.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			// ground is refreshed below, so Aniim carries the previous frame's ground value.
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
			ground = Physics2D.OverlapCircle (ce.transform.position,0.1f , las);
			#region Dichuyen
			if (hurt == false && dinh == false && die == false) {										// khi nhaan thi ko di chuyen
				// Both flags can be set at once; R is applied last, so it wins. Velocity is
				// rewritten every frame until Thooi clears them.
				if (L)
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);

				if (R)
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
			#endregion
			#region nhay
			if (ground) {
				doubleJump = false;
			}

			#endregion
			if (att) {
				attTimer += Time.deltaTime;
				if (attTimer > MaxAttTimer) {
					attTimer = 0;
					att = false;
				}
			}
				
			// One press opens a 0.5 s window; a second counted press inside it (c reaches 2) sets
			// 15 times speed in the held direction, e.g. speed 10 gives 150. The next frame's
			// movement step then overwrites that velocity.
			if (c == 1) {
				a += Time.deltaTime;
				if (a > b) {
					c = 0;
					a = 0;
				}
			} else if (c >= 2) {
				if (L)
					mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);

				if (R)
					mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
				a = 0;
				c = 0;
			}

			#region skill
			if (sk1) {
				demSkil1 += Time.deltaTime;
				if (demSkil1 > 2) {
					demSkil1 = 0;
					sk1 = false;
				}
			} else
				demSkil1 = 0;

			if (sk2) {
				demSkil2 += Time.deltaTime;
				if (demSkil2 > 2) {
					demSkil2 = 0;
					sk2 = false;
				}
			} else
				demSkil2 = 0;

			// During sk3, speed and jumpHigh are 0, which also zeroes movement, jumps and
			// knockbacks. After 2.5 s they are set to 10 and 12, whatever they were before.
			if (sk3) {
				speed = 0;
				jumpHigh = 0;
				demSkil3 += Time.deltaTime;
				if(demSkil3 > 2.5f){
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}

			} else
				demSkil3 = 0;

			#endregion

			#region hurt
			// hurt1 drains 1.5 mau per second until ht1 passes hu1, e.g. hu1 = 2 costs about 3.
			// hurt2 drains 2.5 per second in the same way, and both can run at once. Ending either
			// one clears hurt and die.
			if (hurt1) {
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
			if (hurt2) {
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
			#endregion
	}

	[PunRPC]
	void Mauu(){
		// MMa's x scale is the mau fraction, e.g. 30 of 100 gives 0.3; at or below 0 it is clamped
		// to 0.
		if (mau > 0)
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		else
			MMa.transform.localScale = new Vector3 (0, 1, 1);
	}

	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp){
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

	#region nut
	/// <summary>
	/// Blocked during sk3. The sign of the x scale sets facing, which ATTACKK reads; a press counts
	/// toward the dash only while not hurt, die or chet.
	/// </summary>
	public void Left(){
		if (sk3 == false) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
			L = true;
			if (hurt == false && die == false && chet == false)
				c++;
		}
	}

	public void Right(){
		if (sk3 == false) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1);
			R = true;
			if (hurt == false && die == false && chet == false)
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
	/// On the ground this jumps; in the air it allows one more jump until Update sees ground again
	/// and clears doubleJump.
	/// </summary>
	public void  JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0)
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		else
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
	}

	/// <summary>
	/// Each skill needs no hurt, neither of the other skills active, hoi off and ground; starting
	/// one resets its t to 0.
	/// </summary>
	public void Skill1(){
		if (hurt == false)
			if (sk3 == false)
				if (sk2 == false)
					if(hoi==false)
					if (ground == true) {
						t1 = 0;
						sk1 = true;
					}
	}

	public void Skill2(){
		if (hurt == false)
			if (sk3 == false)
				if (sk1 == false )
					if(hoi==false)
					if (ground == true) {
						t2 = 0;
						sk2 = true;
					}
	}

	public void Skill3(){
		if (hurt == false)
			if (sk1 == false)
				if (sk2 == false )
					if(hoi==false)
					if (ground == true) {
						t3 = 0;
						sk3 = true;
					}
	}
	#endregion

	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();	
	}

	void OnTriggerEnter2D(Collider2D col){

		// Random.Range(1, 9) returns 1 to 8, so one hit in eight sets die and knocks back at full
		// speed; the others knock back at half speed, away from the collider's x.
		if (col.tag == "danh" ) {
			// Only the owner sends the sound, so it plays once on each client.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);

			hurt = true;
			hurt1 = true;
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed, 0);

				else
					mybody.velocity = new Vector2 (-speed, 0);

			} else {
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed / 2, 0);

				else
					mybody.velocity = new Vector2 (-speed / 2, 0);

			}

		}

		if (col.tag == "da" ) {
			hurt = true;
			hurt1 = true;
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed, 0);

				else
					mybody.velocity = new Vector2 (-speed, 0);

			} else {
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed / 2, 0);

				else
					mybody.velocity = new Vector2 (-speed / 2, 0);

			}

		}

		// Same roll as "danh", but it starts the faster hurt2 drain.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed, 0);

				else
					mybody.velocity = new Vector2 (-speed, 0);

			} else {
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed / 2, 0);

				else
					mybody.velocity = new Vector2 (-speed / 2, 0);

			}

		}
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;

		}
		// These tags always set die. "len" and "xg" push straight up or down at twice jumpHigh,
		// "kik" and "pun" launch diagonally, and "pun" does so at twice speed.
		if (col.tag == "bay" ) {
			
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
				mybody.velocity = new Vector2 (speed, jumpHigh);

			else
				mybody.velocity = new Vector2 (-speed, jumpHigh);

			
		}
		if (col.tag == "len" ) {
			
			hurt = true;
			hurt2 = true;
			die = true;

			mybody.velocity = new Vector2 ( 0, jumpHigh*2);
			
		}
		if (col.tag == "xg" ) {
			
			hurt = true;
			hurt2 = true;
			die = true;

			mybody.velocity = new Vector2 ( 0, -jumpHigh*2);

		}
		if (col.tag == "kik" ) {

			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
				mybody.velocity = new Vector2 (speed, jumpHigh);

			else
				mybody.velocity = new Vector2 (-speed, jumpHigh);


		}
		if (col.tag == "pun" ) {

			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
				mybody.velocity = new Vector2 (speed*2, jumpHigh);

			else
				mybody.velocity = new Vector2 (-speed*2, jumpHigh);


		}
	}

	/// <summary>
	/// Runs each physics step while overlapping: "box" and "giu" keep their flags set so the drain
	/// continues, and "cau" rolls its 1-in-8 again every step.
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
			int h = Random.Range (1, 9);
			if (h == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed, 0);

				else
					mybody.velocity = new Vector2 (-speed, 0);

			} else {
				if (transform.position.x > col.transform.position.x)
					mybody.velocity = new Vector2 (speed / 2, 0);

				else
					mybody.velocity = new Vector2 (-speed / 2, 0);

			}

		}
	}
		
	/// <summary>
	/// Every touching collider calls this, so a non-wall contact in the same step can clear dinh;
	/// dinh blocks left and right movement in Update.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){								// chuyen trai tuong
		if (col.gameObject.tag == "wall" && ground == false)
			dinh = true;
		else
			dinh = false;
	}

	void OnCollisionExit2D(Collision2D col){		                       // chuyen trai tuong
		if (col.gameObject.tag == "wall")
			dinh = false;
	}
		
}
