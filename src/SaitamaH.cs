/*
 * Controls a networked 2D fighter in the same way as KenshiJ, with differences in timing and
 * skills. Its t timers advance with time only once an "ene"-tagged object has been found. sk2
 * makes the body kinematic and moves it onto that object on every client, and touching an "ene"
 * trigger lifts it to height 3 after 0.2 s. The owner broadcasts animator state, while every
 * instance broadcasts the MMa bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaitamaH : MonoBehaviour {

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
		MMa = GameObject.FindGameObjectWithTag ("Mau");

	}
		
	void Update () {
		
		// Until plaa is found, the t values get only the hoi bonus: 1 s with hoi adds 2, or 3 once
		// plaa exists.
		if (plaa == null)
			plaa = GameObject.FindGameObjectWithTag ("ene");
		else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
			if (hoi) {
				t1 += 2 * Time.deltaTime;
				t2 += 2 * Time.deltaTime;
				t3 += 2 * Time.deltaTime;
			}

			if (mau <= 0) {
				chet = true;
			}

		// Sent by every instance each frame, so each client receives it from every connected
		// client.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			// ground is computed below, so Aniim carries last frame's value.
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
			ground = Physics2D.OverlapCircle (ce.transform.position,0.1f , las);
			#region Dichuyen
			if (hurt == false && dinh == false && die == false) {										// khi nhaan thi ko di chuyen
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
				
			// Double-tap dash: a second counted press within b (0.5 s) of the first sets 15 times
			// speed in the held direction, e.g. speed 10 gives 150, until the next frame's
			// movement step overwrites it.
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
				// The body is kinematic while sk2 runs, so gravity doesn't act on it. After 1.5 s
				// it becomes dynamic again and speed and jumpHigh are set to 10 and 12, whatever
				// they were before.
				mybody.isKinematic = true;
				speed = 0;
				jumpHigh = 0;
				demSkil2 += Time.deltaTime;
				if(demSkil2 > 1.5f){
					mybody.isKinematic = false;
					speed = 10;
					jumpHigh = 12;
					demSkil2 = 0;
					sk2 = false;
				}
			} else
				demSkil2 = 0;
			// sk3 only blocks jumping, for 1.5 s; unlike sk2, it leaves speed alone.
			if (sk3) {
				jumpHigh = 0;
				demSkil3 += Time.deltaTime;
				if (demSkil3 > 1.5f) {
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			} else
				demSkil3 = 0;

			#endregion

			#region hurt
			// hurt1 drains 1.5 mau per second and hurt2 drains 2.5, each until its timer passes
			// hu1 or hu2, e.g. hu2 = 2 costs about 5. Ending either one clears hurt and die.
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
		// MMa, found by tag "Mau", is scaled in x to mau over MauMax, e.g. 25 of 100 gives 0.25,
		// and to 0 at or below zero.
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
	/// The sign of the x scale is the facing that ATTACKK reads. Unlike in KenshiJ, turning is
	/// allowed during sk3; a press counts toward the dash only while not hurt, die or chet.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-4, 4, 1);
		L = true;
		if (hurt == false && die == false && chet == false)
			c++;
	}

	public void Right(){
		transform.localScale = new Vector3 (4, 4, 1);
		R = true;
		if (hurt == false && die == false && chet == false)
			c++;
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
	/// Grounded jump, or one extra jump in the air until Update sees ground and clears doubleJump.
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
	/// All three skills require no hurt, no other active skill, hoi off and ground, and each resets
	/// its own t to 0.
	/// </summary>
	public void Skill1(){
		if (hurt == false)
			if (sk3 == false)
			if (sk2 == false)
				if(hoi==false)
					if(ground==true){
					t1 = 0;
						sk1 = true;
					}
	}

	public void Skill2(){
		if (hurt == false)
			if (sk3 == false)
				if (sk1 == false)
					if (hoi == false)
						if (ground == true) {
							t2 = 0;
							sk2 = true;
				// The presence check does a fresh lookup. SK2K2 looks plaa up itself where Update has
				// not found it yet.
				GameObject pla = GameObject.FindGameObjectWithTag ("ene");
				if (pla != null) 
				{
					GetComponent<PhotonView> ().RPC ("SK2K2", PhotonTargets.All);
				}			
			}
	}

	[PunRPC]
	void SK2K2(){
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		}
		if (plaa == null) {
			return;
		}
		// The step limit of 1000 units makes this a jump onto plaa's x and y while keeping this
		// object's z; e.g. from (0,0) it lands on (5,2) when plaa is there.
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (plaa.transform.position.x, plaa.transform.position.y, transform.position.z), 1000);
	}

	[PunRPC]
	void SK2K(){
		// Runs on every client, so each one lifts the object after its own 0.2 s delay.
		StartCoroutine (SKK2 ());
	}
		
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 3, transform.position.z), 1000);
	}

	public void Skill3(){
		if (hurt == false)
			if (sk1 == false)
				if (sk2 == false)
					if (hoi == false)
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
		
	void OnTriggerEnter2D(Collider2D col){		// lm dich chuyen
		// Touching an "ene" trigger sends the lift to all clients.
		if (col.tag == "ene") {
			// There is no ownership check here, so each client that detects this contact sends its
			// own SK2K.
			GetComponent<PhotonView> ().RPC ("SK2K", PhotonTargets.All);
		}
		if (col.tag == "danh" ) {
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);

			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) yields 1 to 8, so one hit in eight sets die with a full-speed
			// knockback and the rest get half speed, pushed away from the collider's x; "da" and
			// "cau" roll the same way.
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
		// and "kik" and "pun" launch diagonally, "pun" at twice speed. While sk2 or sk3 holds
		// jumpHigh at 0, the vertical part is 0.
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
	/// Repeats each physics step while overlapping: "box" and "giu" keep their flags set so the
	/// drain continues, and "cau" rolls its 1-in-8 again every step.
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
	/// dinh is true only against a wall while airborne, and it stops left and right movement in
	/// Update. Since every touching collider calls this, another contact in the same step can clear
	/// it.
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
