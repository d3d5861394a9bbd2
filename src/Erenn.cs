/*
 * Runs a player-driven 2D fighter. Public methods set direction, attack, jump and skill flags or
 * velocities, and Update advances the timers that clear those flags again. Update also checks
 * ground contact, applies held horizontal movement and turns two quick direction presses into a
 * dash. While a hurt flag is set, Update calls the HealthPla methods every frame. Trigger and
 * collision callbacks turn tagged contacts into hurt, die and knockback states, and Aniim copies
 * the state into Animator parameters each frame.
 */
using UnityEngine;
using System.Collections;
public class Erenn : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags. Left or Right sets one, and only Thooi clears both, so movement
	/// repeats every frame until Thooi is called.
	/// </summary>
	private bool R, L;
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
	/// <summary>
	/// t1, t2 and t3 count seconds since the matching skill last started.
	/// </summary>
	public float t1;public float t2;public float t3;
	public float max1;public float max2;public float max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;private float ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	// Use this for initialization
	void Start () {
		t1 = 0;t2 = 0;t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	/// <summary>
	/// c counts direction presses. a times the window that follows the first press, and b is the
	/// window length in seconds.
	/// </summary>
	private int c;
	private float a;
	private float b = 0.5f;
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// While hoi is set the skill timers advance three times as fast, so one real second adds
		// three seconds to each.
		if(hoi){
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		// Only a value below zero sets chet; zero does not. Nothing here clears chet, and once it
		// is set Left and Right stop counting dash presses.
		if (HealthPla.Mau < 0){
			chet = true;
		}
		Aniim ();
		// Grounding is a 0.1-unit circle at ce tested against las. It is read after Aniim, so the
		// animator gets the previous frame's value.
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// If L and R are both set, R is applied last and wins.
		if (!hurt && !dinh && !die){
			if (L){
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
			if (R){
				mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
		}
		// Landing re-arms the single air jump that JuMp allows.
		if (ground){
			doubleJump = false;
		}
		if (att){
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		// Dash trace with b = 0.5: Left at 0 s makes c = 1 and starts a. Left again at 0.3 s makes
		// c = 2, and the next Update sets x velocity to -15 * speed and resets both. If the second
		// press comes after 0.5 s, c has already dropped to 0 and the press counts as a first one.
		if (c == 1){
			a += Time.deltaTime;
			if (a > b){
				c = 0;
				a = 0;
			}
		}else if (c >= 2){
			if (L){
				mybody.velocity = new Vector2(-15*speed,mybody.velocity.y);
			}
			if (R){
				mybody.velocity = new Vector2(15*speed,mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		// Skill flags last 1.5 s (sk1), 1 s (sk2) and 5 s (sk3). Each counter is zeroed whenever
		// its flag is off, so every activation gets its full duration.
		if (sk1){
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f){
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}
		if (sk2){
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f){
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if (sk3){
			// While sk3 is set jumpHigh stays 0, so JuMp and SKK2 give no vertical lift. When sk3
			// ends, jumpHigh is set to 12 whatever it was before.
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 5f){
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// HealthPla.TruMau runs every frame until ht1 passes hu1. Then hurt, hurt1 and die are
		// cleared together. The hurt2 block below works the same way with TruNhiuMau and hu2.
		if (hurt1){
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1){
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2){
			hoi = false;
			HealthPla.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	void Aniim(){
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		// The speed parameter uses absolute x velocity, so left and right movement drive the same
		// animation.
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	public void Left(){
		// Facing is stored as the sign of localScale.x at a fixed scale of 4.4. ATTACKK and SKK2
		// read that sign to pick a direction.
		transform.localScale = new Vector3(-4.4f,4.4f,1f);
		L = true;
		if (!hurt && !die && !chet){
			c ++;
		}
	}
	public void Right(){
		transform.localScale = new Vector3(4.4f,4.4f,1f);
		R = true;
		if (!hurt && !die && !chet){
			c ++;
		}
	}
	public void Thooi(){
		R = false;
		L = false;
		// Horizontal motion stops at once and vertical velocity is kept, so a jump in progress
		// continues.
		mybody.velocity = new Vector2(0,mybody.velocity.y);
	}
	public void HoiSkil(){
			// hoi stays set until ThoiHoi runs or a hurt frame in Update clears it. While it is
			// set, no skill can start.
			hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	public void JuMp(){
		// A ground jump is always allowed. In the air only one extra jump is allowed, and it is
		// re-armed when ground is next detected.
		if (ground){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (!ground && !doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		// att is cleared by Update after MaxAttTimer seconds. The small forward push uses the
		// facing sign, not L or R.
		att = true;
		if (transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	public void Skill1 (){
		// The three skills exclude one another. Each also needs ground, no hurt and no hoi, and a
		// refused call changes nothing.
		if (!hurt && !sk3 && !sk2 && !hoi && ground){
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2 (){
		if (!hurt && !sk3 && !sk1 && !hoi && ground){
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2());
		}
	}
	IEnumerator SKK2(){
		// The launch waits 0.3 s and reads jumpHigh and facing only then. If sk3 has zeroed
		// jumpHigh, the launch is flat.
		yield return new WaitForSeconds(0.3f);
		if (transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed*3,jumpHigh);
		}else{
			mybody.velocity = new Vector2(-speed*3,jumpHigh);
		}
	}
	public void Skill3 (){
		if (!hurt && !sk1 && !sk2 && !hoi && ground){
			t3 = 0;
			sk3 = true;
		}
	}
 	void OnTriggerEnter2D(Collider2D col){
		// Random.Range(1,9) on ints returns 1 to 8, so h == 1 is a 1-in-8 roll. On that roll die
		// is set and the knockback is full speed away from the collider's x; otherwise it is half
		// speed.
		if (col.tag == "danh"){
			int h = Random.Range (1,9);
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			if (h == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
			}else{
			if (transform.position.x > col.transform.position.x){
			mybody.velocity = new Vector2(speed/2,0);
		}else{
			mybody.velocity = new Vector2(-speed/2,0);
		}
			}
		}
		if (col.tag == "da"){
			int h = Random.Range (1,9);
			hurt = true;
			hurt1 = true;
			if (h == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
			}else{
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			}
		}
		if (col.tag == "cau"){
			int h = Random.Range (1,9);
			hurt = true;
			hurt2 = true;
			if (h == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
			}else{
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			}
		}
		// box, bay, len, xg, kik and pun always set die. Apart from box, each launches with its
		// own velocity, and len and xg push straight up or down at twice jumpHigh.
		if (col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "len"){
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh*2);
		}
		if (col.tag == "xg"){
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,-jumpHigh*2);
		}
		if (col.tag == "kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "pun"){
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x){
			mybody.velocity = new Vector2(speed*2,jumpHigh);
		}else{
			mybody.velocity = new Vector2(-speed*2,jumpHigh);
		}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		// This runs on every physics step of an overlap. It sets the hurt flags again as soon as
		// Update clears them, and cau rolls the 1-in-8 chance again on each step.
		if (col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "giu"){
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "cau"){
			int h = Random.Range (1,9);
			hurt = true;
			hurt2 = true;
			if (h == 1){
				die = true;
				if (transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
			}else{
			if (transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed/2,0);
			}else{
				mybody.velocity = new Vector2(-speed/2,0);
			}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col){
		// dinh blocks held movement only while touching a wall in the air. Any stay contact that
		// is not both wall and airborne clears it.
		if (col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}else{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
