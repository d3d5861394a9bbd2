/*
 * Drives a 2D fighter through outside calls. Left, Right, Thooi, JuMp, ATTACKK, Skill1–Skill3 and
 * HoiSkil/ThoiHoi only set flags or velocities. Update turns those flags into movement, timed
 * skill and hurt phases, and HealthPla calls. Trigger and collision callbacks set the hurt, die
 * and dinh flags and apply knockback. Aniim copies the flags to Animator parameters every frame,
 * and Start must cache both components before Update reads them.
 */
using UnityEngine;
using System.Collections;

public class Acee : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed, jumpHigh;
	/// <summary>
	/// Set by Left/Right and cleared only by Thooi; while one is set, Update reapplies the
	/// horizontal speed every frame.
	/// </summary>
	private bool  R, L;
	public bool ground, doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer, MaxAttTimer;
	public GameObject vong;
	//skill
	public bool sk1,sk2,sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1,max2,max3;
//HURT
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	private float ht1,ht2;
	public bool die,chet;
	public bool hoi, dinh;
	/// <summary>
	/// c counts Left/Right presses, a times the wait since the first press, and b is the window in
	/// seconds; two presses inside b trigger a dash in Update.
	/// </summary>
	private int c;
	private float a;
	private float b=0.5f;
	// Use this for initialization
	void Start () {
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		}

	// Update is called once per frame
	void Update () {
		// The cooldown clocks count up from the moment Skill1–3 reset them. While hoi is set they
		// gain an extra 2×deltaTime, so they run three times as fast.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi) {						
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (HealthPla.Mau < 0) {
			chet = true;
		}
		Aniim ();
			// Aniim runs above, so the Animator sees last frame's ground value. The check is a
			// circle of radius 0.1 at ce, tested against las.
			ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
				// Held direction drives velocity only when the body is not hurt, not held by a
				// wall (dinh) and not in die.
				if (!hurt && !dinh && !die) {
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
				if (att) {
					attTimer += Time.deltaTime;
					if (attTimer > MaxAttTimer) {
						attTimer = 0;
						att = false;				
					}
				}
		// Trace with b=0.5: a press at t=0 gives c=1 and a starts counting. With no second press
		// by 0.5s, c and a reset. A second press at 0.3s gives c=2, and the branch below fires on
		// the next frame.
		if (c==1) {
			a+= Time.deltaTime;
			if(a > b){
				c=0;
				a=0;
			}
			
		}
		else if(c>=2){
			// The dash is one frame of horizontal velocity at 15×speed in the held direction. If
			// neither L nor R is held, the counters reset with no dash.
			if (L) {					
				mybody.velocity = new Vector2 (-15f*speed , mybody.velocity.y);
			}				
			if (R) {
				mybody.velocity = new Vector2 (15f*speed, mybody.velocity.y);
			}
			a = 0;

			c=0;

		}
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 0.5) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		// sk2 freezes speed and jumpHigh for just over 1 second, then sets them to 10 and 12
		// whatever they held before.
		if (sk2) {
			speed= 0;
			jumpHigh =0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {				
				speed=10;
				jumpHigh =12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			// A step limit of 1000 puts y at -3.8 in one frame from any nearer start, keeping x
			// and z; speed and jumpHigh are held at 0 for 1.5s.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, -3.8f, transform.position.z), 1000f);
			speed=0;
			jumpHigh=0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1.5) {
				speed=10;
				jumpHigh =12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// HealthPla.TruMau is called every frame for as long as hurt1 lasts (hu1 seconds). The end
		// of the phase also clears die and hurt. hurt2 below does the same with TruNhiuMau over
		// hu2.
		if (hurt1) {
			hoi = false;
			HealthPla.TruMau ();
			ht1+= Time.deltaTime;
				if(ht1 > hu1){
					die = false;
					ht1 = 0;
					hurt=false;
					hurt1=false;
				}
			
		}
		
		if (hurt2) {
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2+= Time.deltaTime;
				if(ht2 > hu2){
					die = false;
					ht2 = 0;
					hurt=false;
					hurt2=false;
				}
			
		}
	}
	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));

	}
	public void Left()
	{
		// Facing can't change while sk2 or sk3 runs. The sign of localScale.x is the facing that
		// ATTACKK reads.
		if (!sk2 &&!sk3) {
			transform.localScale = new Vector3 (-3.5f, 3.5f, 1);
			L=true;
			// A press while hurt, die or chet still turns the body but doesn't count toward a
			// dash.
			if(!hurt && !die && !chet){
				c++;
			}
		}
			
	}
		public void Right()
	{
		if (!sk2 && !sk3) {
			transform.localScale = new Vector3 (3.5f, 3.5f, 1);
			R=true;
			if(!hurt && !die && !chet){
				c++;
			}
		}
			
	}
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0f, mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;

	}
	public void JuMp()
	{

		// Only one of these branches can fire. On the ground the jump is free; in the air one more
		// jump is allowed until landing resets doubleJump.
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;

		}

	}
	public void ATTACKK()
	{
		att = true;
		// Nudges the body forward at speed/4 in the facing direction; Update clears att after
		// MaxAttTimer.
		if (transform.localScale.x > 0) {			
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		// A skill starts only on the ground, when not hurt, not in hoi and with no other skill
		// running. Setting t1 to 0 restarts its clock.
		if (!hurt && !sk3 &&!sk2&&!hoi && ground) {
			t1 = 0;
			sk1 = true;

		}
	}
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 &&!hoi && ground) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (!hurt && !sk1 &&!sk2 &&!hoi && ground) {
			t3 = 0;
			sk3 = true;
			StartCoroutine(SKK3());
		}
	}
	/// <summary>
	/// Spawns vong 0.2s after Skill3 starts, at the position the body has reached by then.
	/// </summary>
	IEnumerator SKK3(){
		yield return new WaitForSeconds (0.2f);
		Instantiate(vong, transform.position, Quaternion.identity);
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Random.Range with ints leaves out the upper bound, so i is 1–8 and die has a 1-in-8
		// chance. Knockback pushes away from the collider at speed on die and speed/2 otherwise,
		// with vertical velocity zeroed.
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}
		// Same as "danh" without the sound.
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}
		// Like "da" but starts hurt2. OnTriggerStay2D repeats this and rolls again each physics
		// step while the overlap lasts.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{

			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die=true;
		}
		if (col.tag == "bay") {
				hurt = true;
				hurt1 = true;
				die=true;
				if (transform.position.x > col.transform.position.x) {					
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {					
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
		if (col.tag == "len") {
			hurt=true;
			hurt2 = true;
			die=true;
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "xg") {
			hurt=true;
			hurt2 = true;
			die=true;
			mybody.velocity = new Vector2 (0, -jumpHigh * 2);
			
		}
		if (col.tag == "kik") {
			hurt=true;
			hurt2 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {					
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {					
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		
		if (col.tag == "pun") {
			hurt=true;
			hurt2 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {					
				mybody.velocity = new Vector2 (speed*2, jumpHigh);
			} else {					
				mybody.velocity = new Vector2 (-speed*2, jumpHigh);
			}
		}
	}
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die=true;
		}if (col.tag == "giu") {
			hurt = true;
			hurt1 = true;
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// This runs for each contact. Touching a non-wall object, or touching a wall while
		// grounded, clears dinh.
		if (col.gameObject.tag == "wall" && !ground) {
						dinh = true;
				} else {
			dinh = false;

				}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh =false;		
		}
	}
}
