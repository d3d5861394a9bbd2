/*
 * Runs a networked 2D fighter. Input methods set flags (L, R, att, sk1–sk3, hoi), and Update turns
 * those flags into Rigidbody2D velocity, timed skill lockouts and health loss. Trigger callbacks
 * set the hurt flags and a knockback from the tag of whatever touches the character. Cooldowns
 * t1–t3 grow every frame and are reset when their skill starts. Every frame the Mauu RPC rescales
 * the health bar on all clients, and the owner also broadcasts its flags through Aniim so that
 * every copy's Animator matches.
 */
using UnityEngine;
using System.Collections;

public class GokuJ : MonoBehaviour
{

	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	bool R, L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;

	public bool att;
	public float attTimer;
	public float MaxAttTimer;

	public bool SS, SSS;
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float St, SSt, HetS;
	/// <summary>
	/// t1–t3 count up without limit; the skill methods reset them to zero, and the control panel
	/// compares them with max1–max3.
	/// </summary>
	public float t1, t2, t3, max1, max2, max3;
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	/// <summary>
	/// Elapsed time of the current hurt1 and hurt2 periods, measured against hu1 and hu2.
	/// </summary>
	private float ht1, ht2;
	public bool die, chet;

	public float MauMax;
	public float mau;

	public bool hoi;
	public bool dinh;

	GameObject plaa;

	public GameObject MMa;

	/// <summary>
	/// c counts Left/Right presses made while the character can act, a times the gap since the
	/// first press, and b is the 0.5-second window for a second press.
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

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();

