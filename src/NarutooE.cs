/*
 * Runs an AI opponent with the same flag and timer model as the player, but Movve chooses actions
 * by a random roll each frame instead of input. It targets one object tagged pla, picked at random
 * and picked again when that object is destroyed. It turns to face the target through half-second
 * delayed coroutines. A linecast from stat to attt against mas triggers attacks, and damage runs
 * through HealthEne instead of HealthPla.
 */
using System.Collections;

using UnityEngine;

public class NarutooE : MonoBehaviour
{
	private Rigidbody2D mybody;

	private Animator myanim;

	public GameObject[] plaa;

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

	/// <summary>
	/// Grows to about 3 seconds after Start. Movve stays idle until demm exceeds 3.
	/// </summary>
	public float demm = 0f;

	public bool hoi;

	/// <summary>
	/// Hoii is the elapsed hoi time. hho is the random hoi length chosen by HoiSkil.
	/// </summary>
	public float Hoii;

	private float hho;

	public Transform stat;

	public Transform attt;

	public bool sightAtt;

	public LayerMask mas;

	public bool tele;

	/// <summary>
	/// After a dash, tele blocks another dash until dashTimer passes dashCooldown.
	/// </summary>
	private float dashTimer;

	private int targetIndex;

	private float dashCooldown = 1.5f;

