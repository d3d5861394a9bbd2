/*
 * Networked 2D fighter used by Ctr1_1. It matches ErenH except that its bar is found by the "Mau1"
 * tag and its skill timers always advance. Buttons call the public methods to set flags and
 * velocities. Update advances timers, drains mau while hurt, and shares state with other clients
 * through the Mauu and Aniim RPCs. Physics callbacks turn tagged hits into hurt windows, a die
 * state and knockback.
 */
using UnityEngine;
using System.Collections;

public class ErenJ : MonoBehaviour
{
	private  Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags. Left/Right set them, Thooi clears them, and Update turns them into
	/// walking velocity.
	/// </summary>
	bool R,L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public  bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1,sk2,sk3;
	public float demSkil1,demSkil2,demSkil3;
	/// <summary>
	/// tN counts seconds since SkillN last fired. Ctr1_1 shows button bN once tN reaches maxN.
	/// </summary>
	public float t1,t2,t3,max1,max2,max3;
	public bool hurt,hurt1,hurt2;
	/// <summary>
	/// Durations of the hurt1 and hurt2 windows; ht1 and ht2 time them.
	/// </summary>
	public float hu1,hu2;
	float ht1,ht2;
	public bool die,chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// c counts direction presses, a times the gap, and b (0.5 s) bounds the window for a
	/// double-tap dash.
	/// </summary>
	int c;
	float a;
	float b=0.5f;
	// Use this for initialization
	void Start()
	{	mau = MauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody = GetComponent<Rigidbody2D> ();	
		myanim = GetComponent<Animator> ();
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}

	// Update is called once per frame
	void Update()
	{	
		// Timers advance every frame with no "ene" check, so buttons can become ready from the
		// start.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi triples timer speed; at deltaTime 0.02 each timer gains 0.06 per frame.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}

		// Every client refreshes the bar each frame. Only the owner broadcasts the animator flags
		// and its absolute x speed.
		GetComponent<PhotonView>().RPC("Mauu",PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
		// ground is sampled after the broadcast, so Aniim carries the previous frame's ground
		// value.
		ground =	Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Input moves the body only when it is not hurt, in die or pinned to a wall. R overrides L
		// when both are held.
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
		// A first press starts a 0.5 s window. A second press inside it dashes for one frame at
		// 15×speed, e.g. speed 5 gives an x velocity of 75. A gap longer than 0.5 s resets the
		// count first.
		if (c == 1) {
			a += Time.deltaTime;
			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);		
			}
			a = 0;
			c = 0;
		}
		// The sk1, sk2 and sk3 flags time out after 1.5 s, 1 s and 5 s. Each counter stays at 0
		// while its flag is off.
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5f) {
				demSkil1=0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1f) {
				demSkil2=0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			
			// jumpHigh is 0 throughout sk3 and becomes 12 when sk3 ends, regardless of its earlier
			// value.
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 5f) {
				jumpHigh = 12;
				demSkil3=0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;

			
		}
		// hurt1 stops hoi and costs 1.5 mau per second for hu1 seconds. Its end also clears hurt
		// and die, even while hurt2 still runs.
		if (hurt1) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu1) {
				die = false;
				ht1 = 0;
				hurt = false;
				hurt1 = false;	
			}
		}
		// hurt2 costs 2.5 mau per second for hu2 seconds; hu2 = 1 costs about 2.5.
		if (hurt2) {
			hoi = false;
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;	
			}
		}
	}
	/// <summary>
	/// Sets MMa's x scale to mau/MauMax (50/200 gives 0.25) and to 0 at or below zero mau.
	/// </summary>
	[PunRPC]
	void Mauu(){
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	/// <summary>
	/// Parameters must stay in the same order as the Aniim call in Update.
	/// </summary>
	[PunRPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){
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
	/// The sign of localScale.x records facing for ATTACKK and SKK2. Presses count toward the dash
	/// only when not hurt, in die or in chet.
	/// </summary>
	public void Left()
	{
		transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		L = true;
		if (!hurt&&!die&&!chet) {
			c += 1;
		}
	}
	public void Right()
	{
		transform.localScale = new Vector3 (4.4f, 4.4f, 1);
		R = true;
		if (!hurt&&!die&&!chet) {
			c += 1;
		}
	}
	/// <summary>
	/// Clears both directions and zeroes horizontal speed at once.
	/// </summary>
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
	/// Jumps from the ground, or once in the air by setting doubleJump, which Update clears on
	/// landing. A grounded call does not spend the air jump.
	/// </summary>
	public void JuMp()
	{	if (ground) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			
			} 
			if (!ground && !doubleJump) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}
	}

	/// <summary>
	/// Raises att for MaxAttTimer seconds with a speed/4 push toward the facing.
	/// </summary>
	public void ATTACKK()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} 
		else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}
    /// <summary>
    /// A skill starts only when grounded, unhurt, not in hoi and with no other skill active.
    /// Resetting tN hides its button until tN reaches maxN.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2&&!hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
	{
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
            // Sent to all, so every client plays the lunge.
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);
        }
    }

    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// After 0.3 s, sets velocity to three times speed along the facing and jumpHigh upward.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, jumpHigh);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, jumpHigh);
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
        // Plays the attached AudioSource on each receiving client.
        GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The owner alone sends the sound RPC, so each client plays it once per hit.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) yields 1–8: a 1 in 8 chance of die with full-speed knockback,
            // otherwise half-speed knockback away from the collider. A repeat hit leaves ht1
            // running.
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
        // "da" matches "danh" but plays no sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
        // "cau" starts the faster hurt2 drain with the same roll.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
        // "box" sets die without moving the body.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay", "kik" and "pun" launch away and up at jumpHigh ("pun" at 2×speed); during sk3 the
        // upward part is 0.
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
        // "len" and "xg" launch vertically at twice jumpHigh, up or down.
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
    /// <summary>
    /// Runs every physics step while overlapping, so "box" and "giu" keep the body hurt, and "cau"
    /// re-rolls its chance and knockback each step.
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
    /// <summary>
    /// Airborne wall contact sets dinh and blocks walking input. Any non-wall contact, or a wall
    /// while grounded, clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		// Leaving a wall clears dinh.
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
