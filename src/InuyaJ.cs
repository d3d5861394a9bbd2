/*
 * Controls a networked 2D fighter. Input methods set flags that Update converts into velocity, and
 * the attack and skill timers run down in Update. Triggers apply hurt/die flags and knockback,
 * which Update expires while draining mau. Each frame Mauu resizes the "Mau1" bar on all clients,
 * and the owner broadcasts Aniim to drive every client's animator. Skill timers t1..t3 advance
 * from the first frame.
 */
using UnityEngine;

public class InuyaJ : MonoBehaviour {

	Rigidbody2D mybody;
	Animator myanim;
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

	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// t1..t3 grow each frame and are zeroed when their skill starts; max1..max3 are the readiness
	/// thresholds Ctr13_13 reads.
	/// </summary>
	public float t1,t2,t3, max1, max2, max3;

	/// <summary>
	/// hurt stuns; hurt1 drains 1.5 and hurt2 drains 2.5 mau per second, for hu1 and hu2 seconds
	/// respectively.
	/// </summary>
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	private float ht1, ht2;
	public bool die, chet;

	public float MauMax,mau;
	public bool hoi, dinh;

	GameObject plaa;

	public GameObject MMa;

	/// <summary>
	/// Double-tap state: c counts direction presses, a is the time since the first press, and b is
	/// the 0.5 s limit.
	/// </summary>
	private int c;
	private float a;
	private float b=0.5F;

	// Use this for initialization
	void Start ()
	{
		mau = MauMax;
		t1 = 0;
		t2 = 0; 
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The timers gain 1 per second unconditionally, plus 2 more while hoi, so 3 per second in
		// total.
		t1 = t1 + (Time.deltaTime*1F);
		t2 = t2 + (Time.deltaTime*1F);
		t3 = t3 + (Time.deltaTime*1F);

		if (hoi) 
		{
			t1 = t1 + (Time.deltaTime*2F);
			t2 = t2 + (Time.deltaTime*2F);
			t3 = t3 + (Time.deltaTime*2F);
		}

		if ( mau <= 0 )
		{
			chet = true;
		}

		// Every client receives this each frame and scales MMa from its own copy's mau.
		GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All, new object[]{});

