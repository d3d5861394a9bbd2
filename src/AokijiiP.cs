/*
 * Drives a computer-controlled fighter. It picks a random target among objects tagged "ene" and
 * turns toward it. While it is free, it rolls one random action each frame: walk, dash, stop,
 * jump, rest or one of three skills. Update is the hub. It advances the cooldown clocks t1–t3,
 * runs the rest, dash, skill and hurt timers, lets Movve run only when no blocking flag is set,
 * and attacks while a linecast hits the mas layers. The trigger callbacks only set hurt flags and
 * a knockback velocity, which Update later clears. Aniim copies the flags into the Animator every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AokijiiP : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// Candidate targets, found by the "ene" tag; m indexes the one currently tracked.
	/// </summary>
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
	public float attTimer, MaxAttTimer;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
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
	private int m;
	void Start () {
		// demm counts up to 3 seconds, and Movve is held off until it passes 3, which gives a
		// start-up pause before the random AI acts.
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("ene");
		if (plaa.Length > 1) {
			// The int overload of Random.Range excludes its upper bound, so m falls in
			// 0..Length-1; with zero or one entry m is 0.
			m = UnityEngine.Random.Range (0, plaa.Length);
		} else {
			m = 0;
		}
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	public  bool tele;
	/// <summary>
	/// a counts time since the last dash; tele is cleared once a passes b (1.5 s), so Movve cannot
	/// dash again within 1.5 s.
	/// </summary>
	private float a; private float b=1.5f;
	void Update () {
		// A destroyed target compares equal to null in Unity, so a killed target triggers a fresh
		// search; with no "ene" objects plaa stays empty and the facing code below is skipped.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa [m] == null) {
			plaa = GameObject.FindGameObjectsWithTag ("ene");
			if (plaa.Length > 1) {
				m = UnityEngine.Random.Range (0, plaa.Length);
			} else {
				m = 0;
			}
		}
		// t1–t3 are skill cooldown clocks; a skill is ready when its clock reaches max1–max3, and
		// using it resets the clock to 0.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		//hoi
		if (hoi) {
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		} else {
			Hoii = 0;
		}
		//demtg
		if (demm < 3) {
			demm += Time.deltaTime;
		}
		//ani
		Aniim ();
		//die
		if (HealthPla.Mau <= 0) {
			chet = true;
		}
		//di
		if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi){
			Movve ();
		}
		//nhay
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		//lat mat
		if (plaa.Length > 0 && transform.position.x > plaa [m].transform.position.x) {
			StartCoroutine (XOOay1 ());
		} else if (plaa.Length > 0) {
			StartCoroutine (XOOay2 ());
		}
		if (ground) {
			doubleJump = false;
		}
		// The sight line is recomputed only outside hurt and skills; otherwise sightAtt keeps its
		// last value.
		if (!hurt && !sk1 && !sk2 && !sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}
		// Seeing something on the mas layers cancels a rest and lunges forward every frame it
		// holds.
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		//tele
		if (tele) {
			a+=Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}
			
		//skill1
		if (sk1) {
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			// Clearing the counter while idle makes the next activation time a full second from
			// zero.
			demSkil1 = 0;
		}
		//skill2
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			demSkil2 = 0;
		}
		//skill3
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 1){
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}
		//trúng đòn
		if (hurt1) {
			hoi = false;
			HealthPla.TruMau ();
			ht1 += Time.deltaTime;
			if(ht1 > hu1){
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if(hurt2){
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2 += Time.deltaTime;
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	/// <summary>
	/// sk3 is checked before the wait only, so a skill started during the 0.5 s still gets the
	/// flip.
	/// </summary>
	IEnumerator XOOay1(){
		if (!sk3) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-3.5f, 3.5f, 1);
		}
	}
	IEnumerator XOOay2(){
		if (!sk3) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (3.5f, 3.5f, 1);
		}
	}
	void Aniim(){
		myanim.SetBool("ground",ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		// The absolute value makes the speed parameter the same for leftward and rightward motion.
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}
	void Movve(){
		// Range(1,100) yields 1..99, and each band is a per-frame chance. 1–10 walks, 11–14 stops
		// if grounded, 50–60 dashes at 5× speed unless a dash is still timing, 80 jumps, and 83
		// rests unless attacking. 20, 30 and 40 try skills 1–3 when their cooldown is ready. Other
		// values do nothing this frame.
		int kk = UnityEngine.Random.Range (1,100);//đi
		if (!hurt) {
			if (kk >= 1 && kk <= 10) {//di
				// Direction comes from the sign of localScale.x, which the facing coroutines set.
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}
			}
			if (kk >= 50 && kk <= 60 && !tele) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (5*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5*speed, mybody.velocity.y);
				}	
				tele = true;
			}
			if (kk > 10 && kk < 15 && ground) {//ngung
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
			}
			if (kk == 80) {//nhay
				Jumpp ();
			}
			if (kk == 83 && !att) {//hoi
				HoiSkil ();
			}
			if (kk == 20 && t1 >= max1) {//sk1
				// Horizontal motion is stopped even if Skill1 then refuses, for example when
				// airborne.
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (kk == 30 && t2 >= max2) {//sk2	
				Skill2 ();
			}
			if (kk == 40 && t3 >= max3) {//sk3 
				Skill3 ();
			}
		}
	}//kt di
	public void HoiSkil() {
		// Rest lasts a random 1 to 3.5 seconds; Update ends it once Hoii reaches hho.
		hho = UnityEngine.Random.Range (1f, 3.5f);
		hoi = true;
	}
	public void Jumpp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// From the ground both branches run, so a ground jump also uses up the second jump until
		// Update sees ground again and clears doubleJump.
		if (!doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		// Skills are mutually exclusive, need the fighter unhurt, not resting and grounded, and
		// restart the cooldown clock.
		if(!hurt && !sk3 && !sk2 && !hoi && ground){
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if(!hurt && !sk3 && !sk1 && !hoi && ground){
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3(){
		if(!hurt && !sk1 && !sk2 && !hoi && ground){
			t3 = 0;
			sk3 = true;
		}
	}
	/// <summary>
	/// For "danh", "da" and "cau", Range(1,9) gives 1..8, so there is a 1 in 8 chance of die with
	/// full-speed knockback; otherwise the knockback is half speed. Knockback is away from the
	/// collider on x, with zero vertical speed. The remaining tags always set die. hurt1 or hurt2
	/// picks which damage routine Update runs.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int k = UnityEngine.Random.Range (1,9);
			if (k == 1) {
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
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int k = UnityEngine.Random.Range (1,9);
			if (k == 1) {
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
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int k = UnityEngine.Random.Range (1,9);
			if (k == 1) {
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
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				// The knockback uses the current speed and jumpHigh, which are 0 during a skill.
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}	
		}
		if(col.tag == "len"){
			hurt = true;
			hurt2 = true;
			die = true;
			// "len" launches straight up at twice jump height; "xg" below drives down at the same
			// rate.
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if(col.tag == "xg"){
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, -jumpHigh*2);
		}
		if(col.tag == "kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}	
		}
		if(col.tag == "pun"){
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
	/// This runs every physics step while overlapping. "box" and "cau" reapply each step, "cau"
	/// re-rolls its 1 in 8 chance each time, and "giu" keeps hurt1 set for as long as contact
	/// lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box"){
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
			int k = UnityEngine.Random.Range (1,9);
			if (k == 1) {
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
}