	private void Start()
	{
		demm = 0f;
		plaa = GameObject.FindGameObjectsWithTag("pla");
		if (plaa.Length > 1)
		{
			targetIndex = Random.Range(0, plaa.Length);
		}
		else
		{
			targetIndex = 0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
	}

	private void Update()
	{
		// Scans again when the list is empty or the chosen target has been destroyed. If nothing
		// is found, the scan repeats every frame and the facing logic is skipped.
		if (plaa.Length == 0 || (plaa.Length > 0 && plaa[targetIndex] == null))
		{
			plaa = GameObject.FindGameObjectsWithTag("pla");
			if (plaa.Length > 1)
			{
				targetIndex = Random.Range(0, plaa.Length);
			}
			else
			{
				targetIndex = 0;
			}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// The threshold here is 1.5 seconds of hoi, lower than the player's 2.
		if (St > 1.5f)
		{
			SS = true;
		}
		if (SS)
		{
			HetS += Time.deltaTime;
			if (HetS > 10f && !hoi && !sk1 && !sk2 && !sk3)
			{
				SS = false;
				HetS = 0f;
			}
		}
		if (hoi)
		{
			Hoii += Time.deltaTime;
			// The AI's hoi ends by itself after hho seconds, between 1 and 3.5.
			if (Hoii >= hho)
			{
				hoi = false;
				Hoii = 0f;
			}
			HetS = 0f;
			St += Time.deltaTime;
			t1 += 2f * Time.deltaTime;
			t2 += 2f * Time.deltaTime;
			t3 += 2f * Time.deltaTime;
		}
		else
		{
			Hoii = 0f;
			St = 0f;
		}
		if (demm < 3f)
		{
			demm += Time.deltaTime;
		}
		Aniim();
		if (HealthEne.Mau <= 0f)
		{
			chet = true;
		}
		// sk3 does not block movement, so Movve can still act, at the reduced sk3 speed, during
		// skill 3.
		if (!hurt && demm > 3f && !chet && !die && !sk1 && !sk2 && !hoi)
		{
			Movve();
		}
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// A new coroutine starts every frame. Each waits 0.5 seconds before setting the scale, so
		// facing follows the target with a half-second lag. sk2 is checked only when a coroutine
		// starts.
		if (plaa.Length > 0 && base.transform.position.x > plaa[targetIndex].transform.position.x)
		{
			StartCoroutine(XOOay1());
		}
		else if (plaa.Length > 0)
		{
			StartCoroutine(XOOay2());
		}
		if (ground)
		{
			doubleJump = false;
		}
		// While hurt or using a skill, sightAtt keeps its last value instead of being recomputed.
		if (!hurt && !sk1 && !sk2 && !sk3)
		{
			Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
		}
		// While the target is in the line, Attackk runs every frame and hoi is cancelled.
		if (sightAtt)
		{
			Attackk();
			hoi = false;
		}
		else
		{
			att = false;
		}
		if (tele)
		{
			dashTimer += Time.deltaTime;
			if (dashTimer > dashCooldown)
			{
				tele = false;
				dashTimer = 0f;
			}
		}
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
				// Random.Range(1, 10) returns 1 to 9, so about 1 frame in 9 adds an attack during
				// skill 3 in SS.
				int num = Random.Range(1, 10);
				if (num == 3 && !sk1 && !sk2)
				{
					Attackk();
				}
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
		// As in the player, damage repeats every frame until ht1 passes hu1. The same applies to
		// ht2 and hu2 below.
		if (hurt1)
		{
			hoi = false;
			HealthEne.TruMau();
			ht1 += Time.deltaTime;
			if (ht1 > hu1)
			{
				die = false;
				ht1 = 0f;
				hurt = false;
				hurt1 = false;
			}
		}
		if (!hurt2)
		{
			return;
		}
		hoi = false;
		HealthEne.TruNhiuMau();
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
	/// Faces left (negative x scale) after 0.5 seconds. XOOay2 does the same for right.
	/// </summary>
	private IEnumerator XOOay1()
	{
		if (!sk2)
		{
			yield return new WaitForSeconds(0.5f);
			base.transform.localScale = new Vector3(-3f, 3f, 1f);
		}
	}

	private IEnumerator XOOay2()
	{
		if (!sk2)
		{
			yield return new WaitForSeconds(0.5f);
			base.transform.localScale = new Vector3(3f, 3f, 1f);
		}
	}

	private void Aniim()
	{
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1", sk1);
		myanim.SetBool("skil2", sk2);
		myanim.SetBool("skil3", sk3);
		myanim.SetBool("hurt", hurt);
		myanim.SetBool("die", die);
		myanim.SetBool("chet", chet);
		myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
		myanim.SetBool("hoi", hoi);
		myanim.SetBool("SS", SS);
	}

	/// <summary>
	/// One roll from 1 to 149 per frame picks at most a few actions. 1 to 10 walks forward, 11 to
	/// 14 stops when grounded, and 50 to 60 dashes at 5 times speed unless tele. 80 jumps, 83
	/// starts hoi unless attacking, and 20, 30 and 40 start skills once their counters reach max1
	/// to max3. The odds are per frame, so at 60 frames per second a walk is chosen about 4 times a
	/// second.
	/// </summary>
	private void Movve()
	{
		int num = Random.Range(1, 150);
		if (hurt)
		{
			return;
		}
		if (num >= 1 && num <= 10)
		{
			if (base.transform.localScale.x > 0f)
			{
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(0f - speed, mybody.velocity.y);
			}
		}
		if (num >= 50 && num <= 60 && !tele)
		{
			if (base.transform.localScale.x > 0f)
			{
				mybody.velocity = new Vector2(5f * speed, mybody.velocity.y);
			}
			else
			{
				mybody.velocity = new Vector2(-5f * speed, mybody.velocity.y);
			}
			tele = true;
		}
		if (num > 10 && num < 15 && ground)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
		}
		if (num == 80)
		{
			Jumpp();
		}
		if (num == 83 && !att)
		{
			HoiSkil();
		}
		if (num == 20 && t1 >= max1)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
			Skill1();
		}
		if (num == 30 && t2 >= max2)
		{
			Skill2();
		}
		if (num == 40 && t3 >= max3)
		{
			mybody.velocity = new Vector2(0f, mybody.velocity.y);
			Skill3();
		}
	}

	/// <summary>
	/// Picks a hoi length between 1 and 3.5 seconds, which Update compares against Hoii.
	/// </summary>
	public void HoiSkil()
	{
		hho = Random.Range(1f, 3.5f);
		hoi = true;
	}

	/// <summary>
	/// The second check ignores ground. A grounded call with doubleJump false sets the same
	/// velocity twice and marks doubleJump, which Update clears again on the ground.
	/// </summary>
	public void Jumpp()
	{
		if (ground)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
		}
		if (!doubleJump)
		{
			mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	public void Attackk()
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
	/// Only Skill1 requires ground. All three refuse to start while hurt, during hoi or during
	/// another skill.
	/// </summary>
	public void Skill1()
	{
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1 = 0f;
			sk1 = true;
		}
	}

	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi)
		{
			t2 = 0f;
			sk2 = true;
		}
	}

	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi)
		{
			t3 = 0f;
			sk3 = true;
		}
	}

	/// <summary>
	/// Unlike the player, the 1 in 8 die knockback for danh, da and cau has no vertical part. len
	/// and xg launch up or down at twice jumpHigh, and pun pushes at twice speed.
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
					mybody.velocity = new Vector2(speed, 0f);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, 0f);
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
					mybody.velocity = new Vector2(speed, 0f);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, 0f);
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
					mybody.velocity = new Vector2(speed, 0f);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, 0f);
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
		if (col.tag == "len")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0f, jumpHigh * 2f);
		}
		if (col.tag == "xg")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2(0f, (0f - jumpHigh) * 2f);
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
		if (col.tag == "pun")
		{
			hurt = true;
			hurt2 = true;
			die = true;
			if (base.transform.position.x > col.transform.position.x)
			{
				mybody.velocity = new Vector2(speed * 2f, jumpHigh);
			}
			else
			{
				mybody.velocity = new Vector2((0f - speed) * 2f, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Each physics step on cau rolls the 1 in 8 chance again, and box forces die for as long as
	/// the overlap lasts.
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
		if (col.tag == "cau")
		{
			hurt = true;
			hurt2 = true;
			int num = Random.Range(1, 9);
			if (num == 1)
			{
				die = true;
				if (base.transform.position.x > col.transform.position.x)
				{
					mybody.velocity = new Vector2(speed, 0f);
				}
				else
				{
					mybody.velocity = new Vector2(0f - speed, 0f);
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
	}
}
