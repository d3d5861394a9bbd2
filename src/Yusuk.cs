/*
 * Runs a 2D fighter whose input arrives through public methods (Left, Right, Thooi, JuMp, ATTACKK,
 * Skill1–3, HoiSkil, ThoiHoi) that only set flags, velocities or counters. Update then reads those
 * flags each frame: it advances cooldown timers, applies walking and the double-press dash, and
 * ends attacks and skills after fixed durations. While a hit is active it also drains HealthPla
 * every frame. Trigger and collision callbacks set the hurt, die and dinh flags from collider tags
 * and apply knockback. Aniim copies the flags to the Animator each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Yusuk : MonoBehaviour {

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
	/// <summary>
	/// Counts Left/Right presses. One press opens a window of b seconds, timed by a; a second press
	/// inside it triggers a dash.
	/// </summary>
	private int c;
	private float a;
	private float b =0.5f;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1,t2,t3;
	public float max1, max2, max3;
	public bool hurt;
	public bool hurt1,hurt2;
	public float hu1, hu2;
	private float ht1, ht2;
	public bool die;
	public bool chet;
	public bool hoi;
	public bool dinh;
	/// <summary>
	/// Skill timers start at zero, so every skill counts as fully cooled down only after max1–max3
	/// seconds.
	/// </summary>
	void Start () {
        
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}
	
	
	void Update () {
		
			// These timers always advance. While hoi is set they get two extra increments, so they
			// run three times as fast: at 60 fps, 3/60 s per frame.
			t1+=Time.deltaTime;	
			t2+=Time.deltaTime;	
			t3+=Time.deltaTime;	
		if(hoi == true){
			t1+=2*Time.deltaTime;	
			t2+=2*Time.deltaTime;	
			t3+=2*Time.deltaTime;	
		}
		

		


		// Strictly below zero; a value of exactly 0 does not set chet.
		if(HealthPla.Mau < 0) {
			chet = true;
		}
			


		// Runs before the ground probe, so the Animator receives last frame's ground value.
		Aniim();

		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f, las);

		// Holding a direction reapplies full walking speed every frame unless hurt, clinging
		// (dinh) or knocked down.
		if(!hurt && !dinh && !die)
		{
		if(L)
		{
			mybody.velocity = new Vector2(-speed,mybody.velocity.y);
		}
		if (R)
		{
			mybody.velocity = new Vector2(speed,mybody.velocity.y);
		}

			
		}

		if(ground){doubleJump = false;}

		if(att)
		{
			attTimer +=Time.deltaTime;
			if(attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}

		}
		// A single press times out after 0.5 s. With two or more presses, a held direction is
		// pushed at 15 × speed for this one frame; for example, speed 5 gives 75. Both counters
		// then reset.
		if(c == 1)
		{
			a+=Time.deltaTime;
			if(a>b)
			{
				c=0;
				a=0;
				
				
			}
		}else if(c >= 2)
		{
			if(L)
			{
				mybody.velocity = new Vector2(-15*speed,mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(15*speed,mybody.velocity.y);
			}
			a=0;
			c=0;

		}

		// Each skill runs for a fixed time (sk1 1.5 s, sk2 1 s, sk3 1 s) and then clears its own
		// flag. Its counter is zeroed whenever the skill is inactive.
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
			// Jumping is disabled during sk3. Afterwards jumpHigh is set to 12, whatever it held
			// before.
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

		// HealthPla.TruMau is called on every frame of the hurt1 window, not once per hit. When
		// ht1 passes hu1, hurt, die and hurt1 all clear together.
		if(hurt1 == true){
			hoi = false;
			HealthPla.TruMau();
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
			HealthPla.TruNhiuMau();
			
			ht2+=Time.deltaTime;
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
			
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
		myanim.SetBool("chet",chet);
			
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
		
	}
	
	/// <summary>
	/// A negative x scale mirrors the sprite. That sign is also what ATTACKK reads as facing. A
	/// press only counts toward the dash when not hurt, down or chet.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3(-4.4f,4.4f,1f);
		L = true;
		if(hurt==false && die == false && chet == false){
		c+=1;
		}

	}
	public void Right()
	{
		transform.localScale = new Vector3(4.4f,4.4f,1f);
		R = true;
		if(hurt==false && die == false && chet == false){
			c+=1;
		}
	}
	/// <summary>
	/// Clears both direction flags and stops horizontal motion; vertical velocity is kept.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		
		mybody.velocity = new Vector2(0f,mybody.velocity.y);
		
	}

	public void HoiSkil(){
		
		hoi = true;


	}
	public void ThoiHoi(){
		hoi = false;


	}
	
	/// <summary>
	/// A ground jump does not set doubleJump. One more jump is then allowed in the air, and the
	/// ground check in Update resets it on landing.
	/// </summary>
	public void JuMp()
	{
		if(ground)
		{mybody.velocity = new Vector2( mybody.velocity.x, jumpHigh);}

		if(!doubleJump && !ground)
		{
			mybody.velocity = new Vector2( mybody.velocity.x, jumpHigh);

			
			doubleJump = true;
		}

	}

	/// <summary>
	/// Lunges at a quarter speed in the facing direction, taken from the sign of localScale.x.
	/// Update turns att off after MaxAttTimer seconds.
	/// </summary>
	public void ATTACKK()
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
	/// Starts only when grounded, not hurt, not in hoi and with no other skill running. It restarts
	/// t1 but does not compare it with max1.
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
	/// Random.Range(1,9) on ints yields 1–8. A hit therefore has a 1-in-8 chance to set die, with
	/// full-speed knockback away from the collider. Otherwise knockback is half speed. Vertical
	/// velocity is zeroed either way.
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
		// Sets a heavy hit and knockdown with no knockback.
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
		// "len" launches straight up at twice jumpHigh; "xg" below drives straight down at the
		// same magnitude.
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
		// Same as "kik" but with doubled horizontal knockback.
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
	/// Runs every physics step while overlapping, so "box", "giu" and "cau" keep re-arming the hurt
	/// windows. "cau" rerolls its knockdown chance on each step.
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
	/// <summary>
	/// Each contact's callback overwrites dinh. Any non-wall contact, or touching ground, clears
	/// it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if(col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}else{
			dinh = false;
		}
	}
	
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
