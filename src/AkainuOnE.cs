/*
 * Drives one networked fighter. Update advances the skill cooldowns and turns button flags into
 * movement, a two-press dash, timed skills and damage over time. Trigger and collision callbacks
 * set the hurt, die and wall flags that Update then reads. Public methods such as Left, Right,
 * Thooi, JuMp, ATTACKK and Skill1 to Skill3 only set flags or velocities, and the per-frame logic
 * does the rest. Each frame the owning client sends its state flags through Aniim so every copy's
 * Animator matches, and each instance asks all clients to run Mauu to rescale the health bar.
 */
using UnityEngine;

public class AkainuOnE : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Direction flags set by Left and Right and cleared together by Thooi; Update turns them into
	/// velocity each frame.
	/// </summary>
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldown clocks count up every frame and are reset to zero when the matching skill starts.
	/// </summary>
	public float t1, t2, t3;
	public float max1, max2, max3;

	/// <summary>
	/// hurt blocks steering and skills; hurt1 and hurt2 choose the drain rate on mau, lasting hu1
	/// or hu2 seconds as timed by ht1 and ht2.
	/// </summary>
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die, chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// Dash state: c counts Left/Right presses, a times the wait after the first press, and b is
	/// the 0.5 s window for the second one.
	/// </summary>
	int c;
	float a;
	float b = 0.5f;
	// Use this for initialization
	void Start () 
	{  		
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}

	// Update is called once per frame
	void Update () 
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		if (hoi) {
			// While hoi is set, cooldowns gain an extra 2x and run at three times normal speed,
			// e.g. a max1 of 6 s is reached after 2 s.
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Sent by every instance, owner or not; Aniim is sent only by the owner, so remote copies
		// animate from the owner's flags.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}  
		// Ground is sampled after the Aniim call, so the animator gets the previous frame's value;
		// radius 0.1 around ce, layers in las only.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		if (!hurt && !dinh && !die)
		{   
			
			if (L) {
				mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			}
		}

		if (ground) 
		{
			
			doubleJump = false;
		}

		if (att) 
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0;
				att = false;
			}

		}
		// The first press opens a 0.5 s window; if it runs out, c drops back to 0. A second press
		// inside it makes c reach 2 and the next branch fires.
		if (c == 1)
		{
			a+=Time.deltaTime;
			if (a > b ) {
				c = 0;
				a = 0;
			}

		}
		else if (c >= 2) 
		{ 
			// One-frame dash at 15 times speed, e.g. speed 10 gives 150, in the held direction; c
			// and a are cleared, so the next dash needs two new presses.
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}

			a = 0;
			c = 0;

		}
		if (sk1) 
		{
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1) {
				demSkil1 = 0;
				sk1 = false;
			}

		} 
		else 
		{
			demSkil1 = 0;
		}
		if (sk2) 
		{
			// Skill2 roots the character for just over 2 s, then sets speed and jumpHigh to 10 and
			// 12, not to whatever they held before.
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 2) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}

		} 
		else
		{
			demSkil2 = 0;
		}

		if (sk3) {
			// A max step of 1000 moves y to -3.8 within the frame in practice, keeping x and z;
			// the character then stays rooted for 3 s.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, -3.8f, transform.position.z), 1000);
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime; 
			if (demSkil3 > 3) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}

		} 
		else
		{
			demSkil3 = 0;
		}

		if (hurt1)
		{
			
			hoi = false;
			// mau falls 1.5 per second until ht1 passes hu1, e.g. hu1 = 2 costs about 3 health;
			// ending clears hurt and die so control returns.
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) 
			{
				die = false; 
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}

		}
		if (hurt2)
		{	
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) 
			{
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}

		}

	
	}

	/// <summary>
	/// Bar width is mau / MauMax, e.g. 30 of 120 gives 0.25; zero or negative health shows an empty
	/// bar.
	/// </summary>
	[PunRPC]
	void Mauu()
	{
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
	{
		myanim.SetBool ("ground", gr);
		myanim.SetBool ("att", at);		
		myanim.SetBool ("skil1", s1s);
		myanim.SetBool ("skil2", s2s);
		myanim.SetBool ("skil3", s3s);
		myanim.SetBool ("hurt", hurtt);
		myanim.SetBool ("die", diee);
		myanim.SetBool ("hoi", hhoh);
		myanim.SetBool ("chet", chett);
		myanim.SetFloat ("speed", sp);
	}
	/// <summary>
	/// Negative x scale flips the sprite and is what ATTACKK reads as facing; the press counts
	/// toward a dash unless hurt, down or dead.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3 (-3.5f, 3.5f, 1);
		L = true;
		if (!hurt && !die && !chet) {

			c += 1;		

		}

	}

	public void Right()
	{   
		
		transform.localScale = new Vector3 (3.5f, 3.5f, 1);
		R = true;
		if (!hurt && !die && !chet) {
			
			c += 1;

		}
	}

	public void Thooi()
	{  		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
		

	public void HoiSkil()
	{
		hoi = true;
	}

	public void ThoiHoi()
	{
		hoi = false;
	}

	/// <summary>
	/// ground is not changed between the two checks, so a grounded jump cannot also spend the air
	/// jump.
	/// </summary>
	public void JuMp()
	{   
		if (ground) 
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);

		} 
		if (!ground && !doubleJump) 
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;

		} 

	}

	/// <summary>
	/// Lunges at a quarter of speed in the direction given by the sign of localScale.x; Update
	/// clears att after MaxAttTimer seconds.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}

	}
	/// <summary>
	/// Starts only on the ground with no other skill, hurt or hoi active.
	/// </summary>
	public void Skill1()
	{
		if(!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1 = 0;
			sk1 = true;
		}

	}
	public void Skill2()
	{
		if(!hurt && !sk3 && !sk1 && !hoi && ground)
		{
			t2 = 0;
			sk2 = true;
		}

	}
	public void Skill3()
	{
		if(!hurt && !sk1 && !sk2 && !hoi && ground)
		{
			t3 = 0;
			sk3 = true;
		}

	}

	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Hits set a damage state and push the character away from the collider: if it is right of
	/// col, the push is toward positive x.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") 
		{
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// Integer Random.Range excludes 9, so i is 1 to 8 and a launch by (speed, jumpHigh)
			// happens one time in eight; otherwise the push is a flat speed/2.
			int i = Random.Range (1, 9);
			if (i == 1) {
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
		if (col.tag == "da") 
		{
			hurt = true;
			hurt1 = true;
			int i = Random.Range (1, 9);
			if (i == 1) {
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

		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}

		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}
		if (col.tag == "kik") 
		{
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
	/// These run on every physics step of the overlap and keep re-setting their flags, so len keeps
	/// launching upward at twice jumpHigh.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") 
		{
			hurt = true;
			hurt2 = true;
			die = true; 
		}

		if (col.tag == "giu") 
		{
			hurt = true;
			hurt1 = true;

		}

		if (col.tag == "len") 
		{
			hurt = true;
			hurt1 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh*2);

		}

		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}

	}
	/// <summary>
	/// dinh is true only while touching a wall off the ground; contact with anything else, or
	/// leaving the wall, clears it.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) 
		{
			dinh = true;

		} else {
			dinh = false;
		}

	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
	}
}
