/*
 * Runs a player-controlled fighter whose actions arrive from outside, for example from Control31.
 * Left, Right and Thooi set or clear the held-direction flags that Update turns into velocity. A
 * second press inside a short window gives a one-frame dash burst. Resting speeds up cooldowns
 * and, if held long enough, turns on the SS state. Hurt handling follows the same trigger and
 * timer scheme as AokijiiP. Collisions with "wall" while airborne set dinh, which suspends
 * held-direction movement.
 */
using UnityEngine;
public class Pegas : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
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
	public bool SS;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// St is the current unbroken rest time; HetS is how long SS has been on.
	/// </summary>
	public float St,HetS;
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	void Start () {
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	private int c;
	private float a; private float b = 0.5f;
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// St is reset whenever not resting, so only more than 2 s of continuous rest turns SS on.
		if (St > 2) {
			SS = true;
		}
		// Rest keeps HetS at 0, so SS lasts at least 10 s after the rest ends and stays on past
		// that while resting or in a skill; e.g. resting 3 s turns SS on at 2 s, and it ends about
		// 10 s after the rest stops.
		if (SS) {
			HetS += Time.deltaTime;
			if (HetS > 10) {
				if (!hoi && !sk1 && !sk2 && !sk3) {
					SS = false;
					HetS = 0;
				}
			}
		}
		//cong don hoi
		if (hoi) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}else{
			St = 0;
		}
		// Only a value strictly below zero sets chet here.
		if (HealthPla.Mau < 0) {
			chet = true;
		}
		//ani
		Aniim ();
		//nhay
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		//Movve
		if(!hurt && !dinh && !die){
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		if (ground) {
			doubleJump = false;
		}
		//Attck
		if (att) {
			attTimer += Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		//chay
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if(c >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		//skill1
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if(demSkil1 > 1.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else{
			demSkil1 = 0;
		}
		//skill2
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if(demSkil2 > 1){
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else{
			demSkil2 = 0;
		}
		//skill3
		if (sk3) {
			// Skill 3 freezes speed and jump for 2 s, then sets the fixed values 10 and 12.
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 2){
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else{
			demSkil3 = 0;
		}
		//tru mau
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
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
		myanim.SetBool ("SS", SS);
	}
	public void Left(){
		// During skill 3, presses are ignored entirely, so facing cannot change; presses while
		// hurt or dead still turn the body but do not count toward the dash.
		if (!sk3) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c += 1;
			}
		}
	}
	public void Right(){
		if (!sk3) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c += 1;
			}
		}
	}
	public void Thooi(){
		// Releasing clears both directions and stops horizontal motion immediately.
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
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// The air jump is allowed only when airborne, once, until landing clears doubleJump.
		if (!ground) {
			if (!doubleJump) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}
		}
	}
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		if(!hurt && !sk3 && !sk2 && !hoi && ground){
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		// Unlike Skill1, skills 2 and 3 need no ground contact.
		if(!hurt && !sk3 && !sk1 && !hoi){
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3(){
		if(!hurt && !sk1 && !sk2 && !hoi){
			t3 = 0;
			sk3 = true;
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		// Tag handling matches AokijiiP: for "danh", "da" and "cau" there is a 1 in 8 chance of
		// die with full knockback, otherwise half. Only "danh" plays the sound.
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int h = Random.Range (1,9);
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
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int h = Random.Range (1,9);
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
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int h = Random.Range (1,9);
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
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}	
		}
		if(col.tag == "len"){
			hurt = true;
			hurt2 = true;
			die = true;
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
			int h = Random.Range (1,9);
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
	}
	void OnCollisionStay2D(Collision2D col){
		// Each stay call overwrites dinh, so a stay from a non-wall collider in the same step sets
		// it false again.
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		// Leaving a wall always frees movement.
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
