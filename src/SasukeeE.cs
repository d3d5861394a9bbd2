/*
 * Drives a computer-controlled copy of the fighter that targets one GameObject tagged "pla". Start
 * picks that target at random and Update picks again once it is gone. Each frame, Update runs the
 * timers, calls Movve for random actions after a 3-second start delay, turns to face the target
 * through delayed coroutines, and attacks whenever a linecast from stat to attt hits layer mask
 * mas. Skill, hurt and animation handling follows the player script, but damage goes to HealthEne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasukeeE : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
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
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;
	/// <summary>
	/// Counts up from zero to about 3 seconds after Start; Movve stays off until it exceeds 3.
	/// </summary>
	public float demm;
	public bool hoi;
	public float Hoii;
	/// <summary>
	/// Random length of the current hoi phase, set by HoiSkil; Hoii counts up toward it.
	/// </summary>
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	public bool tele;
	private float a;
	/// <summary>
	/// Cooldown in seconds between Movve dashes, measured by a while tele is set.
	/// </summary>
	private float b = 1.5f;
	/// <summary>
	/// Index into plaa of the current target; Random.Range(0, Length) with ints always yields a
	/// valid index.
	/// </summary>
	private int m;
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("pla");
		if(plaa.Length > 1){
			m = Random.Range(0, plaa.Length);
		}else{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed target compares equal to null under Unity's operator, which triggers a new
		// search. If none is found, m becomes 0 and the Length checks below skip all targeting.
		if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null)){
			plaa = GameObject.FindGameObjectsWithTag("pla");
			if(plaa.Length > 1){
				m = Random.Range(0, plaa.Length);
			}else{
				m = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// Example: if HoiSkil rolled hho = 2.0, hoi ends once Hoii reaches 2.0, after about two
		// seconds of t1–t3 running three times as fast.
		if(hoi){
			Hoii += Time.deltaTime;
			if(Hoii >= hho){
				hoi = false;
				Hoii = 0;
			}
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}else{
			Hoii = 0;
		}
		
		if(demm < 3){
			demm += Time.deltaTime;
		}
		Aniim();

		if(HealthEne.Mau<= 0){
			chet = true;
		}
		// Random movement stays off while hurt, dead, starting up, in hoi, or in sk1/sk2; sk3 does
		// not block it.
		if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi){
			Movve();
		}
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

		// A new coroutine starts every frame, and each flips the facing 0.5 s later, so the facing
		// follows where the target was half a second earlier.
		if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x ){
			StartCoroutine(XOOay1());
		}else if(plaa.Length > 0){
			StartCoroutine(XOOay2());

		}
		if(ground){
			doubleJump= false;
		}
		
		// The linecast is refreshed only outside hurt and skills; otherwise sightAtt keeps its
		// last value, and a hit also cancels hoi.
		if(!hurt && !sk1 && !sk2 && !sk3){
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		if(sightAtt){ 
			Attackk();
			hoi = false;
		}else{
			att = false;
		}
		if(tele){
			a += Time.deltaTime;
			if(a>b){
				tele = false;
				a = 0;
			}
		}


		// sk1 and sk2 freeze both movement and jumping, then restore speed 10 and jumpHigh 12
		// after more than 1 s and more than 2 s.
		if(sk1){
			speed = 0;
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1>1){
				speed = 10;
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}

		if(sk2){
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2>2){
				speed = 10;
				jumpHigh = 12f;
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3){
			jumpHigh = 0;
			// Random.Range(1,10) gives 1–9, so each sk3 frame attacks with a 1-in-9 chance.
			int ran1 = Random.Range(1,10);
			if(ran1 == 3 && !sk1 && !sk2){
				Attackk();
			}
			demSkil3 += Time.deltaTime;
			if(demSkil3>10){
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// HealthEne.TruMau is called every frame for as long as hurt1 stays set, until ht1 passes
		// hu1.
		if(hurt1){
			hoi = false;
			HealthEne.TruMau();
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
			HealthEne.TruNhiuMau();
			ht2 += Time.deltaTime;
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	IEnumerator XOOay1(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(-3,3,1);
	}
	IEnumerator XOOay2(){
		// sk2 is checked when the coroutine starts, not after the wait.
		if(!sk2){
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3(3,3,1);
		}
	}
	void Aniim(){
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("hoi", hoi);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
	}

	/// <summary>
	/// Rolls 1–99 once per call, and the bands never overlap: 1–10 walk, 11–14 stop if grounded,
	/// 20/30/40 skills if their clock has reached max1–max3, 50–60 dash at 5x speed if tele is
	/// clear, 80 jump, 83 hoi unless attacking. Because this runs every frame, how often each
	/// action happens depends on frame rate.
	/// </summary>
	void Movve(){
		int ran = Random.Range(1,100);
		if(!hurt){
			if( ran >=1 && ran <=10){
				if(transform.localScale.x>0){
						mybody.velocity = new Vector2(speed, mybody.velocity.y);
					}else{
						mybody.velocity = new Vector2(-speed, mybody.velocity.y);
					}
			}
			if( ran >= 50 && ran<= 60 && !tele){
					if(transform.localScale.x>0){
						mybody.velocity = new Vector2(5f*speed, mybody.velocity.y);
					}else{
						mybody.velocity = new Vector2(-5f*speed, mybody.velocity.y);
					}
					tele = true;
			}
			if(ran > 10 && ran <15){
				if(ground){
					mybody.velocity = new Vector2(0, mybody.velocity.y);
				}
			}
			if(ran == 80){
				Jumpp();
			}
			if(ran == 83 && !att){
				HoiSkil();
			}
 			if(ran == 20 && t1>=max1){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1();
			}
			if(ran == 30 && t2>=max2){
				Skill2();
			}
			if(ran == 40 && t3>=max3){
				Skill3();
			}
		}
	}

	public void HoiSkil(){
		// The float overload of Random.Range gives a hoi length between 1 and 3.5 seconds.
		hho = Random.Range(1f,3.5f);
		hoi = true;
	}

	public void Jumpp(){
		
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}

		// Unlike the player's jump, this branch has no ground test, so a grounded call also sets
		// doubleJump; Update clears it again while ground is true.
		if(!doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk(){
		att = true;
		if(transform.localScale.x>0){
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Same start rules as the player: grounded, not hurt, not in hoi, and no blocking skill
	/// active.
	/// </summary>
	public void Skill1(){
		if(!hurt && !sk2 &&!hoi && ground){
			t1 = 0;
			sk1 = true;
		}
	}

	public void Skill2(){
		if(!hurt && !sk1 && !hoi && ground){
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

	
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Returns 1–8: a 1-in-8 chance of die with full-speed knockback away from the
			// collider, otherwise half speed, with vertical velocity zeroed.
			int ran = Random.Range(1,9);
			if(ran==1){
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		if(col.tag == "da"){
			hurt = true;
			hurt1 = true;
			int ran = Random.Range(1,9);
			if(ran==1){
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int ran = Random.Range(1,9);
			if(ran==1){
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// These tags always set die and differ only in the hurt timer they start and the launch
		// they apply.
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
		 
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
		}

 		if(col.tag == "len"){
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, jumpHigh*2f);
		}
		if(col.tag == "xg"){
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, - jumpHigh*2f);
		}
		if(col.tag == "kik"){
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed, jumpHigh);
				}
		}
		if(col.tag == "pun"){
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed*2f, jumpHigh);
				}else{
					mybody.velocity = new Vector2(-speed*2f, jumpHigh);
				}
		}
	}
	/// <summary>
	/// Runs on every physics step during overlap, so "cau" rolls again on each step and "box" and
	/// "giu" keep their hurt flags set.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
		}
    		
		if(col.tag == "giu"){
			hurt = true;
			hurt1 = true;
		}
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
			int ran = Random.Range(1,9);
			if(ran==1){
				die = true;
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else
			{
				if(transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
	}
}
