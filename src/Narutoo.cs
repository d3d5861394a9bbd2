/*
 * Drives a player-controlled 2D fighter. Public input methods only set flags or velocity, and
 * Update advances the timers each frame and clears those flags when their durations pass. Aniim
 * copies the flags into Animator parameters. Trigger callbacks set the hurt flags and a knockback
 * velocity. While hurt1 or hurt2 stays set, Update calls HealthPla.TruMau or TruNhiuMau once per
 * frame until ht1 passes hu1 or ht2 passes hu2. Holding hoi builds up St until SS switches on.
 */
using UnityEngine;

public class Narutoo : MonoBehaviour
{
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

	public bool att;

	public float attTimer;

	public float MaxAttTimer;

	public bool SS;

	public bool sk1;

	public bool sk2;

	public bool sk3;

	public float demSkil1;

	public float demSkil2;

	public float demSkil3;

	public float St = 0f;

	public float HetS = 0f;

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

	public bool hoi;

	public bool dinh;

	/// <summary>
	/// Counts Left and Right presses made while not hurt, die or chet. The direction does not
	/// matter, so a left then right press also counts as two.
	/// </summary>
	private int tapCount;

	private float tapTimer;

	private float doubleTapWindow = 0.5f;

	private void Start()
	{
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	private void Update()
	{
		// t1 to t3 measure time since Skill1, Skill2 or Skill3 last started, because each skill
		// resets its own counter.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// St only grows while hoi is held and drops to 0 when hoi is released. So about 2 seconds
		// of unbroken hoi turns SS on.
		if (St > 2f)
		{
			SS = true;
		}
		if (SS)
		{
			HetS += Time.deltaTime;
			// The hoi branch below zeroes HetS every frame. The 10 seconds therefore count from
			// the release of hoi, and any active skill holds SS on past that point.
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
			{
				SS = false;
				HetS = 0f;
			}
		}
		if (hoi)
		{
			HetS = 0f;
			St += Time.deltaTime;
			// Together with the per-frame increments above, the counters run at three times real
			// time during hoi.
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		else
		{
			St = 0f;
		}
		if (HealthPla.Mau < 0f)
		{
			chet = true;
		}
		Aniim();
		// Aniim runs before this line, so the Animator receives the ground value from the previous
		// frame.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// L and R stay set until Thooi. If both are set, R wins because it is assigned last. Being
		// hurt, stuck to a wall in the air (dinh) or in the die state stops steering.
		if (!hurt && !dinh && !die)
		{
			if (L)
			{
				mybody.velocity = new Vector2(0f - speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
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
				attTimer = 0f;
				att = false;
			}
		}
		// A single press opens a 0.5 second window. A second press inside it sets a burst of 15
		// times speed in the held direction, for example 150 when speed is 10. The next frame's
		// steering puts it back to speed while the key is still held.
		if (tapCount == 1)
		{
			tapTimer += Time.deltaTime;
			if (tapTimer > doubleTapWindow)
			{
				tapCount = 0;
				tapTimer = 0f;
			}
		}
		else if (tapCount >= 2)
		{
			if (L)
			{
				mybody.velocity = new Vector2(-15f * speed, mybody.velocity.y);
			}
			if (R)
			{
				mybody.velocity = new Vector2(15f * speed, mybody.velocity.y);
			}
			tapTimer = 0f;
			tapCount = 0;
		}
		// sk1 and sk2 each last 1.5 seconds. The counter is zeroed whenever the flag is off, so
		// each use starts from zero.
		if (sk1)
		{
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f)
			{
				demSkil1 = 0f;
				sk1 = false;
			}
		}
		else
		{
			demSkil1 = 0f;
		}
		if (sk2)
		{
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1.5f)
			{
				demSkil2 = 0f;
				sk2 = false;
			}
		}
		else
		{
			demSkil2 = 0f;
		}
		// Outside SS, skill 3 freezes movement and jumping for 2 seconds. In SS it allows speed 5
		// for 10 seconds. On finishing it writes 10 and 12, which replaces any inspector values.
		if (sk3)
		{
			demSkil3 += Time.deltaTime;
			if (!SS)
			{
				speed = 0f;
				jumpHigh = 0f;
				if (demSkil3 > 2f)
				{
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0f;
					sk3 = false;
				}
			}
			else
			{
				speed = 5f;
				jumpHigh = 0f;
				if (demSkil3 > 10f)
				{
					speed = 10f;
					jumpHigh = 12f;
					demSkil3 = 0f;
					sk3 = false;
				}
			}
		}
		else
		{
			demSkil3 = 0f;
		}
		// TruMau is called every frame for hu1 seconds, not just once. hoi is cancelled for the
		// whole period.
		if (hurt1)
		{
			hoi = false;
			HealthPla.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0f;
				hurt = false;
				hurt1 = false;
			}
		}
		// Same timed loop for hurt2, using TruNhiuMau and hu2.
		if (!hurt2)
		{
			return;
		}
		hoi = false;
		HealthPla.TruNhiuMau();
		ht2 += Time.deltaTime;
		if (ht2 > hu2)
		{
			die = false;
			ht2 = 0f;
			hurt = false;
			hurt2 = false;
		}
	}

