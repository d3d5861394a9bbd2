/*
 * Runs a second networked 2D fighter with the same flag-and-timer flow. Input methods and physics
 * callbacks set flags, Update applies velocity, timed skills and mau loss, the owner broadcasts
 * Animator parameters through Aniim, and Mauu scales the MMa object. Holding hoi for more than 2
 * seconds also turns on the SS state, which is sent to the Animator and changes how Skill3 runs.
 * While sk2 runs, Left and Right are ignored and the double-press dash waits.
 */
using UnityEngine;

public class NarutoJ : MonoBehaviour {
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
	//Tan cong
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool SS;
	//Kiem tra skill
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// St counts unbroken seconds of hoi and returns to 0 whenever hoi is off; HetS counts time
	/// spent in SS.
	/// </summary>
	public float St;
	public float HetS;
	//Thoi gian chiu va chan
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;

	//Bi danh
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	//Bi ha guc
	public bool die;
	//Bi chet
	public bool chet;
	//Mau
	public float MauMax;
	public float mau;
	//Hoi skill
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	[PunRPC]
	void Mauu()
	{
		if(mau > 0)
		{
			MMa.transform.localScale = new Vector3 (mau/MauMax, 1, 1);
		}else
		{
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}

	}
	/// <summary>
	/// SS arrives as the last argument, matching the order of the call in Update.
	/// </summary>
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp,bool su)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);
		myanim.SetBool ("skil1",	 s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
		myanim.SetBool ("SS", su);
	}
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// Looks up the object tagged "Mau1", replacing any inspector value.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	void Update () {
		// These counters advance every frame without waiting for any other object, and gain
		// 2*deltaTime more while hoi is set.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// SS turns on once St passes 2, that is, after more than 2 seconds of unbroken hoi.
		if (St > 2) {
			SS = true;
		}
		// SS ends once HetS exceeds 10 while hoi is off and no skill is active. Because hoi resets
		// HetS each frame, the 10 seconds count from the last frame of hoi: release after 3 s and
		// SS lasts just over 10 s more, longer if a skill is still running then.
		if (SS) {
			HetS += Time.deltaTime;
			if (HetS > 10 && hoi == false) {
				if (sk1 == false && sk2 == false && sk3 == false) {
					SS = false;
					HetS = 0;
				}
			}
		}
		if (hoi == true) {
			HetS = 0;
			St += Time.deltaTime;
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else
		{
			St = 0;
		}
		// chet is set once mau reaches 0 and is never cleared here.
		if(mau <=0)
		{
			chet = true;
		}

		// Every copy sends this each frame.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if(GetComponent<PhotonView> ().isMine)
		{
			// Only the owner broadcasts, now including SS as the last value.
			GetComponent<PhotonView> ().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,Mathf.Abs(mybody.velocity.x),SS);
		}
		//Cham dat
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		//Di chuyen
		if (hurt == false && dinh==false && die == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}
		//Nhay
		if (ground == true) {
			doubleJump = false;
		}
		//Tan cong
		if(att == true)
		{
			attTimer += Time.deltaTime;
			if(attTimer >MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}
		// Same double-press dash with a 0.5-second window, but while sk2 is set a count of 2 or
		// more is held until sk2 ends.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2 && sk2 == false) {
			if (L == true) {
				mybody.velocity = new Vector2 (-15* speed, mybody.velocity.y);
			}
			if (R == true) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}

		//Skill1
		if (sk1 == true) {
			demSkil1 += Time.deltaTime;
			// sk1 lasts just over 1.5 seconds.
			if (demSkil1 > 1.5) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		//Skill2
		if (sk2 == true) {
			// sk2 lasts just over 1.5 seconds and leaves speed and jumpHigh untouched.
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//Skill3
		if (sk3 == true) {
			demSkil3 += Time.deltaTime;
			// Without SS, sk3 holds speed and jumpHigh at 0 for just over 2 s; with SS it allows
			// speed 5 for just over 10 s. Both end by setting speed 10 and jumpHigh 12. SS cannot
			// end while sk3 is set, because the SS check above waits for every skill to finish.
			if (SS == false) {
				speed = 0;
				jumpHigh = 0;
				if (demSkil3 > 2) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
			else
			{
				speed = 5;
				jumpHigh = 0;
				if (demSkil3 > 10) {
					speed = 10;
					jumpHigh = 12;
					demSkil3 = 0;
					sk3 = false;
				}
			}
		} else {
			demSkil3 = 0;
		}
		//Bi danh
		if (hurt1 == true) {
			hoi = false;
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		// Drains 2.5 per second against hu2.
		if (hurt2 == true) {
			hoi = false;
			mau -= 2.5f * Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
	//Quay trai
	public void Left()
	{
		// While sk2 runs, Left does nothing: no turn, no movement flag and no dash count. Facing
		// uses a scale of ±3.
		if (sk2 == false) {
			transform.localScale = new Vector3 (-3, 3, 1);
			L = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}
	
	}
	//Quay phai
	public void Right()
	{
		if (sk2 == false) {
			transform.localScale = new Vector3 (3, 3, 1);
			R = true;
			if (hurt == false && die == false && chet == false) {
				c++;
			}
		}
	}
	//Ko di nua
	public void Thooi()
	{
		// Clears both directions and zeroes horizontal velocity, keeping vertical velocity.
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	//Hoi skill
	public void HoiSkil()
	{
		hoi = true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	//Nhay
	public void JuMp()
	{
		// The first jump needs ground; one more is allowed in the air until Update sees ground
		// again.
		if (ground == true) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (ground == false && doubleJump == false) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	//Tan cong
	public void ATTACKK()
	{
		// Lunges at speed/4 toward the side given by the sign of the x scale.
		att = true;
		if(transform.localScale.x >0)
		{
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		}else
		{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	//Skill
	public void Skill1()
	{
		// Skill1 needs ground, no hurt, no other active skill and no hoi.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground==true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		// Unlike Skill1, Skill2 and Skill3 do not check ground, so they can start in the air.
		if (hurt == false && sk3 == false && sk1 == false &&  hoi == false) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false && hoi == false) {
			t3 = 0;
			sk3 = true;
		}
	}
	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();
	}
	//Bi danh
	void OnTriggerEnter2D(Collider2D col)
	{
		// On a one-in-eight roll (r == 1 out of 1 to 8) die is set with a push of full speed and
		// no vertical part; otherwise the push is speed/2. Pushes always point away from the
		// collider's x.
		if (col.tag == "danh") {
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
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
			int r = Random.Range (1, 9);
			if (r == 1) {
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
		// cau uses the same one-in-eight roll but starts hurt2, which drains faster.
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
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
		if(col.tag == "box")
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		// len and xg launch straight up or down at twice jumpHigh, for example ±24 with jumpHigh
		// 12.
		if (col.tag == "len") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, -jumpHigh*2);
		}
		if (col.tag == "kik") {
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		// Pushes at twice speed away from the collider and upward at jumpHigh.
		if (col.tag == "pun") {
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
	/// <summary>
	/// This runs every physics step while overlapping, so cau rolls the one-in-eight chance again
	/// on each step, and the hurt flags are set again right after Update clears them.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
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
			int r = Random.Range (1, 9);
			if (r == 1) {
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
	void OnCollisionStay2D (Collision2D col)
	{
		// dinh blocks movement input while touching a wall in the air; a stay with any other
		// object clears it.
		if (col. gameObject.tag == "wall" && ground != true) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D (Collision2D col)
	{
		if (col. gameObject.tag == "wall") {
			dinh = false;
		}
	}

	/// <summary>
	/// c, a and b hold the press count, the elapsed time and the 0.5-second window for the dash in
	/// Update.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;
}