		// The health bar is the object tagged "Mau1" that is found at start; Mauu scales it on the
		// x axis.
		MMa = GameObject.FindGameObjectWithTag ("Mau1");
	}

	// Update is called once per frame
	void Update ()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;

		// SSt grows only while hoi is held in the SS state, so holding for more than 2 seconds
		// there switches to SSS.
		if (SSt > 2) {
			SSS = true;
			SS = false;
			St = 0;
		}

		// Either powered state ends after 10 seconds of HetS, but only once no hoi or skill is
		// active; holding hoi keeps setting HetS back to zero.
		if (SS || SSS) {
			HetS += Time.deltaTime;
			if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3) {

				SS = false;
				SSS = false;
				HetS = 0;
			}
		}

		if (SSS) {
			SS = false;
		}

		if (hoi) {
			HetS = 0;
			if (!SS) {
				St += Time.deltaTime;
			} else {
				St = 0;
				SSt += Time.deltaTime;
			}

			// While hoi is held, cooldowns advance three times as fast: the plain deltaTime above
			// plus twice more here, so a 1-second hold adds 3 to each timer.
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			// Releasing hoi discards St and SSt, so charging has to be held without a break.
			St = 0;
			SSt = 0;
		}


		// chet is latched once health reaches zero; nothing here clears it, and it stops direction
		// presses from counting toward a dash.
		if (mau <= 0) {
			chet = true;
		}


		// Sent to all every frame.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);

		// The RPC runs on every client, this one included, so the local Animator is also set
		// through Aniim.
		if (GetComponent<PhotonView> ().isMine) {
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x), SS, SSS);
		}
		// ground is refreshed after the broadcast, so Aniim sends the previous frame's ground
		// value.
		ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);


		// If both L and R are set, R wins because it is applied last.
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
		// A second press inside the window (c reaches 2) launches a dash at 15 times speed in the
		// held direction; speed 10 gives 150. While skill 2 runs, the dash waits until it ends.
		if (c == 1) {
			a += Time.deltaTime;

			if (a > b) {
				c = 0;
				a = 0;
			}
		} else if (c >= 2) {
			if (!sk2) {
				if (L) {
					mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
				}
				if (R) {
					mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
				}
				a = 0;
				c = 0;
			}

		}

		if (sk1) {
			demSkil1 += Time.deltaTime;

			if (demSkil1 > 1) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		// Skill 2 freezes the body for 1.5 s, or 2.5 s in SSS, and then sets speed and jumpHigh to
		// 10 and 12, not to their earlier values.
		if (sk2) {
			mybody.isKinematic = true;
			speed = 0;
			jumpHigh = 0;
			demSkil2 += Time.deltaTime;
			if (!SSS) {
				if (demSkil2 > 1.5f) {
					mybody.isKinematic = false;
					speed = 10;
					jumpHigh = 12;
					demSkil2 = 0;
					sk2 = false;
				}
			} else if (demSkil2 > 2.5f) {
					mybody.isKinematic = false;
					speed = 10;
					jumpHigh = 12;
					demSkil2 = 0;
					sk2 = false;
				}
			
		} else {
			demSkil2 = 0;
		}
		// Skill 3 holds the character in place for 2.5 s and then restores speed 10 and jumpHigh
		// 12.
		if (sk3) {	
			speed = 0;
			jumpHigh = 0;
			demSkil3 += Time.deltaTime;

			if (demSkil3 > 2.5f) {
				speed = 10;
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}

		// A hurt period cancels hoi and drains 1.5 health per second (2.5 for hurt2), so hu1 = 2
		// costs about 3 health; the first period to end clears hurt and die even if the other is
		// still running.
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
	void Mauu ()
	{
		if (mau > 0) {
			MMa.transform.localScale = new Vector3 (mau / MauMax, 1, 1);
		} else {
			MMa.transform.localScale = new Vector3 (0, 1, 1);
		}
	}

	[PunRPC]
	void Aniim (bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su, bool ssu)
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
		myanim.SetBool ("SS", su);
		myanim.SetBool ("SSS", ssu);
	}

	/// <summary>
	/// Direction input is ignored during skills 2 and 3. The sign of the x scale records facing,
	/// and ATTACKK reads it.
	/// </summary>
	public void Left ()
	{
		if (!sk3 && !sk2) {
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
			L = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}

	public void Right ()
	{
		if (!sk3 && !sk2) {
			transform.localScale = new Vector3 (4.4f, 4.4f, 1);
			R = true;
			if (!hurt && !die && !chet) {
				c++;
			}
		}
	}

	/// <summary>
	/// Stops horizontal motion but leaves the dash counter c as it is.
	/// </summary>
	public void Thooi ()
	{
		
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}

	public void HoiSkil ()
	{
		hoi = true;
	}

	public void ThoiHoi ()
	{
		hoi = false;
	}

	/// <summary>
	/// A grounded jump does not clear ground, so the air jump can only fire on a later press, once
	/// ground reads false.
	/// </summary>
	public void JuMp ()
	{
		
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}

	/// <summary>
	/// Starts the timed attack and lunges at a quarter of speed in the facing direction.
	/// </summary>
	public void ATTACKK ()
	{
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
		}
	}

	/// <summary>
	/// Starting the skill resets t1 to zero whatever its current value.
	/// </summary>
	public void Skill1 ()
	{
		if (!hurt && !sk3 && !sk2 && !hoi) {
			t1 = 0;
			sk1 = true;
		}
	}

	/// <summary>
	/// Needs ground; in SS, and only if a "pla" object exists, every client is told to run SK2K2.
	/// </summary>
	public void Skill2 ()
	{
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2 = 0;
			sk2 = true;

			if (SS) {
			
				GameObject h = GameObject.FindGameObjectWithTag ("pla");
				if (h != null) {
					GetComponent<PhotonView> ().RPC ("SK2K2", PhotonTargets.All);

				}
			}
		}
	}

	[PunRPC]
	void SK2K2 ()
	{
		plaa = GameObject.FindGameObjectWithTag ("pla");
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (plaa.transform.position.x, plaa.transform.position.y, transform.position.z), 1000);
	}

	[PunRPC]
	void SK2K ()
	{
		StartCoroutine (SKK2 ());
	}

	/// <summary>
	/// After 0.2 s, jumps to y = 3 at the current x.
	/// </summary>
	IEnumerator SKK2 ()
	{
	
		yield return new WaitForSeconds (.2f);
		transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, 3, transform.position.z), 1000);
	}

	public void Skill3 ()
	{
		if (!hurt && !sk1 && !sk2 && !hoi) {
			t3 = 0;
			sk3 = true;
		}
	}

	[PunRPC]
	void AudiDau ()
	{
		GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// For "danh", "da" and "cau", Random.Range(1, 9) excludes 9, so k is 1 to 8 and die has a 1 in
	/// 8 chance with a full-speed push; otherwise the push away from the hitter is half speed.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "pla") {
			GetComponent<PhotonView> ().RPC ("SK2K", PhotonTargets.All);
		}
		if (col.tag == "danh") {
			// Only the owner sends the hit sound, so it plays once on each client.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		if (col.tag == "da") {
			hurt = true;
			hurt1 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		if (col.tag == "cau") {
			hurt = true;
			hurt2 = true;
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
		// "box", "bay", "len", "xg", "kik" and "pun" always set die. All of them except "box" also
		// launch the body: "bay" and "kik" away and up, "pun" at double horizontal speed, and
		// "len" and "xg" straight up or down at twice jumpHigh.
		if (col.tag == "box") {
			hurt = true;
			hurt2 = true;
			die = true;
		}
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
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "xg") {
			hurt = true;
			hurt2 = true;
			die = true;
			mybody.velocity = new Vector2 (0, -jumpHigh * 2);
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
				mybody.velocity = new Vector2 (speed * 2, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed * 2, jumpHigh);
			}
		}
	}

	/// <summary>
	/// Runs on each physics step of an overlap, so a "cau" overlap rolls the 1 in 8 chance again
	/// and reapplies knockback every step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col)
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
			int k = Random.Range (1, 9);
			if (k == 1) {
				die = true;

				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (speed, 0);
				} else {
					mybody.velocity = new Vector2 (-speed, 0);
				}
			} else if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed / 2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed / 2, 0);
			}
		}
	}

	/// <summary>
	/// dinh marks being against a wall while in the air, which blocks held movement in Update;
	/// staying in contact with any other collider sets it false.
	/// </summary>
	void OnCollisionStay2D (Collision2D col)
	{
		if (col.gameObject.tag == "wall" && !ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}

	void OnCollisionExit2D (Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
