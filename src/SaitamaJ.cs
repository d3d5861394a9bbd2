/*
 * Controls a networked 2D fighter: the public methods set movement, jump, attack and skill flags,
 * and Update turns those flags into Rigidbody2D velocity, runs the skill and hurt timers and
 * drains mau while hurt. Trigger callbacks react to tagged hit objects with hurt flags, sometimes
 * die, and knockback. Every frame Mauu is broadcast to scale the MMa bar, and the owner also
 * broadcasts Aniim so every copy's Animator matches. Skill2 and the "pla" trigger move this body
 * through RPCs sent to all clients.
 */
using UnityEngine;
using System.Collections;

public class SaitamaJ : MonoBehaviour {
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
	/// <summary>
	/// t1 to t3 count up as cooldowns and are zeroed by Skill1 to Skill3; demSkil1 to demSkil3 time
	/// how long each active skill lasts.
	/// </summary>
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
	/// <summary>
	/// c counts Left/Right presses for the double-tap dash, a times the gap after the first press,
	/// and b is the 0.5 s window.
	/// </summary>
	int c;
	float a,b=0.5f;
	void Start(){
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	void Update(){
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		// With hoi set, cooldowns gain an extra 2*deltaTime, so they fill three times as fast: a
		// max1 of 6 s is reached in 2 s.
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Every copy sends this each frame, owner or not, and each receiver scales its bar from
		// its own local mau.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			// Sent before ground is recomputed below, so it carries the previous frame's ground
			// result.
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
		}
	
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Steering applies only while not hurt, not held by dinh and not in die; if both L and R
		// are set, R wins because it is applied last.
		if (hurt == false &&dinh == false&& die == false) {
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
		// A second press within b = 0.5 s makes c reach 2 and sets 15 times speed in the held
		// direction, e.g. 150 for speed 10; the next Update's steering step puts it back to ±speed
		// while L or R is still set.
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
			if (demSkil1 > 2) {
				demSkil1 = 0;
				sk1=false;
			} 
		} else {
			demSkil1 = 0;
		}
		//Skill2
		if (sk2 == true) {
			// For 1.5 s the body turns kinematic with no movement or jump; afterwards speed and
			// jumpHigh become 10 and 12, whatever they held before.
			mybody.isKinematic=true;
			speed=0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				mybody.isKinematic=false;
				speed=10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2=false;
			} 
		} else {
			demSkil2 = 0;
		}
		//Skill3
		if (sk3 == true) {
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1.5f) {
				jumpHigh=12;
				demSkil3 = 0;
				sk3=false;
			} 
		} else {
			demSkil3 = 0;
		}
		// hurt1 drains mau at 1.5 per second for hu1 seconds, e.g. 3 for hu1 = 2, and cancels hoi
		// each frame; when it ends it clears hurt and die. hurt2 works the same at 2.5 per second
		// over hu2.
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
	/// <summary>
	/// Faces left by flipping the x scale and holds L until Thooi; the press counts toward the dash
	/// only when not hurt, die or chet.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3 (-4, 4, 1);
		L = true;
		if (hurt == false && die == false && chet == false) {
			c++;
		}
	}
	public void Right(){
		transform.localScale = new Vector3 (4, 4, 1);	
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
	/// On the ground this jumps; in the air it allows one more jump, and doubleJump is cleared in
	/// Update once ground is true again.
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
	/// Starts only on the ground with no other skill, hurt or hoi active; it does not compare t1
	/// with max1 itself and just zeroes it.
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
			GameObject pla = GameObject.FindGameObjectWithTag ("pla");
			if (pla != null) {
				GetComponent<PhotonView>().RPC("SK2K2",PhotonTargets.All);			
			}								
		}
	}
	[PunRPC]
	void SK2K2(){
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("pla");
		}
		if (plaa == null) {
			return;
		}
		// With a 1000-unit step the body lands on plaa's x and y, keeping its own z, unless they
		// are more than 1000 units apart.
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (plaa.transform.position.x, plaa.transform.position.y, transform.position.z), 1000);
	}
	[PunRPC]
	void SK2K(){
		StartCoroutine (SKK2 ());
	}
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.2f);
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 3, transform.position.z), 1000);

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
		// Sent from each client where this trigger fires, with no isMine check, unlike the sound
		// below.
		if (col.tag == "pla") {
			GetComponent<PhotonView>().RPC("SK2K",PhotonTargets.All);
		}
		if (col.tag == "danh") {
			if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau",PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// Random.Range on ints excludes 9, so r is 1 to 8 and die has a 1 in 8 chance with
			// full-speed knockback away from the hitter; otherwise knockback is speed/2.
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
		// These tags always set die: "box" adds no knockback, "len" and "xg" launch straight up or
		// down at twice jumpHigh, and the others push away with jumpHigh upward.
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
		// dinh is set while touching a wall in the air, which stops Update from steering; with
		// several contacts, whichever callback comes last decides it.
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
