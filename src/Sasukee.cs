/*
 * Drives a player-controlled 2D fighter. The public input methods (Left, Right, Thooi, JuMp,
 * ATTACKK, Skill1–3, HoiSkil, ThoiHoi) only set flags and velocity. Each frame, Update advances
 * the cooldown and state timers, steers from the L/R flags, and clears attack, skill and hurt
 * states once their timers expire. Aniim copies all of these flags to the Animator. Trigger
 * callbacks choose hurt, die and knockback from the other collider's tag, and while hurt1 or hurt2
 * is set, Update drains HealthPla every frame.
 */
using UnityEngine;

public class Sasukee : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Right and Left set these flags, and only Thooi clears them; while either is set, Update
	/// drives horizontal velocity at ±speed.
	/// </summary>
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
	/// Counts Left/Right presses made while not hurt, die or chet; Update turns a second press
	/// within b seconds of the first into a dash.
	/// </summary>
	private int c;
	private float a;
	private float b = 0.5f;
	public bool hoi;
	public bool dinh;
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// t1–t3 are cooldown clocks that Skill1–3 reset to zero; while hoi is set, the block below
		// adds 2x on top, so they run three times as fast.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
			
		}
		// The test is strict, so a health of exactly zero does not set chet here.
		if(HealthPla.Mau<0){
			chet= true;
		}
		Aniim();
		// OverlapCircle returns a collider or null, and Unity's implicit bool turns that into "a
		// collider on layer mask las lies within 0.1 units of ce".
		ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		if(!hurt && !dinh && !die){
			if(L){
				mybody.velocity = new Vector2(-speed, mybody.velocity.y);
			}
			if(R){
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump= false;
		}
		if(att){
			attTimer += Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer = 0;
				att = false;
			}
		}
		// Example with b = 0.5: one press sets c to 1 and a starts counting; if a passes 0.5
		// first, both reset. A second press in time makes c 2, so this frame's velocity becomes
		// ±15·speed, which next frame's steering overwrites with ±speed if L or R is still set.
		if(c==1){
			a+= Time.deltaTime;
			if(a>b){
				c = 0;
				a = 0;
			}
			
		}else if(c>=2){
			if(L){
				mybody.velocity = new Vector2(-15f*speed, mybody.velocity.y);
			}
			if(R){
				mybody.velocity = new Vector2(15f*speed, mybody.velocity.y);
			}
			a = 0;;
			c = 0;
		}

		// Each skill holds jumpHigh at 0 while active and restores 12 on expiry: sk1 after more
		// than 1 s, sk2 after more than 2 s, sk3 after more than 10 s. Inactive skills keep their
		// counter at zero.
		if(sk1){
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if(demSkil1>1){
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}

		if(sk2){
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if(demSkil2>2){
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3){
			// sk3 also halves movement to 5 and restores 10 when it ends.
			speed = 5;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if(demSkil3>10){
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		// TruMau runs every frame for as long as hurt1 stays set, so the total drained grows with
		// frame count over the hu1 window; ending the window also clears die.
		if(hurt1){
			hoi = false;
			HealthPla.TruMau();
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
			HealthPla.TruNhiuMau();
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
	/// The string parameter names must match those in the Animator controller; speed is sent as an
	/// absolute value, so it carries no direction.
	/// </summary>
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


	public void Left(){
		// The sign of localScale.x records the facing; ATTACKK reads it to choose the lunge
		// direction.
		transform.localScale = new Vector3(-3,3,1);
		L = true;
		if(!hurt && !die && !chet){
			c++;
		}
	}

	public void Right(){
		transform.localScale = new Vector3(3,3,1);
		R = true;
		if(!hurt && !die && !chet){
			c++;
		}
	}
	
	public void Thooi(){
			R = false;
			L = false;
			// Zeroes only the horizontal velocity, so a jump or fall keeps going.
			mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	
	public void HoiSkil(){
		hoi = true;
	}

	public void ThoiHoi(){
		hoi = false;
	}

	public void JuMp(){
		// The second branch runs only in the air and only once per airtime, because Update clears
		// doubleJump whenever ground is true.
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}

		if(!ground && !doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void ATTACKK(){
		att = true;
		if(transform.localScale.x>0){
			// A short lunge at a quarter of speed in the facing direction.
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}else{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1(){
		// A skill starts only on the ground, outside hurt and hoi, and not over a blocking skill;
		// starting it resets that skill's cooldown clock.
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
			t3= 0;
			sk3 = true;
		}
	}

	
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			// Random.Range with int arguments excludes the upper bound and returns 1–8, so there
			// is a 1-in-8 chance of die with knockback at full speed away from the collider.
			// Otherwise the knockback is half speed, and in both cases vertical velocity is
			// zeroed.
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
		// The tags below always set die; they differ only in which hurt timer they start and in
		// how they launch the body.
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
			// Launches straight up at twice jumpHigh, while "xg" launches straight down at the
			// same magnitude.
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
	/// Runs on every physics step while overlapping, so "cau" rolls its 1-in-8 chance again on each
	/// step and "box" keeps re-arming hurt2.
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

	void OnCollisionStay2D(Collision2D col){
		// This callback runs once for each body in contact, so a non-wall contact in the same step
		// can set dinh back to false.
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