		if(GetComponent<PhotonView>().isMine) {

			// The owner sends the animator state, with ground lagging one frame because it is
			// recomputed below.
			GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, new object[]{ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x)});

		}

		// Grounded if any las-layer collider overlaps a 0.1-unit circle at ce.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1F, las);

		// Stunned, knocked-back or wall-pinned characters ignore direction input. With both L and
		// R set, R is written last.
		if (!hurt && !dinh && !die) 
		{
			if (L) {
				mybody.velocity = new Vector2 (-1F * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (1F * speed, mybody.velocity.y);
			}
		}

		if (ground) 
		{
			doubleJump = false; 
		}

		if (att) 
		{
			attTimer = attTimer + (Time.deltaTime*1);
			if (attTimer > MaxAttTimer)
			{
				attTimer = 0;
				att = false;
			}
		}

		// With c at 1, waiting longer than 0.5 s resets it. Two presses 0.2 s apart reach c = 2,
		// and one frame of 15 × speed dash follows.
		if (c == 1) {
			a=a+Time.deltaTime;
			if (a>b) {
				c=0;
				a=0f;
			}
		} else if (c >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
			}
			a=0f;
			c=0;
		}

		if (sk1) 
		{
			demSkil1 = demSkil1+(Time.deltaTime*1F);
			// A 100-unit step effectively snaps y to -3.8 for the whole of sk1.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, -3.8F, transform.position.z), 100f);
			if (demSkil1 > 1)
			{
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
			demSkil2 = demSkil2+(Time.deltaTime*1F);
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x, -3.8F, transform.position.z),  100f);
			if (demSkil2 > 2)
			{
				demSkil2 = 0;
				sk2 = false;
			}

		}
		else 
		{
			demSkil2 = 0;
		}

		if (sk3) 
		{
			demSkil3 = demSkil3+(Time.deltaTime*1F);
			// sk3 does not move the character; it just lasts until its counter passes 1.5 s.
			if (demSkil3 > 1.5)
			{
				demSkil3 = 0;
				sk3 = false;
			}

		}
		else 
		{
			demSkil3 = 0;
		}

		// With hu1 = 2, about 3 mau is lost before hurt1, hurt and die clear; hurt2 works the same
		// at 2.5 per second.
		if (hurt1) 
		{
			hoi = false;
			mau = mau - (1.5f * Time.deltaTime);
			ht1 = ht1+(Time.deltaTime*1F);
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
			mau = mau - (2.5f * Time.deltaTime);
			ht2 = ht2+(Time.deltaTime*1F);
			if (ht2 > hu2)
			{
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
		// mau 45 of MauMax 90 gives an x scale of 0.5; mau at or below 0 clamps to 0.
		if (mau > 0) 
		{
			MMa.transform.localScale = new Vector3 (mau / MauMax,1,1);
		} 
		else 
		{
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	/// <summary>
	/// Runs on each client with the owner's values, keeping every copy's animation in step.
	/// </summary>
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

	public void Left()
	{
		transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		L = true;
		if (!hurt && !die && !chet) 
		{
			c=c+1;
		}
	}

	/// <summary>
	/// Faces right with a positive x scale and sets R. The press counts toward the dash only
	/// outside hurt, die and chet.
	/// </summary>
	public void Right()
	{
		transform.localScale = new Vector3 (4.4f, 4.4f, 1);
		R = true;
		if (!hurt && !die && !chet) 
		{
			c=c+1;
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
	/// A grounded jump does not use doubleJump. The one airborne jump is restored when Update
	/// detects ground.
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
	/// The lunge direction follows the sign of localScale.x set by Left/Right.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0) 
		{
			mybody.velocity = new Vector2 (speed/4F, mybody.velocity.y);
		}
		else 
		{
			mybody.velocity = new Vector2 (-speed/4F, mybody.velocity.y);
		}
	}

	public void Skill1()
	{
		if (!hurt && !sk3 &&!sk2 && !hoi && ground)
		{
			t1 = 0;
			sk1 = true;
		}
	}

	/// <summary>
	/// sk2 requires ground and no hurt, hoi, sk1 or sk3, so skills never overlap.
	/// </summary>
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground)
		{
			t2 = 0;
			sk2 = true;
		}
	}

	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi && ground)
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

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "danh") 
		{
			if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All, new object[]{});
			hurt = true;
			hurt1 = true;
			// The roll covers 1..8, so there is a 1-in-8 chance of die with full-speed knockback
			// away from the collider, and half speed otherwise.
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}
			else 
			{
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed/2F, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed/2F, 0);
				}
			}
		}

		if (col.tag == "da") 
		{
			hurt = true;
			hurt1 = true;
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}
			else 
			{
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed/2F, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed/2F, 0);
				}
			}
		}

		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}
			else 
			{
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed/2F, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed/2F, 0);
				}
			}
		}

		// box causes hurt and die but leaves velocity as it is.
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
			if (transform.position.x > col.transform.position.x) 
			{
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} 
			else 
			{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}

		}

		// len and xg push vertically at twice jumpHigh with no sideways motion.
		if (col.tag == "len") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, jumpHigh * 2F);
		}

		if (col.tag == "xg") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, -jumpHigh * 2F);
		}

		if (col.tag == "kik") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) 
			{
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} 
			else 
			{
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if (col.tag == "pun") 
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x > col.transform.position.x) 
			{
				mybody.velocity = new Vector2 (speed * 2, jumpHigh);
			} 
			else 
			{
				mybody.velocity = new Vector2 (-speed * 2, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Repeated every physics step during contact, so the hurt flags stay raised and mau keeps
	/// draining; cau re-rolls its 1-in-8 chance each step.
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
		if (col.tag == "cau") 
		{
			hurt = true;
			hurt2 = true;
			int a = Random.Range (1, 9);
			if (a == 1) 
			{
				die = true;
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}
			else 
			{
				if (transform.position.x > col.transform.position.x) 
				{
					mybody.velocity = new Vector2 (speed/2F, 0);
				} else 
				{
					mybody.velocity = new Vector2 (-speed/2F, 0);
				}
			}
		}
	}

	/// <summary>
	/// dinh is set only for a wall touch while airborne; any other contact callback in the step
	/// writes false.
	/// </summary>
	void OnCollisionStay2D(Collision2D col)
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

	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") 
		{
			dinh = false;
		}
	}
}
