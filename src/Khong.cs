using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls an enemy that faces the object tagged pla, walks in short timed bursts, attacks every
/// four to five seconds and takes hits from tagged trigger colliders. Start sets health and the two
/// repeating timers. The trigger handlers set the hurt and die flags and a knockback velocity, and
/// Update drains health while hurt and ends the stun after hu seconds. Knockbacks are flat sideways
/// pushes, except len and xg, which push by 12 straight up or down. At zero health it adds gol and
/// bounty to Kiemvang's counters and destroys itself.
/// </summary>
public class Khong : MonoBehaviour {
	public int k;
	public float speed;
	public bool di;
	public int gol;
	public int bounty;
	Rigidbody2D mybody;
	Animator myanim;
	public float ScaleX;
	public float ScaleY;
	public GameObject plaa;
	public bool die;
	public bool hurt;
	public bool chet;
	public float Mau;
	public float maumax;
	public float hu;
	/// <summary>
	/// ht1 holds the seconds spent in the current stun and is compared with hu.
	/// </summary>
	float ht1;
	// Use this for initialization
	void Start () {
		Mau = maumax;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		plaa = GameObject.FindGameObjectWithTag ("pla");
		InvokeRepeating ("Movee", 1F, Random.Range (0F, 2F));
		// The attack interval is drawn once, from 4 to 5 seconds, so each instance keeps a steady
		// rhythm.
		InvokeRepeating ("Attackk", 1F, Random.Range (4F, 5F));
	}

	// Update is called once per frame
	void Update () {
		Aniim ();
		// A half-second delayed turn is started every frame, so facing trails the target's side by
		// 0.5 s.
		if (plaa.transform.position.x > transform.position.x) {
			StartCoroutine (xOay1 ());
		} else {
			StartCoroutine (xOay ());
		}
		// chay thanh 0
		if (Mau <= 0) {
			// The object is removed at the end of the frame, so the hurt and walking checks below
			// still run once.
			chet = true;
			Kiemvang.va = Kiemvang.va + gol;
			Kiemvang.wan = Kiemvang.wan + bounty;
			Destroy (gameObject);
		}
		if (hurt) {
			// Health drains at 2 per second while hurt, so with hu = 2 one stun costs about 4
			// health.
			Mau = Mau - 2f * Time.deltaTime;
			ht1 += Time.deltaTime;
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0F;
				hurt = false;
			}
		}
		// Walking needs an open Movee window and no hurt, die or chet flag. The direction follows
		// the sign of localScale.x.
		if (!die && !chet && !hurt) {
			if (di) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				}

			}
		}
	}

	/// <summary>
	/// Only speed and chet reach the animator here. hurt and die affect movement but are not sent
	/// as parameters.
	/// </summary>
	void Aniim() {
		myanim.SetFloat("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("chet", chet);
	}	

	void Movee() {
		di = true;
		StartCoroutine(thoi());

	}

	IEnumerator thoi() {
		yield return new WaitForSeconds (1f);
		di = false;
	}

	void Attackk() {
		// Attacks are blocked only once chet is set, so a stunned instance still fires att.
		if(!chet){
			myanim.SetTrigger ("att");
		}
	}

	IEnumerator xOay() {
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3 (-ScaleX, ScaleY, 1f);
	}
	IEnumerator xOay1() {
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3 (ScaleX, ScaleY, 1f);
	}

	void OnTriggerEnter2D( Collider2D col){
		// Random.Range(1, 9) yields 1 to 8, so 1 light hit in 8 sets die with a ±10 horizontal
		// push and the rest push by ±5. x is positive when the enemy stands right of the hitter,
		// so the push moves it further away.
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();

			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			} else {
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (5f, 0f);
				} else {
					mybody.velocity = new Vector2 (-5f, 0f);
				}
			}
		}
		if (col.tag == "da") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			} else {
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (5f, 0f);
				} else {
					mybody.velocity = new Vector2 (-5f, 0f);
				}
			}		}
		if (col.tag == "cau") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			} else {
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (5f, 0f);
				} else {
					mybody.velocity = new Vector2 (-5f, 0f);
				}
			}
		}
		// Every tag from box onward sets die. bay, kik and pun push sideways by 10 or 20.
		if (col.tag == "box") {
			hurt = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 0f);
			} else {
				mybody.velocity = new Vector2 (-10f, 0f);
			}
		} 
		if (col.tag == "len") {
			hurt = true;
			die = true;
			mybody.velocity = new Vector2 (0f, 12f);
		} if (col.tag == "xg") {
			hurt = true;
			die = true;
			mybody.velocity = new Vector2 (0f, -12f);
		}if (col.tag == "kik") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 0f);
			} else {
				mybody.velocity = new Vector2 (-10f, 0f);
			}
		} if (col.tag == "pun") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (20f, 0f);
			} else {
				mybody.velocity = new Vector2 (-20f, 0f);
			}
		}
	}
	/// <summary>
	/// This is called on each physics step while overlapping, so box, giu and cau keep the stun
	/// alive, and cau rerolls its launch chance on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			die = true;		
		}
		if (col.tag == "giu") {
			hurt = true;
		}
		if (col.tag == "cau") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			} else {
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (5f, 0f);
				} else {
					mybody.velocity = new Vector2 (-5f, 0f);
				}
			}
		}
	}

}
