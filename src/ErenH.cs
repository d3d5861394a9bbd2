/*
 * Networked 2D fighter. Input methods set flags and velocities, and Update advances the timers
 * that end those states. Ctr1 calls the public methods and compares t1–t3 with max1–max3 to show
 * skill buttons. The owner broadcasts animator flags through the Aniim RPC so every client's
 * Animator follows it, and Mauu rescales the MMa bar on all clients. Trigger and collision
 * callbacks set hurt, hurt1/hurt2 and die and apply knockback. Update drains mau while hurt1 or
 * hurt2 holds and clears them once ht1 or ht2 passes hu1 or hu2.
 */
using UnityEngine;
using System.Collections;

public class ErenH : MonoBehaviour
{
	private  Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	/// <summary>
	/// Held-direction flags. Left/Right set them and Thooi clears both; Update reads them to apply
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
	/// t1–t3 count up from 0 after Skill1–Skill3 reset them. Ctr1 shows a button once tN reaches
	/// maxN.
	/// </summary>
	public float t1,t2,t3,max1,max2,max3;
	public bool hurt,hurt1,hurt2;
	/// <summary>
	/// Lengths in seconds of the hurt1 and hurt2 windows, timed by ht1 and ht2.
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
	/// Double-tap state: c counts Left/Right presses, a times the gap, and b is the 0.5 s window in
	/// which a second press triggers a dash.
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
		MMa = GameObject.FindGameObjectWithTag ("Mau");
	}

	// Update is called once per frame
	void Update()
	{	
		// Skill timers advance only once an object tagged "ene" has been found; until then the
		// search repeats every frame.
		if (plaa == null) {
			plaa = GameObject.FindGameObjectWithTag ("ene");
		} else {
			t1 += Time.deltaTime;
			t2 += Time.deltaTime;
			t3 += Time.deltaTime;
		}
		// While hoi is set, each timer gains an extra 2×deltaTime, so with an "ene" object present
		// they run three times as fast: at deltaTime 0.02 each gains 0.06 per frame.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}

		// Mauu runs on every client each frame. Only the owner sends Aniim, passing its local
		// flags and horizontal speed so that remote copies animate the same way.
		GetComponent<PhotonView>().RPC("Mauu",PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
		// ground is refreshed after Aniim is sent, so the animator receives the previous frame's
		// value. It uses an overlap circle of radius 0.1 at ce against layers las.
		ground =	Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// Walking velocity is applied only while not hurt, not pinned on a wall (dinh) and not in
		// die. If L and R are both set, R wins because it is applied last.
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
		// One press opens a 0.5 s window, and a second press inside it (c reaches 2) gives one
		// frame of 15×speed in the held direction. Example: Left at 0 s and again at 0.3 s dashes
		// left. A second press at 0.6 s only starts a new count, because c was reset at 0.5 s.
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
		// Each skill flag stays up for a fixed time: sk1 1.5 s, sk2 1 s, sk3 5 s. Its counter is
		// reset to 0 whenever the flag is off.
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
			
			// During sk3, jumpHigh is held at 0, which disables jumps and the vertical part of
			// launches. When sk3 ends, jumpHigh is set to 12 whatever value it had before.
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
		// hurt1 cancels hoi and drains mau at 1.5 per second until ht1 passes hu1; with hu1 = 2,
		// about 3 is lost. Ending either window clears hurt and die even if the other window is
		// still running.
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
		// Same as hurt1 with a faster drain of 2.5 per second over hu2 seconds.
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
	/// Sets MMa's x scale to mau/MauMax, e.g. 30/100 gives 0.3, and to 0 once mau is at or below
	/// zero.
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
	/// Argument order must match the Aniim call in Update; each value is written to its Animator
	/// parameter.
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
	/// Facing is kept as the sign of localScale.x, which ATTACKK and SKK2 read for direction. A
	/// press counts toward the double-tap only while not hurt, not in die and not in chet.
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
	/// Releases both directions and stops horizontal motion at once, keeping vertical speed.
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
	/// A grounded call jumps. An airborne call jumps once more and sets doubleJump, which Update
	/// clears on landing. The second check reads ground again, so a grounded call never spends the
	/// double jump.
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
	/// Raises att for the MaxAttTimer window and nudges the body at speed/4 toward its facing.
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
    /// Skills exclude each other and need the body grounded, unhurt and not in hoi. Starting one
    /// resets its tN, which hides its button in Ctr1 until tN reaches maxN again.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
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
            // Sent to all, so the delayed lunge also runs on every client.
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);
        }
    }

    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// Waits 0.3 s, then launches toward the facing direction at three times speed and upward at
    /// jumpHigh.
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
        // Plays on each client that receives the RPC.
        GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner sends the sound RPC, so a hit plays it once on each client rather
            // than once per copy that detects it.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            // Setting hurt1 again during a hit leaves ht1 running, so a repeat hit does not
            // lengthen the window.
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) on ints returns 1–8, so rd == 1 is a 1 in 8 chance of die with
            // full-speed knockback; otherwise knockback is speed/2. Knockback points away from the
            // collider: positive x when this body is to its right.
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
        // "da" hits behave like "danh" without the sound.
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
        // "cau" uses hurt2, the faster drain, with the same 1 in 8 roll.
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
        // "box" sets die with no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay", "kik" and "pun" launch away from the collider and upward at jumpHigh ("pun" at
        // twice speed). During sk3 jumpHigh is 0, so these launches lose their vertical part.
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
        // "len" and "xg" launch straight up or down at twice jumpHigh.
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
    /// These run every physics step while overlapping. "box" and "giu" keep the hurt flags raised,
    /// and "cau" re-rolls the 1 in 8 chance and reapplies knockback each step.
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
    /// Touching a wall while airborne sets dinh, which stops walking input in Update. Contact with
    /// any non-wall collider, or with a wall while grounded, clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	/// <summary>
	/// Leaving a wall clears dinh.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
