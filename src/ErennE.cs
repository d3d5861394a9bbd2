/*
 * Drives a computer-controlled fighter with the same flags, skills, hurt handling and trigger
 * reactions as the player script, but chooses actions itself. It targets one randomly picked
 * object tagged "pla" and picks again when that target is gone. It turns toward the target after
 * half a second and attacks whenever a linecast hits the mas layers. After a 3-second start delay,
 * Movve rolls a random number each frame to pick a walk, stop, dash, jump, hoi or skill. Damage
 * goes through HealthEne, and chet is set once HealthEne.Mau reaches zero.
 */
using UnityEngine;
using System.Collections;
public class ErennE : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// plaa holds the candidate targets, and m indexes the current one.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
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
	/// <summary>
	/// demm holds back Movve for the first 3 seconds after Start.
	/// </summary>
	public float demm;
	public bool hoi;
	/// <summary>
	/// Hoii counts time in the current hoi, and hho is its random length set by HoiSkil.
	/// </summary>
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// a times the cooldown after a dash (tele), and b is that cooldown in seconds.
	/// </summary>
	private float a;
	private int m;
	public bool tele;
	private float b = 1.5f;
	// Use this for initialization
	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		if (plaa.Length > 1){
			// The integer Random.Range excludes its upper bound, so m is always a valid index.
			// With one or zero objects found, m is 0, and the later Length checks keep an empty
			// array from being indexed.
			m = Random.Range(0,plaa.Length);
		}else{
			m = 0;
		}
		t1 = 0;t2 = 0;t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	// Update is called once per frame
	void Update () {
		// && binds tighter than ||, so plaa[m] is read only when the array is non-empty. A
		// destroyed target compares equal to null under Unity's == and triggers a new search.
		if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null){
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if (plaa.Length > 1){
				m = Random.Range(0,plaa.Length);
			}else{
				m = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if(hoi){
			Hoii += Time.deltaTime;
			// hoi ends by itself after hho seconds, and Hoii is reset whenever hoi is off.
			if (Hoii >= hho){
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}else{
			Hoii = 0;
		}
		if (demm < 3){
			demm += Time.deltaTime;
		}
		Aniim ();
		if (HealthEne.Mau <= 0){
			chet = true;
		}
		// demm stops rising just past 3, so this check passes from then on.
		if (!hurt && demm> 3 && !chet && !die && !sk1 && !sk2 && !hoi){
			Movve ();
		}
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// A new coroutine starts every frame. Each one checks which side the target is on now and
		// flips the facing 0.5 s later, so facing lags the target by half a second.
		if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x){
			StartCoroutine(XOOay1());
		}else if (plaa.Length > 0){
			StartCoroutine(XOOay2());
		}
		if (ground){
			doubleJump = false;
		}
		if (!hurt && !sk1 && !sk2 && !sk3){
			Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
			// sightAtt updates only while not hurt and with no skill active. Otherwise it keeps
			// its last value, and a true value keeps triggering attacks.
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
		}
		if (sightAtt){
			Attackk();
			// Any sighted attack cancels hoi. Losing sight clears att at once, without waiting for
			// MaxAttTimer.
			hoi = false;
		}else{
			att = false;
		}
		if(tele){
			a += Time.deltaTime;
			if (a > b){
				tele = false;
				a = 0;
			}
		}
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
			jumpHigh = 0;
			// On int ints from 1 to 9, h == 3 gives a 1-in-9 chance per frame of attacking during
			// sk3.
			int h = Random.Range (1,10);
			if (h == 3){
				Attackk();
			}
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 5f){
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// Same as the player script, but with HealthEne, the damage runs every frame until hu1 or
		// hu2 passes.
		if (hurt1){
			hoi = false;
			HealthEne.TruMau();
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
			HealthEne.TruNhiuMau();
			ht2 += Time.deltaTime;
			if (ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	IEnumerator XOOay1(){
		if (!sk2){
			yield return new WaitForSeconds(0.5f);
			// sk2 is checked before the wait, not after it, so a flip queued before Skill2 can
			// still land during the skill's launch.
			transform.localScale = new Vector3(-4.4f,4.4f,1f);
		}
	}
		IEnumerator XOOay2(){
		if (!sk2){
			yield return new WaitForSeconds(0.5f);
			transform.localScale = new Vector3(4.4f,4.4f,1f);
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
		myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
	}
	void Movve(){
		// q runs from 1 to 99 and is rolled every frame. Values 1 to 10 walk forward, 11 to 14
		// stop on ground, and 50 to 60 dash at 5 * speed unless tele is set. 20, 30 and 40 start
		// skills when their timer has reached max1, max2 or max3; 80 jumps, and 83 starts hoi
		// unless attacking. Values in between do nothing.
		int q = Random.Range (1,100);
		if (!hurt){
			if (q >= 1 && q <= 10){
				if (transform.localScale.x > 0){
					mybody.velocity = new Vector2(speed,mybody.velocity.y);
				}else{
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
			}
			if (q >= 50 && q <= 60 && !tele){
				if (transform.localScale.x > 0){
					mybody.velocity = new Vector2(5* speed,mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-5* speed,mybody.velocity.y);
				}
				tele = true;
			}
			if (q > 10 && q < 15  && ground){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
			}
			if (q == 80){
				Jumpp();
			}
			if (q == 83 && !att){
				HoiSkil();
			}
			if (q == 20 && t1 >= max1){
				mybody.velocity = new Vector2(0,mybody.velocity.y);
				Skill1();
			}
			if (q == 30 && t2 >= max2){
				Skill2();
			}
			if (q == 40 && t3 >= max3){
				Skill3();
			}
		}
	}
	public void HoiSkil(){
		// The float Random.Range includes both ends, so hoi lasts between 1 and 3.5 seconds.
		hho = Random.Range (1f,3.5f);
		hoi = true;
	}
	public void Jumpp(){
		// Unlike the player's JuMp, the second test has no !ground, so a ground jump also uses up
		// doubleJump until Update sees ground again.
		if (ground){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if (!doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	public void Skill1 (){
		// These use the same gating as the player's skills. Movve also requires the matching timer
		// to have reached max1, max2 or max3.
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
		// The launch waits 0.3 s, then uses speed * 3 in the facing direction and the current
		// jumpHigh.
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
 	/// <summary>
 	/// This matches the player's trigger handling, including the 1-in-8 strong knockback from
 	/// Random.Range(1,9).
 	/// </summary>
 	void OnTriggerEnter2D(Collider2D col){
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
	/// <summary>
	/// While overlapping, this runs every physics step. cau re-rolls its knockback each step, and
	/// box, giu and cau set the hurt flags again as soon as they clear.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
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
}