	/// <summary>
	/// The strings must match the parameter names in the Animator controller. The speed parameter
	/// is the magnitude of horizontal velocity.
	/// </summary>
	private void Aniim()
	{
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
		myanim.SetBool("SS", SS);
	}

	/// <summary>
	/// Ignored during sk2. The negative x scale flips the sprite, and ATTACKK reads that sign as
	/// the facing direction.
	/// </summary>
	public void Left()
	{
		if (!sk2)
		{
			base.transform.localScale = new Vector3(-3f, 3f, 1f);
			L = true;
			if (!hurt && !die && !chet)
			{
				tapCount++;
			}
		}
	}

	public void Right()
	{
		if (!sk2)
		{
			base.transform.localScale = new Vector3(3f, 3f, 1f);
			R = true;
			if (!hurt && !die && !chet)
			{
				tapCount++;
			}
		}
	}

	/// <summary>
	/// Releases both directions and stops horizontal motion, keeping vertical velocity.
	/// </summary>
	public void Thooi()
	{
		R = false;
		L = false;
		mybody.velocity = new Vector2(0f, mybody.velocity.y);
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
	/// On the ground this sets the jump velocity. In the air it allows one more jump and sets
	/// doubleJump, which Update clears on landing.
	/// </summary>
	public void JuMp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Lunges at a quarter of speed in the facing direction. Update clears att after MaxAttTimer
	/// seconds.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (base.transform.localScale.x > 0f)
		{
			mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
		}
		else
		{
			mybody.velocity = new Vector2((0f - speed) / 4f, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Each skill needs ground, not hurt and not hoi, and is refused while a conflicting skill
	/// runs.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk2 && !hoi && ground)
		{
			t1 = 0f;
			sk1 = true;
		}
	}

	public void Skill2()
	{
		if (!hurt && !sk1 && !hoi && ground)
		{
			t2 = 0f;
			sk2 = true;
		}
	}

	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground)
		{
			t3 = 0f;
			sk3 = true;
		}
	}

	/// <summary>
	/// For danh, da and cau, Random.Range(1, 9) returns 1 to 8, so there is a 1 in 8 chance of die
	/// with a launch of (speed, jumpHigh) away from the collider. Otherwise there is a half-speed
	/// flat push away. For example, at x 5 hit from x 3, the push is toward +x. box, bay and kik
	/// always set die.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh")
		{
			GetComponent<AudioSource>().Play();
			hurt = true;
			hurt1 = true;
			int num = Random.Range(1, 9);
			if (num == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
			}
		}
		if (col.tag == "da")
		{
			hurt = true;
			hurt1 = true;
			int num2 = Random.Range(1, 9);
			if (num2 == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
			}
		}
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int num3 = Random.Range(1, 9);
			if (num3 == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, jumpHigh);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, jumpHigh);
				}
			}
			else if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed / 2f, 0f);
			}
			else
			{
				mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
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
			if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, jumpHigh);
			}
		}
		if (col.tag == "kik")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Runs every physics step while overlapping. Each step on cau rolls the 1 in 8 chance again,
	/// so a longer overlap gives more chances of die.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col)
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
			mybody.velocity = new Vector2(0f, jumpHigh * 2f);
		}
		if (!(col.tag == "cau"))
		{
			return;
		}
		hurt = true;
		hurt2 = true;
		int num = Random.Range(1, 9);
		if (num == 1)
		{
			die = true;
			if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, jumpHigh);
			}
		}
		else if (base.transform.position.x > col.transform.position.x)
		{
			mybody.velocity = new Vector2(speed / 2f, 0f);
		}
		else
		{
			mybody.velocity = new Vector2((0f - speed) / 2f, 0f);
		}
	}

	/// <summary>
	/// dinh is true only while touching a wall in the air. A stay on any other collider or on the
	/// ground clears it.
	/// </summary>
	private void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground)
		{
			dinh = true;
		}
		else
		{
			dinh = false;
		}
	}

	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall")
		{
			dinh = false;
		}
	}
}
