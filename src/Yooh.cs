/*
 * Drives a player-controlled 2D fighter. Public input calls set flags, and Update turns those
 * flags into Rigidbody2D velocity, timers and animator parameters each frame. Trigger and
 * collision callbacks set hurt, hurt1, hurt2, die and dinh, along with a knockback velocity;
 * Update later counts those states down and clears them. Ground is sampled each frame from a small
 * circle at ce against las, and it gates jumping and skills. Health lives in the static HealthPla
 * class: its Mau decides chet, and it is drained while a hurt state lasts.
 */
using UnityEngine;

public class Yooh : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	public float speed;
	public float jumpHigh;

	/// <summary>
	/// Held-direction flags set by Left and Right. Only Thooi clears them, so Update keeps
	/// reapplying their velocity every frame while they are set.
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

	/// <summary>
	/// Each skill flag zeroes speed and jumpHigh for just over one second in Update, then restores
	/// them to 10 and 12, not to the inspector values.
	/// </summary>
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Time since each skill was last started. Skill1-3 reset these counters and Update advances
	/// them.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;

	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	/// <summary>
	/// hu1 and hu2 are how long hurt1 and hurt2 last; ht1 and ht2 count up to them.
	/// </summary>
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;

	public bool die;

	public bool chet;


	public bool hoi;

	/// <summary>
	/// Double-tap state: Left and Right count taps, and a second tap within tapWindow seconds of
	/// the first triggers a dash in Update.
	/// </summary>
	private float tapTimer;
	private int tapCount;
	private float tapWindow=0.5f;

	public bool dinh;
	// Use this for initialization
	void Start () {

		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;


		// With hoi set, each counter gains an extra 2×deltaTime on top of the line above, so the
		// counters run at three times normal speed.
		if (hoi) {
			t1 += 2* Time.deltaTime;
			t2 += 2* Time.deltaTime;
			t3 += 2* Time.deltaTime;
		
		}
		
		// chet latches true once health drops below zero; nothing in this class clears it.
		if (HealthPla.Mau < 0f) {
			chet = true;
		}

		

	

		// Aniim runs before the ground test below, so the animator's ground value lags one frame
		// behind.
		Aniim ();

		// OverlapCircle returns a collider or null, and the implicit bool conversion makes ground
		// true when any collider on las lies within 0.1 units of ce.
		ground = Physics2D.OverlapCircle (ce.transform.position,0.1f,las);

		// Held input is ignored while hurt, dinh or die is set. If both L and R are set, R is
		// applied last and wins.
		if (!hurt && !dinh && !die) {
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				
			}
			
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				
			}
			


		}
		// Touching ground restores the single air jump that JuMp spends.
		if (ground) {
			doubleJump = false;

		}





		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0f;
				att = false;
			}

		}
		// After one tap the window timer runs, and once it passes 0.5 s the tap is forgotten. A
		// second tap inside the window sets 15 times speed in the held direction for this frame
		// (speed 10 gives ±150), then resets the count; hurt and dinh do not block this.
		if (tapCount == 1) {
			tapTimer += Time.deltaTime;
			if (tapTimer > tapWindow) {
				tapCount = 0;
				tapTimer = 0f;
			}
		} else if (tapCount >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15f * speed, mybody.velocity.y);
				
			}
			if (R) {
				mybody.velocity = new Vector2 (15f * speed, mybody.velocity.y);
				
			}
			tapTimer = 0f;
			tapCount = 0;
		}

		if (sk1) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil1 += Time.deltaTime;

			// The strict comparison keeps the skill active until the first frame after one full
			// second.
			if (demSkil1 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil1 = 0f;
				sk1 = false;
			}
		} else {
			demSkil1 = 0f;
		}

		if (sk2) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil2 += Time.deltaTime;

			if (demSkil2 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil2 = 0f;
				sk2 = false;
			}
		} else {
			demSkil2 = 0f;
		}

		if (sk3) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;

			if (demSkil3 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0f;
				sk3 = false;
			}
		} else {
			demSkil3 = 0f;
		}

		// While hurt1 holds, HealthPla.TruMau is called every frame rather than once, until ht1
		// passes hu1. Ending also clears die and the shared hurt flag, even if hurt2 is still
		// counting.
		if (hurt1) {
			hoi=false;
			HealthPla.TruMau();
			ht1 +=Time.deltaTime;
			
			if(ht1 >hu1){
				die=false;
				ht1=0f;
				hurt=false;
				hurt1=false;
			}
			
		}
		// Same as above for hurt2, using hu2 and HealthPla.TruNhiuMau.
		if (hurt2) {
			hoi=false;
			HealthPla.TruNhiuMau();
			ht2 +=Time.deltaTime;
			
			if(ht2 >hu2){
				die=false;
				ht2=0f;
				hurt=false;
				hurt2=false;
			}
			
		}


	}
	/// <summary>
	/// Copies the state flags into Animator parameters; speed is the absolute horizontal velocity,
	/// so facing direction does not change it.
	/// </summary>
	private void Aniim(){
		
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool("die",die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);
		
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));

	}







	/// <summary>
	/// Faces left by a negative x scale at a fixed size of 4.4. No tap is counted while hurt, die
	/// or chet is set.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3(-4.4f, 4.4f, 1f);

		L = true;
		if (!hurt && !die && !chet) {
			tapCount++;
		}

	}
	public void Right(){
		transform.localScale = new Vector3(4.4f, 4.4f, 1f);
		R = true;
	if (!hurt && !die && !chet) {
			tapCount++;
		}
	}
	/// <summary>
	/// Releases both directions and stops horizontal motion at once, keeping the vertical velocity.
	/// </summary>
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0f, mybody.velocity.y);
	}




	public void HoiSkil(){
		hoi=true;
		
	}
	public void ThoiHoi(){
		hoi=false;
		
	}

	/// <summary>
	/// ground does not change between the two checks, so at most one branch runs: a grounded jump,
	/// or one air jump until Update resets doubleJump on ground.
	/// </summary>
	public void JuMp(){
		
		
		
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		
		}
		
		if (!ground && !doubleJump ) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump=true;
		
		}
		
		
		
	}

	/// <summary>
	/// Lunges in the facing direction, read from the sign of the x scale, at a quarter of speed.
	/// att stays set until attTimer passes MaxAttTimer.
	/// </summary>
	public void ATTACKK(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Needs ground and no other skill, hurt or hoi. Calling again while sk1 runs just resets t1.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk3 && !sk2  && !hoi && ground) {
			t1=0f;
			sk1 = true;
			
			
		}
	}
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2=0f;
			sk2 = true;
			
			
		}
	}
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3=0f;
			sk3 = true;
			
			
		}
	}
	/// <summary>
	/// Each matching tag sets a hurt state and a velocity pushing away from the collider: positive
	/// x when this object is to its right. For "danh", "da" and "cau", Random.Range(1,9) yields 1
	/// to 8, so roll 1 (one chance in eight) sets die with a full-speed push. Otherwise the push is
	/// half speed, for example 10 or 5 at speed 10, with vertical velocity zeroed.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt= true;
			hurt1=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
				
				
				
				}
				
			}

		}
		if (col.tag == "da") {
			hurt= true;
			hurt1=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		if (col.tag == "cau") {
			hurt= true;
			hurt2=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		// "box" sets die without any push.
		if (col.tag == "box") {
			hurt= true;
			hurt2=true;
			die=true;
			

		}
		// "bay", "kik" and "pun" also lift by jumpHigh; "pun" doubles the horizontal push.
		if (col.tag == "bay") {
			hurt= true;
			hurt1=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
				
				
			}
			
			
		}
		// "len" and "xg" launch straight up or straight down at twice jumpHigh.
		if (col.tag == "len") {
			hurt= true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0f,jumpHigh*2);
			
		}
		if (col.tag == "xg") {
			hurt= true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0f,-jumpHigh*2);
			
		}
		if (col.tag == "kik") {
			hurt= true;
			hurt2=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
				
				
			}
			
			
		}
		if (col.tag == "pun") {
			hurt= true;
			hurt2=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed*2,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed*2,jumpHigh);
				
				
			}
			
			
		}
		


	}

	/// <summary>
	/// Stay repeats every physics step while overlapping. "box" and "giu" keep setting their hurt
	/// flags again after Update clears them, and "cau" rerolls its one-in-eight chance each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt= true;
			hurt2=true;
			die=true;
			
			
		}
		if (col.tag == "giu") {
			hurt= true;
			hurt1=true;
			
		
		}


		if (col.tag == "cau") {
			hurt= true;
			hurt2=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}

	
	}

	/// <summary>
	/// dinh is true only while touching a "wall"-tagged collider in the air. A stay callback from
	/// any other collider sets it false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;

		}else{
			dinh = false;
		}

	}

	/// <summary>
	/// Leaving a wall clears dinh, so held input moves the body again.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
			
		}
		
	}
}
