/*
 * Runs one networked 2D fighter whose state flows from button calls through Update into physics,
 * timers and animation. Public methods set direction, jump, attack, hold (hoi) and skill flags.
 * Update advances the skill timers every frame, applies movement and the double-press dash, and
 * ends skills and hurt states when their timers expire. Contact callbacks choose damage type,
 * knockdown and push from the other object's tag. Health mau is shown by scaling the object tagged
 * "Mau1", and the owner sends the animator flags to all clients.
 */
using UnityEngine;
using UnityEngine.UI;
public class PegaJ : MonoBehaviour
{
	//-------------------MOVE----------------------
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R, L;
	/// <summary>
	/// a times the gap after a first direction press; b, 0.5 s, is how long a second press may take
	/// to count as a dash.
	/// </summary>
	private float a, b = 0.5f;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	/// <summary>
	/// ce marks the foot point and las the layers for the 0.1-radius ground test.
	/// </summary>
	public LayerMask las;
	//---------------------ATTACK------------------
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	//------------------skill------------------------
	public bool SS;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// St measures continuous hoi time; HetS measures how long SS has been on.
	/// </summary>
	public float St, HetS;
	public float t1, t2, t3;
	/// <summary>
	/// Each t starts at 0 and counts up; the controller shows a skill button once its t reaches the
	/// matching max.
	/// </summary>
	public float max1, max2, max3;
	//----------------------hurt-------------------------
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	/// <summary>
	/// ht1 and ht2 run while hurt1 and hurt2 are set and end those states past hu1 and hu2.
	/// </summary>
	private float ht1, ht2;
	public bool die, chet;
	public float MauMax, mau;
	public bool hoi, dinh;
	GameObject plaa;
	public GameObject MMa;
	//---------------mau---------------------
	void Start()
	{
		mau = MauMax;
		t1 = 0; t2 = 0; t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	/// <summary>
	/// c holds direction presses still waiting for the dash check.
	/// </summary>
	int c;
	void Update()
	{

		// These timers run from the first frame with no wait for any other object.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;



		if (St > 2) { SS = true; }
		if (SS)
		{
			HetS += Time.deltaTime;
			// SS expires only after 10 s with hoi and all three skills off.
			if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3) { SS = false; HetS = 0; }
		}
		// hoi keeps HetS at zero, charges St and speeds the skill timers to three times normal.
		// Example: 1 s of hoi adds 3 s to t1; after just over 2 s, St sets SS.
		if (hoi) { HetS = 0; St += Time.deltaTime; t1 += 2 * Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime; } else { St = 0; }
		if (mau <= 0)
		{ chet = true; }
		// Every copy of this object runs Mauu on every client, rescaling the bar from its local
		// mau.
		this.GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
		if (this.GetComponent<PhotonView>().isMine)
		{
			// The flags are sent before ground is refreshed below, so the animator sees the
			// previous frame's ground.
			this.GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
		}
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Held direction sets x velocity unless hurt, on a wall in the air or knocked down.
		if (!hurt && !dinh && !die)
		{
			if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
			if (R) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }
		}
		if (ground)
		{
			doubleJump = false;
		}
		if (att)
		{
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0; att = false;
			}
		}
		//---------------------left-right-------------------
		if (c == 1)
		{
			// With one press pending, a grows; past 0.5 s the press is dropped.
			a += Time.deltaTime;
			if (a > b)
			{
				c = 0; a = 0;
			}
		}
		else if (c >= 2)
		{
			if (sk2) { }
			else
			{
				// A second press in time dashes at 15 × speed, so speed 10 gives x velocity 150.
				// During sk2, c stays and the dash waits until sk2 ends.
				if (L) { mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y); }
				if (R) { mybody.velocity = new Vector2(15 * speed, mybody.velocity.y); }
				a = 0; c = 0;
			}
		}
		//---------------------skill-------------------
		if (sk1)
		{
			demSkil1 += Time.deltaTime;
			// sk1 ends after 1.5 s and sk2 after 1 s. Their counters reset whenever the skill is
			// off.
			if (demSkil1 > 1.5f)
			{
				demSkil1 = 0;
				sk1 = false;
			}
		}
		else { demSkil1 = 0; }
		// ---------------
		if (sk2)
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f)
			{
				demSkil2 = 0;
				sk2 = false;
			}
		}
		else { demSkil2 = 0; }
		//------------------------
		if (sk3)
		{
			// During sk3, speed and jumpHigh stay 0 so the character cannot move or jump. After 2
			// s they are set to 10 and 12.
			speed = 0; jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2)
			{
				speed = 10; jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		}
		else { demSkil3 = 0; }
		//-----------------------------------------hurt-----------------

		if (hurt1 == true)
		{
			hoi = false;
			// hurt1 costs 1.5 health per second and hurt2 costs 2.5; both cancel hoi. With both
			// set, the loss is 4 per second. Example: hu2 = 1 costs about 2.5 health.
			mau -= 1.5f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}
		}
		if (hurt2 == true)
		{
			hoi = false;
			mau -= 2.5f * Time.deltaTime;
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
	//--------------------------------mau-----------
	[PunRPC]
	void Mauu()
	{
		if (mau > 0)
		{
			// Example: mau 45 of MauMax 90 scales the bar's x to 0.5; mau of zero or below gives
			// an empty bar.
			MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
		}
		else
		{
			MMa.transform.localScale = new Vector3(0, 1, 1);
		}
	}
	[PunRPC]
	void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
	{
		// Argument order must match the Aniim call in Update.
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
		myanim.SetBool("SS", su);
	}

	public void Left()
	{
		if (sk3) { }
		else
		{
			// No effect during sk3. The scale's sign sets facing, which ATTACKK reads. Presses
			// count toward the dash only while not hurt, knocked down or dead.
			transform.localScale = new Vector3(-4.4f, 4.4f, 1);
			L = true;
			if (!hurt && !die && !chet)
			{ c++; }
		}
	}
	public void Right()
	{
		if (sk3) { }
		else
		{
			transform.localScale = new Vector3(4.4f, 4.4f, 1);
			R = true;
			if (!hurt && !die && !chet)
			{ c++; }
		}
	}
	public void Thooi()
	{
		// Clears both directions and zeroes x velocity, leaving any pending press count to expire
		// in Update.
		R = false;
		L = false;
		mybody.velocity = new Vector2(0, mybody.velocity.y);
	}
	public void HoiSkil()
	{
		hoi = true;
	}
	public void ThoiHoi()
	{
		hoi = false;
	}
	public void JuMp()
	{
		// Only one branch can run: the air jump needs not grounded and an unused doubleJump, which
		// Update resets on landing.
		if (ground == true) { mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); }
		if (ground != true && doubleJump == false) { mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); doubleJump = true; }
	}

	public void ATTACKK()
	{
		att = true;
		// Pushes a quarter of speed toward the facing side; att clears after MaxAttTimer in
		// Update.
		if (transform.localScale.x > 0)
		{
			mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		// Each skill is refused while hurt, during hoi, or while another conflicting skill runs,
		// and sk1 also needs ground. Starting a skill zeroes its t.
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi)
		{
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi)
		{
			t3 = 0;
			sk3 = true;
		}
	}
	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh")
		{
			// Only the owner sends this RPC, so each client plays the hit sound once.
			if (this.GetComponent<PhotonView>().isMine) this.GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

			hurt = true;
			hurt1 = true;
			// Random.Range(1, 9) on ints gives 1..8. A roll of 1 knocks down with a full-speed
			// push, and other rolls push at half speed, away from the collider.
			int a = Random.Range(1, 9);
			if (a == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "da")
		{
			// "da" matches "danh" except that no sound is sent.
			hurt = true;
			hurt1 = true;
			int a = Random.Range(1, 9);
			if (a == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "cau")
		{
			// "cau" uses hurt2, the 2.5-per-second drain, with the same 1-in-8 knockdown.
			hurt = true;
			hurt2 = true;
			int a = Random.Range(1, 9);
			if (a == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
		if (col.tag == "box")
		{
			// From box onward every tag knocks down. box gives no push, bay and kik launch away
			// and up, and pun does so at double horizontal speed. len and xg send the character
			// straight up or down at twice jumpHigh.
			hurt = true;
			hurt2 = true;
			die = true;
		}
		if (col.tag == "bay")
		{
			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if (col.tag == "len")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, jumpHigh * 2);
		}
		if (col.tag == "xg")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0, -jumpHigh * 2);
		}
		if (col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if (col.tag == "pun")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed * 2, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(-speed * 2, jumpHigh);
			}
		}




	}
	void OnTriggerStay2D(Collider2D col)
	{
		// These run every physics step during overlap, so box, giu and cau keep the hurt flags
		// set. cau rolls knockdown again each step.
		if (col.tag == "box")
		{ hurt = true; hurt2 = true; die = true; }
		if (col.tag == "giu")
		{ hurt = true; hurt1 = true; }
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int a = Random.Range(1, 9);
			if (a == 1)
			{
				die = true;
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else
			{
				if (transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed / 2, 0);
				}
				else
				{
					mybody.velocity = new Vector2(-speed / 2, 0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// dinh is set only for a wall touched in the air; a stay callback from any other contact
		// clears it.
		if (col.gameObject.tag == "wall" && !ground)
		{
			dinh = true;
		}
		else
		{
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
