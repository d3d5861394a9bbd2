/*
 * Drives one networked 2D fighter. The public input methods and the trigger and collision
 * callbacks only set flags; Update turns those flags into Rigidbody2D velocity, timed skill and
 * hurt states, and loss of mau. Each frame the owning client sends its state flags through the
 * Aniim RPC so every client's Animator gets the same parameters. Mauu sets the MMa object's scale
 * from mau over MauMax. Skills, attacks and hurt states are booleans that Update counts up and
 * clears, so they depend on Update running every frame.
 */
using UnityEngine;

public class AkainuOn : MonoBehaviour {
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
	//Kiem tra skill
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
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
	/// <summary>
	/// Lengths in seconds of the hurt1 and hurt2 states; ht1 and ht2 count up toward them in
	/// Update.
	/// </summary>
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
	/// <summary>
	/// Runs on every client through the PhotonView. It sets MMa's x scale to mau/MauMax, so mau 30
	/// of MauMax 100 gives 0.3, and uses 0 once mau is zero or below so the scale never goes
	/// negative.
	/// </summary>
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
	/// Copies the owner's state into the Animator parameters; the argument order must match the RPC
	/// call in Update, where sp is the absolute horizontal velocity.
	/// </summary>
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
	}
	void Start () {
		// mau starts at MauMax; MMa is looked up by tag, replacing any object assigned in the
		// inspector.
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	void Update () {
		// Until an object tagged "ene" exists, plaa stays null, the search repeats each frame, and
		// this branch does not advance t1-t3.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		if (hoi == true) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		// chet is only ever set here, never cleared, once mau reaches 0.
		if(mau <=0)
		{
			chet = true;
		}

		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if(GetComponent<PhotonView> ().isMine)
		{
			// Only the owner broadcasts, so remote copies show the owner's flags rather than their
			// own.
			GetComponent<PhotonView> ().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet,Mathf.Abs(mybody.velocity.x));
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
		// c counts Left/Right presses. After one press, a counts up and c resets once a passes b
		// (0.5 s). A second press before then makes c 2, which sets x velocity to 15*speed in the
		// held direction (150 with speed 10) and resets both.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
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
			if (demSkil1 > 1) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		//Skill2
		if (sk2 == true) {
			// While sk2 runs, speed and jumpHigh stay 0 for just over 2 seconds and then are set
			// to 10 and 12, not to the values they held before.
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		//Skill3
		if (sk3 == true) {
			// MoveTowards with a step of 1000 puts the body at y = -3.8 each frame unless it is
			// more than 1000 units away; x and z are kept.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x,-3.8f,transform.position.z), 1000f);
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		//Bi danh
		if (hurt1 == true) {
			// hurt1 cancels hoi and drains mau at 1.5 per second until ht1 exceeds hu1, so hu1 = 2
			// costs about 3. Finishing clears hurt and die even if hurt2 is still counting.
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
		// Same as hurt1 but drains 2.5 per second against hu2.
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
		// A negative x scale faces left; ATTACKK reads the sign of this scale to pick its lunge
		// direction.
		transform.localScale = new Vector3 (-3.5f, 3.5f, 1);
		L = true;
		// Presses made while hurt, die or chet is set are not counted toward the double-press
		// dash.
		if(hurt == false && die == false && chet == false){
		c += 1;
		}
	}
	//Quay phai
	public void Right()
	{
		transform.localScale = new Vector3 (3.5f, 3.5f, 1);
		R = true;
		if(hurt == false && die == false && chet == false){
		c += 1;
		}
	}
	//Ko di nua
	public void Thooi()
	{
		// Clears both directions and stops horizontal motion at once, keeping vertical velocity.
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
		// The first jump needs ground. In the air one more jump is allowed until Update sees
		// ground again and clears doubleJump.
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
		att = true;
		// Lunges at speed/4 in the facing direction; att is cleared by Update after MaxAttTimer.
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
		// Needs ground, no hurt, no other active skill and no hoi; t1 restarts from 0.
		if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground==true) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (hurt == false && sk3 == false && sk1 == false &&  hoi == false && ground==true) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground==true) {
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
		// Random.Range(1, 9) on ints returns 1 to 8, so r == 1 is a one-in-eight chance of die
		// with a launch of speed sideways and jumpHigh upward; otherwise there is a flat push of
		// speed/2. The push always points away from the collider's x.
		if (col.tag == "danh") {
			// Only the owner sends the sound RPC, so it plays once on each client instead of once
			// per copy.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			int r = Random.Range (1, 9);
			if (r == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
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
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed / 2, 0);
				} else {
					mybody.velocity = new Vector2 (-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		// Sets die and hurt2 without changing velocity.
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
	}
	/// <summary>
	/// These run every physics step while overlapping, so hurt1 or hurt2 is set again right after
	/// Update clears it, and the drain lasts as long as the overlap.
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
		if (col.tag == "len") {
			hurt = true;
			hurt1 = true;
			die = true;
			// Launches straight up at twice jumpHigh.
			mybody.velocity = new Vector2 (0, jumpHigh*2);
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}

		}
	}
	void OnCollisionStay2D (Collision2D col)
	{
		// dinh blocks movement input while touching a wall in the air; a stay with any non-wall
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
