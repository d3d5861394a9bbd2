/*
 * Drives one 2D fighter. Public methods called from the touch panel set the movement, jump, attack
 * and skill flags. Update advances the timers and applies velocity every frame, and the trigger
 * and collision callbacks turn hits and wall contact into hurt states. The shared flags (hurt,
 * die, sk1 to sk3, hoi, dinh) gate one another, so a skill or a hit can block movement and the
 * other skills. The owner broadcasts animator inputs each frame, every copy broadcasts Mauu, and
 * mau falls only through the hurt timers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One networked fighter. Touch input sets flags and velocity here; animation flags and the health
/// bar reach other clients through RPCs.
/// </summary>
public class JojoJ : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;//mat dat

    public bool att; // tan cong
    public float attTimer;//thoi gian tan cong
    public float MaxAttTimer;
    //skil
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Seconds each active skill has run; a skill's count resets to 0 whenever its flag is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Time since each skill was last started; the panel compares these against max1 to max3 to
    /// show readiness.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;// thoi gian hồi kỹ năng
    //hurt
    public bool hurt;
	public bool hurt1, hurt2;
	/// <summary>
	/// Length in seconds of the hurt1 and hurt2 states; ht1 and ht2 count up toward these values.
	/// </summary>
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;
	/// <summary>
	/// Set once mau reaches zero, and no code in this class clears it. While set, Left and Right
	/// stop counting presses.
	/// </summary>
	public bool chet;
	public float MauMax;
	public float mau;
	//hoi skill
	public bool hoi;

	public bool dinh;//check dinh vach
	private GameObject plaa;

	public GameObject MMa;
	//thời gian nhấn nút 
	int c;
	/// <summary>
	/// c counts Left/Right presses, a times the gap after the first press, and b = 0.5 is the
	/// double-tap window; a starts at 0.
	/// </summary>
	float a,b = 0.5f;


	
	void Start () 
	{
		// mau starts at MauMax. MMa is the object tagged "Mau1", so this fighter's bar is a
		// different object from SasukeH's "Mau".
		mau = MauMax;

		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	
	void Update () 
	{
		// Cooldown timers normally grow at 1x; while hoi is set they grow at 3x in total, so 2 s
		// of hoi adds 6 s to each timer.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		if (mau <= 0) {
			chet = true;
		}
		// Every copy, owned or not, asks all clients to rescale the bar each frame.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);

		if (GetComponent<PhotonView> ().isMine) {
			// Aniim is sent before the ground check below, so the ground value it carries comes
			// from the previous frame.
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

		// A held direction sets horizontal speed only when hurt, die and dinh are all false. If
		// both L and R are set, R wins because it is applied last.
		if (hurt == false&&dinh == false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);

			} 
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);

			}

		} 

		if (ground == true) {
			doubleJump = false;

		}

		if (att == true) {
			attTimer += Time.deltaTime;
			//thoi gian tan cong
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;

			} 
		}

		// The first counted press starts timer a, and the count resets if a passes b (0.5 s). A
		// second press before then makes c 2 and applies one frame at 15 times speed in the held
		// direction; for example, speed 10 gives 150.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {

			if (L == true) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);

			} 
			if (R == true) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);

			}
			a = 0;
			c = 0;
		} 
		// While a skill runs, jumpHigh is forced to 0, so JuMp gives no lift. When the skill's
		// time ends, jumpHigh is set to a fixed 12, not back to the Inspector value.
		if (sk1 == true) {
			jumpHigh = 0;
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				jumpHigh = 12;
				demSkil1 = 0;
				sk1 = false;
			}
		} 
		else {
			demSkil1 = 0;
		}
		if (sk2 == true) {
			// Skill 2 also sets speed to 0 for 2 s, then sets it to a fixed 10.
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				demSkil2 = 0;
				speed = 10f;
				jumpHigh = 12;

				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3 == true) {
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 1) {
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// hurt1 drains mau at 1.5 per second until ht1 exceeds hu1, so hu1 = 2 costs about 3;
		// hurt2 drains at 2.5 per second. Either state cancels hoi, and its expiry clears hurt and
		// die together.
		if (hurt1 == true) {
			hoi = false;
			mau -= Time.deltaTime*1.5f;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true) {
			hoi = false;
			mau -= Time.deltaTime*2.5f;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}

    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            // The bar's x scale is the remaining fraction; for example, mau 30 of MauMax 100 gives
            // 0.3. At or below zero the scale is pinned to 0, so it never turns negative.
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
        // The strings passed to SetBool and SetFloat must match parameter names defined in the
        // Animator controller.
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }
    public void Left() // di chuyen
{
		// Ignored while sk2 is set. Otherwise it faces left through a negative x scale, which
		// ATTACKK reads as the facing side, and counts a double-tap press unless hurt, die or chet
		// is set.
		if (sk2 == false) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}

	}

	public void Right() // di chuyen
{
		if (sk2 == false) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1);
			R = true;
			if (hurt == false && die == false && chet == false){
				c++;
			}
		}
}

	public void Thooi() // dung(phan bien quan trong)
{
		// Release clears both directions and stops horizontal motion at once, keeping vertical
		// speed.
		R = false;
		L = false;
		mybody.velocity = new Vector2(0,mybody.velocity.y);

}


	public void HoiSkil(){
		hoi = true;
}
	public void ThoiHoi(){
		
		hoi = false;

}
	public void JuMp() // skill nhay
	{

		// Allows one jump from the ground and one more in the air; Update clears doubleJump
		// whenever ground is true.
		if (ground == true) // neu dang o mat dat
{

			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

		}

		if (ground == false && doubleJump == false) // neu dang o tren khong
{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;

		}



	}

	public void ATTACKK(){
		

		att = true;
		// Lunges a quarter of speed toward the facing side, so speed 10 gives 2.5. Update clears
		// att after MaxAttTimer.
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y);

		}
		else{
			mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);

		} 

	}
    public void Skill1(){



			
			// Starts only when grounded, not hurt, hoi is off and no other skill runs. Setting t1
			// back to 0 makes the panel's t1 >= max1 check fail again; t1 itself is not compared
			// here.
			if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) { 
				t1 = 0;
				sk1 = true;
			}
      
    }
    public void Skill2(){
			

			if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) { 
				t2 = 0;
				sk2 = true;
			}
      
    }
    public void Skill3(){

			

			if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) { 
				t3 = 0;
				sk3 = true;
			}
        
    }

	[PunRPC]
	void AudiDau(){
		// Runs on every client through the RPC, so the hit sound plays on each one.
		GetComponent<AudioSource> ().Play ();
		}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			// The trigger fires on every copy, so only the owning copy sends the sound RPC; each
			// client then plays it once.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);

			hurt = true;
			hurt1 = true;
			// The int overload excludes the upper bound, so r is 1 to 8 and die is set 1 time in
			// 8. Knockback then pushes away from the hitter at full speed; otherwise it pushes at
			// half speed.
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}

		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}

		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {
				
				die = true;
				if (transform.position.x > col.transform.position.x) { 
						mybody.velocity = new Vector2 (speed, 0f);
					} else {
						mybody.velocity = new Vector2 (-speed, 0f);
					}
			} else {
				if (transform.position.x > col.transform.position.x) { 
						mybody.velocity = new Vector2 (speed/2f, 0f);
					} else {
						mybody.velocity = new Vector2 (-speed/2f, 0f);
					}
			}
		}
		// From here down, each tag always sets die. box gives no push, bay and kik throw up and
		// away, pun throws at twice speed, and len and xg launch straight up or down at twice
		// jumpHigh.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;

		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) { 
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0,jumpHigh*2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0,-jumpHigh*2);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) { 
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed,jumpHigh);
			}
		}
		if (col.tag == "pun") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) { 
				mybody.velocity = new Vector2 (speed*2,jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed*2,jumpHigh);
			}
		}

	}
	/// <summary>
	/// These checks run every physics step while an overlap lasts, re-arming the hurt flags, so mau
	/// keeps draining for as long as contact lasts. cau rolls its 1 in 8 chance again on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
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
			int r = UnityEngine.Random.Range (1, 9);
			if (r == 1) {

				die = true;
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed, 0f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) { 
					mybody.velocity = new Vector2 (speed / 2f, 0f);
				} else {
					mybody.velocity = new Vector2 (-speed / 2f, 0f);
				}
			}
		}
	}

	void OnCollisionStay2D(Collision2D col){
		// Touching a wall while airborne sets dinh, which stops steering in Update. Any other
		// contact in the same step, or wall contact while grounded, clears it.
		if (col.gameObject.tag == "wall" && ground == false) {
			dinh = true;
		} else {
			dinh = false;
		}
			

	}
	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
