/*
 * Drives a computer-controlled fighter with the same skill, hurt and knockback rules as the player
 * script, but its actions come from random rolls instead of input. Start collects the objects
 * tagged "pla" and picks one as the target, and Update picks again if that target disappears.
 * After a 3-second start delay, and only while idle, Movve rolls once per frame to walk, dash,
 * stop, jump, enter hoi or use a skill. Facing follows the target through delayed coroutines. A
 * linecast from stat to attt decides when to attack, and hits drain HealthEne for as long as a
 * hurt window lasts.
 */
using UnityEngine;
using System.Collections;

public class YusukeEE : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	/// <summary>
	/// Candidate targets; m indexes the current one.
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
	public float attTimer;
	public float MaxAttTimer;

	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;

	public float t1,t2,t3;
	public float max1, max2, max3;

	public bool hurt;
	public bool hurt1,hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;

	public bool chet;

	/// <summary>
	/// Seconds since start, capped once it reaches 3. Movve stays off until it exceeds 3.
	/// </summary>
	public float demm;
	public bool hoi;
	/// <summary>
	/// Time spent in hoi. hho is that hoi's random length, chosen in HoiSkil.
	/// </summary>
	public float Hoii;
	private float hho;

	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
	/// <summary>
	/// a times the dash cooldown; tele blocks new dashes until a exceeds b, which is 1.5 s.
	/// </summary>
	private float a;
	private float b = 1.5f;
	public bool tele;

	private int m;

	void Start () {
		demm = 0;
		plaa = GameObject.FindGameObjectsWithTag("pla");
		if(plaa.Length > 1){
		// The int overload excludes its maximum, so m is always a valid index.
		m = Random.Range(0,plaa.Length);
		}else{
			m = 0;
		}
		
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// A destroyed target compares equal to null in Unity, which triggers a fresh search. If
		// nothing tagged "pla" exists, plaa stays empty and m is 0.
		if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
		{
			plaa = GameObject.FindGameObjectsWithTag("pla");
			if(plaa.Length > 1){
				m = Random.Range(0,plaa.Length);
			}else{m =0;}
		}

		t1+=Time.deltaTime;	
		t2+=Time.deltaTime;	
		t3+=Time.deltaTime;	
		// hoi ends by itself after hho seconds. Meanwhile the skill timers run three times as
		// fast, as in the player script.
		if(hoi == true){
			Hoii+=Time.deltaTime;
			if(Hoii >= hho){
				hoi = false;
				Hoii = 0;
			}

			t1+=2*Time.deltaTime;	
			t2+=2*Time.deltaTime;	
			t3+=2*Time.deltaTime;
		}else{
			Hoii = 0;
		}
		
		if(demm <3){
				demm+=Time.deltaTime;
			}

		Aniim();

		if(HealthEne.Mau <= 0) {
			chet = true;
		}
		// Movve is skipped during the opening delay and whenever any hurt, down, skill or hoi
		// state is active.
		if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi){
			Movve();
		}

		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f, las);

		// A new coroutine starts every frame. Each one sets facing after 0.5 s, so the scale ends
		// up matching the target's side as it was half a second earlier.
		if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
		{
			StartCoroutine(XOOay1());
		}else if(plaa.Length > 0){
			StartCoroutine(XOOay2());
		}

		if(ground){doubleJump = false;}

		// While hurt or using a skill, the sight test is skipped and sightAtt keeps its previous
		// value.
		if(!hurt && !sk1 && !sk2 && !sk3)
		{
			Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
		

		}

		// Unlike the player, att has no timer here; it simply mirrors sightAtt. Attacking also
		// cancels hoi.
		if(sightAtt)
		{
			Attackk();
			hoi = false;
		}else{
			att =false;
		}

		if(tele){
			a+=Time.deltaTime;
			if(a>b)
			{
				tele = false;
				a = 0;
			}
		}
		// Skill durations and the sk3 jump lock match the player script, including the reset of
		// jumpHigh to 12.
		if(sk1){
			demSkil1+=Time.deltaTime;
			if(demSkil1 > 1.5f){
				demSkil1 = 0;
				sk1 = false;
			}

		}else{
			demSkil1 = 0;
		}
		if(sk2){
			demSkil2+=Time.deltaTime;
			if(demSkil2 > 1f){
				demSkil2 = 0;
				sk2 = false;
			}

		}else{
			demSkil2 = 0;
		}
		if(sk3){
			jumpHigh = 0;
			demSkil3+=Time.deltaTime;
			if(demSkil3 > 1){
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;

			}

		}else{
			demSkil3 = 0;
		}

		// Damage is applied through HealthEne on every frame of the hurt window, until ht1 passes
		// hu1 (or ht2 passes hu2).
		if(hurt1 == true){
			hoi = false;
			HealthEne.TruMau();
			ht1+=Time.deltaTime;
			if(ht1 > hu1){
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}

		if(hurt2 == true){
			hoi = false;
			HealthEne.TruNhiuMau();
			
			ht2+=Time.deltaTime;
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}

	/// <summary>
	/// Waits 0.5 s, then faces left; XOOay2 faces right.
	/// </summary>
	IEnumerator XOOay1(){

		yield return new WaitForSeconds(0.5f);

		transform.localScale = new Vector3(-4.4f,4.4f,1f);



	}

	IEnumerator XOOay2(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(4.4f,4.4f,1f);
		
	}
	void Aniim()
	{
		myanim.SetBool("ground",ground);
		myanim.SetBool("att",att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool("hurt",hurt);
		myanim.SetBool("die",die);
		myanim.SetBool("hoi",hoi);
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
		myanim.SetBool("chet",chet);

		
	}

	/// <summary>
	/// c is 1–99. Rolls 1–10 walk forward. Rolls 50–60 dash at 5 × speed when no cooldown is
	/// running; with speed 3 that gives 15, and tele then blocks dashes for 1.5 s. Rolls 11–14 stop
	/// on the ground, 80 jumps, and 83 enters hoi unless attacking. Rolls 20, 30 and 40 try a skill
	/// once its timer has reached max1–max3. Every other roll does nothing that frame.
	/// </summary>
	void Movve()
	{
		int c = Random.Range(1,100);
		if(!hurt){
			if(c >= 1 && c <=10 )
			{
				if(transform.localScale.x>0){
					mybody.velocity = new Vector2(speed,mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-speed,mybody.velocity.y);
				}
			}
			if(c >= 50 && c <=60 && !tele )
			{
				if(transform.localScale.x>0){
				mybody.velocity = new Vector2(5*speed,mybody.velocity.y);
				}else{
					mybody.velocity = new Vector2(-5*speed,mybody.velocity.y);
				}
				tele = true;
			}
		if(c > 10 && c < 15 && ground)
			{
			mybody.velocity = new Vector2(0,mybody.velocity.y);
			
			}
			if(c == 80 )
			{
				Jumpp();
			}
			if(c == 83 && !att)
			{
				HoiSkil();
			}
			if(c ==20 && t1 >= max1)
			{
				mybody.velocity = new Vector2(0,mybody.velocity.y);
				Skill1();
			}

			if(c == 30 && t2 >= max2)
			{
				Skill2();
			}
			if(c == 40 && t3 >= max3)
			{
				Skill3();
			}
		}
	}
	/// <summary>
	/// The float overload includes both ends, so hoi lasts 1–3.5 s.
	/// </summary>
	public void HoiSkil(){
		
		hho = Random.Range(1f,3.5f);
		hoi = true;
		
		
	}
	
	
	
	/// <summary>
	/// With no ground test on the second branch, a ground jump also sets doubleJump. Update clears
	/// the flag again on any grounded frame.
	/// </summary>
	public void Jumpp()
	{
		if(ground)
		{mybody.velocity = new Vector2( mybody.velocity.x, jumpHigh);}

		if(!doubleJump)
		{
			mybody.velocity = new Vector2( mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
		
	}
	
	/// <summary>
	/// Same quarter-speed lunge in the facing direction as the player's ATTACKK.
	/// </summary>
	public void Attackk()
	{
		att = true;
		if(transform.localScale.x>0)
		{
			
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
		}
		
		
		
	}
	/// <summary>
	/// Same gating as the player's skills. The cooldown check happens in Movve before these are
	/// called.
	/// </summary>
	public void Skill1()
	{
		if(!hurt && !sk3 && !sk2 && !hoi){
			if(ground){
				t1 = 0;
				
				sk1 = true;
			}}
		
	}
	
	public void Skill2()
	{
		if(!hurt && !sk3 && !sk1 && !hoi){
			if(ground){
				t2 = 0;
				;
				sk2 = true;}
		}
		
	}
	
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi){
			if(ground){
				t3 = 0;
				
				sk3 = true;}
			
		}
	}

	/// <summary>
	/// Hit handling matches the player script: a 1-in-8 knockdown roll for "danh", "da" and "cau",
	/// and a forced knockdown with set knockback for the other tags.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int ran = Random.Range(1,9);
			if(ran == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
				
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
				
			}
			
		}
		
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int ran = Random.Range(1,9);
			if(ran == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
				
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
				
			}
			
		}
		
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int ran = Random.Range(1,9);
			if(ran == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
				
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
				
			}
			
		}
		if (col.tag == "box") {
			
			hurt = true;
			hurt2 = true;
			die = true;
			
		}
		
		
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,jumpHigh*2);
			
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0,-jumpHigh*2);
			
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			
			
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed,jumpHigh);
			}
		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed*2,jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed*2,jumpHigh);
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Re-applied every physics step while overlapping, exactly as in the player script.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col) {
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
			int ran = Random.Range(1,9);
			if(ran == 1){
				die = true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed,0);
				}else{
					mybody.velocity = new Vector2(-speed,0);
				}
				
			}else{
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed/2,0);
				}else{
					mybody.velocity = new Vector2(-speed/2,0);
				}
				
			}
			
		}
		
	}
}
