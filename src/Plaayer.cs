using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls a fighter on the opposing side. It targets the object tagged ene, lunges toward it on a
/// repeating timer and reacts to hit colliders whose tags end in 1. Start picks a random whole
/// speed and schedules Attackk. Update keeps the facing, the attack flag and the stun timer, and
/// Aniim passes the flags to the animator. The trigger handlers set hurt and die and knock the body
/// away from the hitter, and the object is removed diee seconds after its first frame.
/// </summary>
public class Plaayer : MonoBehaviour {

	public float speed;
	public bool di;
	Rigidbody2D mybody;
	Animator myanim;
	public float ScaleX;
	public float ScaleY;
	public GameObject plaa;
	public bool ground;
	public bool die;
	public bool hurt;
	public bool chet;
	public bool att;
	/// <summary>
	/// attTimer counts up while att is set, and att is cleared once it passes MaxAttTimer.
	/// </summary>
	public float attTimer;
	public float MaxAttTimer;
	public float hu;
	float ht1;
	public float diee;
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes the top value, so speed is 7, 8, 9 or 10.
		speed = Random.Range (7, 11);
		ground = true;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		// The target is looked up only once. Facing is skipped while that object is missing or
		// destroyed.
		plaa = GameObject.FindGameObjectWithTag ("ene");

		// The repeat rate is drawn once, from 0 to 1 second, and each call lunges along the
		// current facing.
		InvokeRepeating ("Attackk", 0.1F, Random.Range (0F, 1F));
	}

	// Update is called once per frame
	void Update () {
		// Each frame schedules removal diee seconds ahead. The earliest schedule, made on the
		// first frame, decides when the object goes.
		Destroy (gameObject, diee);
		Aniim ();
		// The right-hand case sets a positive scale, and Attackk reads that sign to lunge toward
		// +x, toward the target.
		if (plaa != null && plaa.transform.position.x > transform.position.x) {
			StartCoroutine (xOay1 ());
		} else if (plaa != null) {
			StartCoroutine (xOay ());
		}
		if (att) {
			attTimer += Time.deltaTime;
			if (attTimer > MaxAttTimer) {
				attTimer = 0f;
				att = false;
			}
		}
		// No health drains here. The stun ends once ht1 passes hu, which also clears the stone
		// pose and the die flag.
		if (hurt) {
			ht1 += Time.deltaTime;
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0F;
				hurt = false;
			}
		}
		if (!die && !chet && !hurt) {
			if (di) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				}

			}
		}
	}

	void Aniim() {
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetFloat("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
	}

	/// <summary>
	/// Sets att for the attack animation and pushes at full speed toward the facing side. Update
	/// clears att after MaxAttTimer seconds.
	/// </summary>
	public void Attackk() {
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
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
		// On a danh1 or cau1 hit, 1 in 8 rolls set die and launch the fighter at (±20, 12). The
		// other rolls give a flat ±10 push away from the hitter.
		if (col.tag == "danh1") {
			GetComponent<AudioSource>().Play();

			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (20f, 12f);
				} else {
					mybody.velocity = new Vector2 (-20f, 12f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			}
		}
		if (col.tag == "cau1") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (20f, 12f);
				} else {
					mybody.velocity = new Vector2 (-20f, 12f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			}
		}
		// box1, bay1 and kik1 always set die. bay1 and kik1 also launch the fighter at (±10, 12).
		if (col.tag == "box1") {
			die = true;
			hurt = true;
		}
		if (col.tag == "bay1") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 12f);
			} else {
				mybody.velocity = new Vector2 (-10f, 12f);
			}
		} 
		if (col.tag == "kik1") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 12f);
			} else {
				mybody.velocity = new Vector2 (-10f, 12f);
			}
		} 
		// A collider whose sprite is on the stone sorting layer turns on the stone animation, and
		// Update turns it off when the stun ends.
		if (col.gameObject.GetComponent<SpriteRenderer> ().sortingLayerName == "stone") {
			myanim.SetBool ("stone", true);
		}

	}
	/// <summary>
	/// This is called on each physics step while overlapping, so box1, giu1 and cau1 keep the stun
	/// going, and cau1 rerolls its launch on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box1") {
			die = true;
			hurt = true;
		}
		if (col.tag == "giu1") {
			hurt = true;
		}
		if (col.tag == "cau1") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (20f, 12f);
				} else {
					mybody.velocity = new Vector2 (-20f, 12f);
				}
			} else {
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 0f);
				} else {
					mybody.velocity = new Vector2 (-10f, 0f);
				}
			}
		}
	}

}
