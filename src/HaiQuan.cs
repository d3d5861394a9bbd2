using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives an enemy that wanders, attacks on a timer and reacts to tagged hit colliders. Start fills
/// health and begins two repeating timers. Update turns it toward the object tagged pla, drains
/// health while it is stunned and pushes it along its facing. The trigger handlers set the hurt and
/// die flags and knock the body away from the hitter, and Update and Aniim turn those flags into
/// animation and a pause in walking. At zero health it adds gol and bounty to the counters
/// Kiemvang.va and Kiemvang.wan and removes itself.
/// </summary>
public class HaiQuan : MonoBehaviour {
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
	/// <summary>
	/// hu is how many seconds a hit keeps the enemy stunned, and ht1 counts up toward it.
	/// </summary>
	public float hu;
	float ht1;
	// Use this for initialization
	void Start () {
		Mau = maumax;

		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
		plaa = GameObject.FindGameObjectWithTag ("pla");
		// Both intervals are drawn once here, so each enemy keeps its own fixed rhythm for its
		// whole life.
		InvokeRepeating ("Movee", 1F, Random.Range (0F, 2F));
		InvokeRepeating ("Attackk", 1F, Random.Range (1F, 5F));
	}
	
	// Update is called once per frame
	void Update () {
		Aniim();
		// A delayed turn is started every frame and each one lands 0.5 s later, so facing follows
		// the target's side with a half-second lag.
		if (plaa.transform.position.x > transform.position.x) {
			StartCoroutine (xOay1 ());
		} else {
			StartCoroutine (xOay ());
		}
		// chay thanh 0
		if (Mau <= 0) {
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once after the rewards are added.
			chet = true;
			Kiemvang.va = Kiemvang.va + gol;
			Kiemvang.wan = Kiemvang.wan + bounty;
			Destroy (gameObject);
		}
		if (hurt) {
			// Health drains at 2 per second while stunned, so with hu = 1.5 one stun costs about 3
			// health.
			Mau = Mau - 2f * Time.deltaTime;
			ht1 += Time.deltaTime;
			// New hits set hurt again without resetting ht1, so the stun still ends hu seconds
			// after it began.
			if (ht1 > hu) {
				myanim.SetBool ("stone", false);
				die = false;
				ht1 = 0F;
				hurt = false;
			}
		}
		// Walking happens only in the one-second windows that Movee opens and never while stunned
		// or dead. Positive localScale.x walks toward +x.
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

	void Aniim() {

		myanim.SetFloat("speed", Mathf.Abs (mybody.velocity.x));
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("chet", chet);
	}	

	void Movee() {
		di = true;
		StartCoroutine(thoi());
		
	}
	
	/// <summary>
	/// This closes the walking window one second after Movee opens it.
	/// </summary>
	IEnumerator thoi() {
		yield return new WaitForSeconds (1f);
		di = false;
	}
	
	void Attackk() {
		if(!die && !chet && !hurt){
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
		// On a light hit, Random.Range(1, 9) yields 1 to 8, so 1 hit in 8 sets die and launches
		// the enemy at (±10, 12). Other light hits give a flat ±5 push. The sign is positive when
		// the enemy stands right of the hitter, which pushes it further away.
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 12f);
				} else {
					mybody.velocity = new Vector2 (-10f, 12f);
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
					mybody.velocity = new Vector2 (10f, 12f);
				} else {
					mybody.velocity = new Vector2 (-10f, 12f);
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
					mybody.velocity = new Vector2 (10f, 12f);
				} else {
					mybody.velocity = new Vector2 (-10f, 12f);
				}
			} else {
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (5f, 0f);
				} else {
					mybody.velocity = new Vector2 (-5f, 0f);
				}
			}
		}
		// Every tag from box onward always sets die. Only the launch differs: none for box,
		// straight up for len, straight down for xg and sideways with lift for the others.
		if (col.tag == "box") {
			hurt = true;
			die = true;
		}
		if (col.tag == "bay") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 12f);
			} else {
				mybody.velocity = new Vector2 (-10f, 12f);
			}
		} 
		if (col.tag == "len") {
			hurt = true;
			die = true;
			mybody.velocity = new Vector2 (0f, 24f);
		} if (col.tag == "xg") {
			hurt = true;
			die = true;
			mybody.velocity = new Vector2 (0f, -24f);
		}if (col.tag == "kik") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (10f, 12f);
			} else {
				mybody.velocity = new Vector2 (-10f, 12f);
			}
		} if (col.tag == "pun") {
			hurt = true;
			die = true;
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (20f, 12f);
			} else {
				mybody.velocity = new Vector2 (-20f, 12f);
			}
		}
	}
	/// <summary>
	/// This runs every physics step while overlapping, so staying in box, giu, len or cau keeps
	/// re-applying the stun. Staying in cau also rerolls its 1-in-8 launch on each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt = true;
			die = true;		
		}
		if (col.tag == "giu") {
			hurt = true;
		}
		if (col.tag == "len") {
			hurt = true;
			die = true;
			mybody.velocity = new Vector2 (0f, 24f);
		}
		if (col.tag == "cau") {
			hurt = true;
			int n = Random.Range (1, 9);
			if (n == 1) {
				die = true;
				if (transform.position.x > col.transform.position.x) {
					mybody.velocity = new Vector2 (10f, 12f);
				} else {
					mybody.velocity = new Vector2 (-10f, 12f);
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
