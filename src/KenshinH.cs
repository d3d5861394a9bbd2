/*
 * Runs a networked 2D fighter. Button calls set flags and velocities on the Rigidbody2D, and
 * Update turns those flags into movement and ends them on timers. Update also advances the skill
 * timers t1 to t3 and drains mau while a hurt flag is set. It sends RPCs so every client resizes
 * the bar MMa and mirrors the owner's animator state. Trigger and collision callbacks read tags to
 * set hurt, die and dinh and to knock the body back.
 */
using UnityEngine;

public class KenshinH : MonoBehaviour {
	Rigidbody2D mybody;
	Animator myanim;
	public float speed, jumpHigh;
	bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer, MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	float ht1, ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	private int c;
	private float a;
	private float b = 0.5f;
	void Start () {
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}
	// Update is called once per frame
	void Update () {
		// Skill timers stay frozen until an object tagged "ene" is found; from then on they grow
		// by one per second.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// While hoi is set, each timer gains two more seconds per second, so with an enemy present
		// 1 s of hoi adds 3 s.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}

		if (mau <= 0) {
			chet = true;
		}
		// Sent every frame. Each client rescales the bar from its own copy of mau.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView> ().isMine) {
			// Only the owner broadcasts animator state; the ground value sent here is last frame's
			// because it is recomputed below.
			GetComponent<PhotonView> ().RPC("Aniim", PhotonTargets.All,ground, att, sk1, sk2, sk3, hurt, die, hoi,chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Horizontal control is skipped while hurt, dinh or die is set, so knockback velocity from
		// the trigger callbacks is not overwritten.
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
		// c counts Left/Right presses. The first press opens a 0.5 s window (b), and a second
		// press inside it sets a one-off 15× velocity, e.g. 150 for speed 10. Normal movement
		// takes over on the next frame.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		}
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 2) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		// During sk2 the character can't move or jump; when it ends, speed and jumpHigh are set to
		// 10 and 12, not to their earlier values.
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				speed = 10;
				jumpHigh = 12;
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 drains 1.5 mau per second and cancels hoi until ht1 passes hu1; for example, hu1 =
		// 2 costs about 3 mau. When it ends it clears hurt and die.
		if (hurt1) {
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
		// hurt2 drains faster, at 2.5 per second, for hu2 seconds.
		if (hurt2) {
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
	[PunRPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp){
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

	#region
	/// <summary>
	/// Faces left by making the x scale negative, and ATTACKK reads that sign to pick its lunge
	/// direction. Presses while hurt, die or chet is set don't count toward a dash.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		L = true;
		if (!hurt && !die && !chet) {
			c++;
		}
	}
	public void Right()
	{
		transform.localScale = new Vector3 (4.4f, 4.4f, 1);
		R = true;
		if (!hurt && !die && !chet) {
			c++;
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
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if(!ground && doubleJump==false)
		{
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0f) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Starts only on the ground and while not hurt, healing or in another skill. Resetting t1
	/// makes Ctr32 hide b1 until t1 reaches max1 again.
	/// </summary>
	public void Skill1()
	{
		if (!hurt  && !sk3 && !sk2 && !hoi && ground) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (!hurt  && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (!hurt  && !sk1 && !sk2 && !hoi && ground) {
			t3 = 0;
			sk3 = true;
		}
	}
	#endregion
	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Random.Range(1, 9) returns 1 to 8, so a 1-in-8 roll also sets die and gives full-speed
	/// knockback instead of half. The knockback pushes away from the hitter's x and zeroes vertical
	/// speed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") {
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			int l = Random.Range (1, 9);
			if (l == 1) {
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
			int l = Random.Range (1, 9);
			if (l == 1) {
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
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int l = Random.Range (1, 9);
			if (l == 1) {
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
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
		// Launching hits always set die and throw the body up and away. While sk2 or sk3 holds
		// speed and jumpHigh at 0, they don't move it.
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
	/// Runs on every physics step of overlap, so "cau" rerolls its 1-in-8 roll each step and "giu"
	/// keeps hurt1 set, prolonging the drain.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col)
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
			int l = Random.Range (1, 9);
			if (l == 1) {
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
	/// <summary>
	/// dinh means touching a wall while in the air; a stay contact with anything else, or with a
	/// wall while grounded, clears it.
	/// </summary>
	private void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}

}
