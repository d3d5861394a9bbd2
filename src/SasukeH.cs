/*
 * Runs one networked fighter. Panel-driven methods set flags, Update advances the timers and
 * velocity, and physics callbacks apply hits and wall contact. Its cooldowns advance only after an
 * object tagged "ene" is found, and its bar is the object tagged "Mau". Skill 3 lasts 10 s at
 * speed 5, skill 2 leaves speed unchanged, and turning still works during skill 2. Ctr9 reads t1
 * to t3, max1 to max3 and mau from this class to drive its panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One networked fighter. The owner's input sets flags and velocity; animation and the health bar
/// reach other clients through RPCs.
/// </summary>
public class SasukeH : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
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
    //skil
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown progress; Ctr9 shows b1 to b3 once each of these reaches max1 to max3.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    //hurt
    public bool hurt;
	public bool hurt1, hurt2;
	public float hu1,hu2;
	/// <summary>
	/// Elapsed hurt time, compared against hu1 and hu2 in Update.
	/// </summary>
	private float ht1,ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	//hoi skill
	public bool hoi;

	public bool dinh;//check dinh vach
	private GameObject plaa;

	public GameObject MMa;
	//thời gian nhấn nút 
	int c;
	/// <summary>
	/// Double-tap state: press count c, gap timer a, and a window b of 0.5 s.
	/// </summary>
	float a,b = 0.5f;

	void Start () 
	{
		mau = MauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		// The bar object is found by tag once; Mauu rescales it on every client.
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
		
	void Update () {

		// Cooldowns stay frozen until an object tagged "ene" exists, and the tag is searched each
		// frame until then. The 2x hoi bonus below still applies before that.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Every copy broadcasts a bar refresh each frame. The owner also broadcasts animator
		// inputs, read before ground is updated.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);

		if (GetComponent<PhotonView> ().isMine) {
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);


		// Steering is suppressed while hurt, die or dinh is set; the later R check overrides L if
		// both are held.
		if (hurt == false && dinh == false&& die == false) {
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
			//thoi gian tan cong
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;

			} 
		}

		// A second counted press within 0.5 s of the first gives one frame at 15 times speed
		// (speed 10 gives 150), then the count and timer reset.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {

			if (L == true) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);

			} 
			if (R == true) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);

			}
			a = 0;
			c = 0;
		}
		if (sk1 == true) {
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} 
		else {
			demSkil1 = 0;
		}
		// Skill 2 here only blocks jumping for 2 s, after which jumpHigh returns to a fixed 12.
		if (sk2 == true) {
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				demSkil2 = 0;
				jumpHigh = 12;

				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// Skill 3 sets speed to 5 and blocks jumping for 10 s. It then sets speed to 10 and
		// jumpHigh to 12, regardless of the Inspector values.
		if (sk3 == true) {
			speed = 5f;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 10) {
				speed = 10f;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// While hurt, mau drains at 1.5 (hurt1) or 2.5 (hurt2) per second and hoi is cancelled;
		// for example, hurt2 with hu2 = 1 removes about 2.5. Expiry also clears die.
		if (hurt1 == true) {
			hoi = false;
			mau -= Time.deltaTime*1.5f;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			hoi = false;
			mau -= Time.deltaTime*2.5f;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}

	}

    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            // Scale x = mau / MauMax, so 45 of 60 gives 0.75; a nonpositive mau shows an empty
            // bar.
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }
    /// <summary>
    /// Flips facing with an x scale of -3 or 3, which ATTACKK uses for the lunge direction. It
    /// counts the press for the double tap unless hurt, die or chet is set.
    /// </summary>
    public void Left(){
		transform.localScale = new Vector3(-3,3,1);
		L = true;
		if (hurt == false && die == false && chet == false) {
			c++;
		}
	}
	public void Right(){
		transform.localScale = new Vector3(3,3,1);
		R = true;
		if (hurt == false && die == false && chet == false){
			c++;
		}
	}

	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);



	}

	public void HoiSkil(){
		hoi = true;
}
	public void ThoiHoi(){
		
		hoi = false;

}
	/// <summary>
	/// Allows one ground jump and one air jump; Update re-arms doubleJump when ground is detected.
	/// During any skill jumpHigh is 0, so a jump adds no lift.
	/// </summary>
	public void JuMp(){

		if (ground == true)
        {

            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

		}

		if (ground == false && doubleJump == false)
        {
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;

		}
	}

	/// <summary>
	/// Sets att for MaxAttTimer seconds and nudges the fighter a quarter of speed toward the facing
	/// side.
	/// </summary>
	public void ATTACKK(){

		att = true;
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);

		}
		else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);

		} 

	}

	public void Skill1(){



			// Blocked while hurt, hoi, airborne or during another skill. Resetting t1 makes Ctr9
			// hide b1 again.
			if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
				t1 = 0;
				sk1 = true;
			}

           
    }

	public void Skill2(){
	


			if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
				t2 = 0;
				sk2 = true;
			}
           
    }
	public void Skill3(){

			

			if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
				t3 = 0;
				sk3 = true;
			}

	}

	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}

    void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			// Only the owning copy broadcasts the hit sound, so each client plays it once.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);

			hurt = true;
			hurt1 = true;
			// r ranges 1 to 8 because the int upper bound is exclusive. One hit in 8 sets die with
			// a full-speed push away; the rest push at half speed.
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
					if (transform.position.x > col.transform.position.x) { 
						mybody.velocity = new Vector2 (speed / 2f, 0f);
					} else {
							mybody.velocity = new Vector2 (-speed / 2f, 0f);
					}
			}
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				     
				die = true;
				if (transform.position.x > col.transform.position.x) { 
						mybody.velocity = new Vector2 (speed, 0f);
					} else {
						mybody.velocity = new Vector2 (-speed, 0f);
					}
			} else {
				if (transform.position.x > col.transform.position.x) { 
						mybody.velocity = new Vector2 (speed/2f, 0f);
					} else {
						mybody.velocity = new Vector2 (-speed/2f, 0f);
					}
			}
		}
		// These tags always set die. box applies no push, bay and kik throw up and away, pun
		// throws at double speed, and len and xg launch vertically at twice jumpHigh.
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
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0,jumpHigh*2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0,-jumpHigh*2);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) { 
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) { 
				mybody.velocity = new Vector2 (speed*2,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed*2,jumpHigh);
			}
		}

	}
	/// <summary>
	/// Overlaps re-set the hurt flags every physics step, so mau keeps draining as long as contact
	/// lasts; giu sets hurt1 without any push.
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
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}
	}

	void OnCollisionStay2D(Collision2D col){
		// dinh is true only while touching a wall in the air; any other contact in this step
		// clears it.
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
