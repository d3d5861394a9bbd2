/*
 * Runs one networked fighter in the same way as IzukuH, with two differences: cooldown timers
 * advance every frame from the start, and the health bar is the object tagged "Mau1". Controller
 * calls set flags and velocities, and Update turns them into movement, timed skills, hurt states,
 * cooldowns and health drain. Trigger callbacks start hurt states and knockback. The owner
 * broadcasts its flags through Aniim, and each copy scales the bar from its local health through
 * Mauu.
 */
using UnityEngine;

public class IzukuJ : MonoBehaviour {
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
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Cooldowns counted in seconds. A skill's timer resets to 0 when the skill starts, and its
	/// button shows once the timer reaches the matching max.
	/// </summary>
	public float t1,t2,t3;
	public float max1,max2,max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;

	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private GameObject plaa;
	public GameObject MMa;



	void Start () {
		mau = MauMax;		
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");

	}
	int c;
	private float a;
	private float b=0.5f;

	void Update () {

			// Cooldowns run from the first frame and advance at three times speed while healing;
			// for example, a max1 of 9 s is reached in 3 s.
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		

		if (hoi) 
		{

			t1 +=(2*Time.deltaTime);
			t2 +=(2*Time.deltaTime);
			t3 +=(2*Time.deltaTime);
		}


		if (mau<=0) 
		{
			chet = true;
		}

		// Every copy, owner or not, sends this RPC every frame.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);

		// Animator state comes only from the owner, sent along with the absolute horizontal speed.
		if (GetComponent<PhotonView> ().isMine) {
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));


		}

		// The fighter counts as grounded when a circle of radius 0.1 at ce overlaps the layer mask
		// las; JuMp and the skill methods read this flag.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);


		if (!hurt&&!dinh&&!die) {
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





		// After one press from Left or Right, a 0.5 s window runs. A second press inside it dashes
		// at 15 times speed on the next frame, then both counters reset.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c= 0;
				a = 0;

			}

		}else  if (c>=2){
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);


			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);

			}
			a = 0;
			c = 0;
		}
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1f) {
				demSkil1 = 0;
				sk1 = false;
			}

		} else {
			demSkil1 = 0;
		}

		// Skill 2 roots the fighter for just over 1 s and skill 3 for just over 2 s; afterwards
		// speed is set to 10 and jumpHigh to 12.
		if (sk2) {
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f) {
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
			if (demSkil3 > 2f) {
				speed = 10;
				jumpHigh = 12;

				demSkil3 = 0;
				sk3 = false;

			}

		} else {
			demSkil3 = 0;
		}

		// While hurt1 runs, healing is cancelled and health drops by 1.5 per second; hu1 = 2 costs
		// about 3 health before hurt and die are cleared.
		if(hurt1)
		{

			hoi=false;
			mau-=1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die=false;

				ht1 = 0;
				hurt = false;
				hurt1 = false;
			}

		}

		// Heavy hurt drains 2.5 per second and stacks with light hurt, for example 4 per second
		// while both run.
		if(hurt2)
		{
			hoi=false;
			mau -= 2.5f *Time.deltaTime;

			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die=false;

				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}


		}




	}


	[PunRPC]
	void Mauu()
	{
		// A mau of 45 out of MauMax 90 halves the bar; at or below 0 the bar is flattened to 0.
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else
			MMa.transform.localScale = new Vector3 (0, 1, 1);
	}
	[PunRPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s, bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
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
	{if (!sk3) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1f);

			L = true;
			if (!hurt&&!die&&!chet) {
				c++;
			}
		}
	}
	public void Right()
	{
		if (!sk3) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1f);

			R = true;
			if (!hurt&&!die&&!chet) {
				c++;
			}
		}
	}
	public void Thooi()
	{
		// Stops steering and horizontal motion but leaves the dash counter c unchanged.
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
	public void JuMp()
	{
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground&&!doubleJump)
		{mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump=true;
		}
	}
	public void ATTACKK()
	{
		att = true;

		// Lunge direction follows the facing that Left and Right set through the x scale.
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed /4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed /4, mybody.velocity.y);
		}


	}
	public void Skill1()
	{
		if (!hurt&&!sk3&&!sk2&&!hoi&&ground) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		// Each skill needs the fighter grounded, with no hurt, no healing and no other skill
		// running.
		if (!hurt&&!sk3&&!sk1&&!hoi&&ground) {
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3()
	{
		if (!hurt&&!sk1&&!sk2&&!hoi&&ground) {
			t3 = 0;
			sk3 = true;
		}
	}
	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource> ().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{  

		if(col.tag=="danh")
		{

			// Only the owner's copy sends the sound RPC, so each client plays it once per hit.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// hh is 1 to 8 because the int upper bound is exclusive. hh = 1 gives full-speed
			// knockback with die set; otherwise the fighter is pushed at half speed away from the
			// hitbox.
			int hh = UnityEngine.Random.Range (1, 9);
			if (hh == 1) {
				die = true;
				if (transform.position.x>col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				}
				else
					mybody.velocity = new Vector2 (-speed, 0);
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else
					mybody.velocity = new Vector2 (-speed/2, 0);
			}

		}
		if(col.tag=="da")
		{

			hurt = true;
			hurt1 = true;
			int hh = UnityEngine.Random.Range (1, 9);
			if (hh == 1) {
				die = true;
				if (transform.position.x>col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				}
				else
					mybody.velocity = new Vector2 (-speed, 0);
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else
					mybody.velocity = new Vector2 (-speed/2, 0);
			}

		}

		if(col.tag=="cau")
		{

			hurt = true;
			hurt2 = true;
			int hh = UnityEngine.Random.Range (1, 9);
			if (hh == 1) {
				die = true;
				if (transform.position.x>col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				}
				else
					mybody.velocity = new Vector2 (-speed, 0);
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (+speed/2, 0);
				} else
					mybody.velocity = new Vector2 (-speed/2, 0);
			}

		}

		if(col.tag=="box")
		{

			hurt = true;
			hurt2 = true;
			die = true;


		}
		// bay, kik and pun always knock the fighter down, throwing it up at jumpHigh and sideways
		// away from the hitbox; pun throws at twice speed.
		if(col.tag=="bay")
		{

			hurt = true;
			hurt1 = true;
			die = true;
			if (transform.position.x>col.transform.position.x) {
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else 
				mybody.velocity=new Vector2(-speed,jumpHigh);
		}
		if(col.tag=="len")
		{

			hurt = true;
			hurt2 = true;
			die = true;			

			mybody.velocity = new Vector2 (0,jumpHigh*2);
		}
		if(col.tag=="xg")
		{

			hurt = true;
			hurt2 = true;
			die = true;			

			mybody.velocity = new Vector2 (0,-jumpHigh*2);
		}


		if(col.tag=="kik")
		{

			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x>col.transform.position.x) {
				mybody.velocity = new Vector2 (speed,jumpHigh);
			} else 
				mybody.velocity=new Vector2(-speed,jumpHigh);
		}

		if(col.tag=="pun")
		{

			hurt = true;
			hurt2 = true;
			die = true;
			if (transform.position.x>col.transform.position.x) {
				mybody.velocity = new Vector2 (speed*2,jumpHigh);
			} else 
				mybody.velocity=new Vector2(-speed*2,jumpHigh);
		}
	}
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag=="box")
		{

			hurt = true;
			hurt2 = true;
			die = true;


		}
		// Staying in giu turns light hurt back on every physics step, so health keeps draining as
		// long as the overlap lasts.
		if(col.tag=="giu")
		{

			hurt = true;hurt1=true;
		}
		if(col.tag=="cau")
		{

			hurt = true;
			hurt2 = true;
			int hh = UnityEngine.Random.Range (1, 9);
			if (hh == 1) {
				die=true;
				if (transform.position.x>col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				}
				else
					mybody.velocity = new Vector2 (-speed, 0);
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed/2, 0);
				} else
					mybody.velocity = new Vector2 (-speed/2, 0);
			}
		}



	}

	void OnCollisionStay2D(Collision2D col) {
		// Airborne wall contact sets dinh and stops steering; leaving the wall or any other
		// contact clears it.
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "wall") {
			dinh = false;
		} 
	}





}
