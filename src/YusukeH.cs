/*
 * Controls a networked 2D fighter through the public methods that Ctr7 forwards to: they set
 * movement, jump, attack and skill flags, and Update turns them into Rigidbody2D velocity, runs
 * skill and hurt timers and drains mau while hurt. Cooldowns t1 to t3 advance only after an
 * "ene"-tagged object has been found. Trigger callbacks set hurt flags, die and knockback from
 * tagged hit objects. Each frame every copy broadcasts Mauu to scale the MMa bar, and the owner
 * broadcasts Aniim so all copies animate alike.
 */
using UnityEngine;

public class YusukeH : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed,jumpHigh;
	bool R,L;
	public bool ground, doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer, MaxAttTimer;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3,t1,t2,t3,max1,max2,max3;
	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;
	public bool die,chet;
	public float MauMax,mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	int c;
	float a,b=0.5f;
	void Start(){
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	void Update(){
		// Until an "ene"-tagged object is found the cooldowns do not advance here; the hoi bonus
		// below still adds 2*deltaTime either way.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
		}
		// With hoi and plaa both set, cooldowns fill three times as fast, e.g. a max2 of 3 s is
		// reached in 1 s.
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Sent by every copy, owner or not; each receiver sizes its bar from its own mau.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			// Sent before ground is refreshed below, so it carries last frame's ground result.
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}

		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// No steering while hurt, against a wall in the air (dinh) or in die; R overrides L when
		// both are held.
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
		if (c == 1) {
			a+=Time.deltaTime;
			if(a>b){
				c = 0;
				a = 0;
			}
		}
		// A second press inside the 0.5 s window dashes at 15 times speed in the held direction,
		// e.g. 150 for speed 10, until the next Update's steering step resets it to ±speed.
		if (c >= 2) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15f * speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (15f * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		//Skill1
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1 = 0;
				sk1=false;
			} 
		} else {
			demSkil1 = 0;
		}
		//Skill2
		if (sk2 == true) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f) {
				demSkil2 = 0;
				sk2=false;
			} 
		} else {
			demSkil2 = 0;
		}
		//Skill3
		if (sk3 == true) {
			// Skill3 blocks jumping for 1 s, then sets jumpHigh to 12 regardless of its earlier
			// value.
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1f) {
				jumpHigh=12;
				demSkil3 = 0;
				sk3=false;
			} 
		} else {
			demSkil3 = 0;
		}
		// hurt1 drains mau at 1.5 per second over hu1 seconds, e.g. 1.5 for hu1 = 1, and cancels
		// hoi each frame; ending it clears hurt and die. hurt2 drains at 2.5 per second over hu2.
		if (hurt1 == true) {
			hoi = false;
			mau -=1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die=false;
				ht1=0;
				hurt=false;
				hurt1=false;
			} 
		} 
		if (hurt2 == true) {
			hoi = false;
			mau -=2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die=false;
				ht2=0;
				hurt=false;
				hurt2=false;
			} 
		} 
	}
	[PunRPC]
	void Mauu(){
		// Scales MMa along x to mau / MauMax, e.g. 0.25 for 25 of 100, and to 0 once mau is not
		// positive.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed",sp);
	}
	public void Left(){
		// Faces left by a negative x scale and holds L until Thooi; counts toward the dash only
		// when not hurt, die or chet.
		transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		L = true;
		if (hurt == false && die == false && chet == false) {
			c++;
		}
	}
	public void Right(){
		transform.localScale = new Vector3 (4.4f, 4.4f, 1);	
		R = true;
		if (hurt == false && die == false && chet == false) {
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
	/// A grounded call jumps; an airborne call gets one extra jump until ground resets doubleJump.
	/// </summary>
	public void JuMp(){
		if (ground == true) {
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Needs ground and no hurt, hoi or other skill; t1 is zeroed without being compared with max1
	/// here.
	/// </summary>
	public void Skill1(){
		if (hurt == false && sk3 == false &&sk2 == false && hoi == false && ground == true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if (hurt == false && sk3 == false &&sk1 == false && hoi == false && ground == true) {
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
		GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau",PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// r is 1 to 8, so die, with full-speed knockback away from the hitter, has a 1 in 8
			// chance; otherwise knockback is speed/2.
			int r = Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
		// These tags always set die: "box" with no knockback, "len" and "xg" straight up or down
		// at twice jumpHigh, the rest sideways with jumpHigh upward.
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
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed *2, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed *2, jumpHigh);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col){	
		//Giu Sk2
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
			int r = Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// dinh holds while touching a wall off the ground and stops steering in Update;
		// OnCollisionExit2D clears it when the wall contact ends.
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
