/*
 * Runs a networked 2D fighter in the same way as KenshinH, but its skill timers advance from the
 * first frame and its bar is the object tagged "Mau1". Button methods set flags and velocities,
 * and Update turns them into movement, times them out and drains mau while hurt. RPCs resize the
 * bar on every client and mirror the owner's animator parameters. Trigger and collision callbacks
 * apply hits and knockback by tag and track wall contact in dinh.
 */
using UnityEngine;

public class KenshinJ : MonoBehaviour {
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
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	// Update is called once per frame
	void Update () {
		// Timers run from the start with no enemy check, so b1 to b3 in Ctr32_32 can light up
		// before any opponent appears.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// With hoi set, the timers advance three times as fast in total: 1 s of hoi adds 3 s.
		if (hoi) {
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Sent every frame. Each client sizes the bar from its local mau.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		// Only the owner sends animator state, and the ground sent is last frame's value because
		// the check below comes after this call.
		if (GetComponent<PhotonView> ().isMine) {
			GetComponent<PhotonView> ().RPC("Aniim", PhotonTargets.All,ground, att, sk1, sk2, sk3, hurt, die, hoi,chet, Mathf.Abs (mybody.velocity.x));

		}
		// The character is grounded when any collider on layers las overlaps a 0.1-unit circle at
		// ce.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Steering is suppressed while hurt, dinh or die is set, which preserves knockback
		// velocity.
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

		// Two Left/Right presses within b (0.5 s) trigger a one-frame dash at 15 times speed, e.g.
		// 150 for speed 10. With only one press, c drops back to 0 once the window passes.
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
		// sk2 pins speed and jumpHigh to 0 for 1 s, then sets them to 10 and 12 whatever they were
		// before.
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
		// hurt1 costs 1.5 mau per second until ht1 passes hu1, and it cancels hoi every frame; hu1
		// = 2 costs about 3 mau.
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
		// hurt2 costs 2.5 mau per second for hu2 seconds. Either flag clears hurt and die when it
		// runs out.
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
	/// A negative x scale faces left, and ATTACKK uses that sign to pick its lunge direction.
	/// Presses only count toward a dash while hurt, die and chet are all clear.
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
	/// Requires ground and no hurt, hoi or other skill. Zeroing t1 hides b1 until t1 reaches max1
	/// again.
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
	/// Random.Range(1, 9) yields 1 to 8, so one roll in eight also sets die and doubles the
	/// knockback from half speed to full. The push is away from the hitter's x, with vertical speed
	/// zeroed.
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
		// These hits always set die and throw the body up and away. If sk2 or sk3 has zeroed speed
		// and jumpHigh, the body doesn't move.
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
	/// Fires on every physics step of overlap, so "cau" rerolls each step and "giu" keeps hurt1 on,
	/// prolonging the drain.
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
	/// dinh is set only for a wall touched while airborne; any other stay contact clears it.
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
