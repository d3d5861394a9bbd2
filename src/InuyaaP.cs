/*
 * Drives a computer-controlled fighter that targets objects tagged "ene" and reads and changes
 * health through static HealthPla members. Each Update re-acquires a target when needed, advances
 * the three skill cooldowns, feeds the Animator and, after a three-second start delay, lets Movve
 * roll a random action. It turns toward the target half a second late, attacks while the
 * stat-to-attt linecast hits mas layers, times active skills, and drains health while hurt1 or
 * hurt2 holds. Trigger callbacks set those flags and knock the body back according to the
 * collider's tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InuyaaP : MonoBehaviour {

private Rigidbody2D mybody;
private Animator myanim;
/// <summary>
/// Targets found by tag; m picks one, and both are searched again when none remain or the picked
/// one is destroyed.
/// </summary>
public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	private bool R ;
	private bool L ;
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

	/// <summary>
	/// Elapsed time of each active skill, zeroed while its flag is off; sk1 ends after 1 s, sk2
	/// after 2 s and sk3 after 1.5 s.
	/// </summary>
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;

	/// <summary>
	/// Time since each skill last started; Movve needs t1 at least max1, and likewise t2 and t3,
	/// before rolling that skill.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;

	public float max1;
	public float max2;
	public float max3;


	/// <summary>
	/// While hurt, Movve and the skills are blocked; hurt1 and hurt2 pick TruMau or TruNhiuMau,
	/// called every frame for hu1 or hu2 seconds.
	/// </summary>
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;

	private float ht1;
	private float ht2;
	public bool die;
	/// <summary>
	/// chet turns on when HealthPla.Mau is zero or less and is never cleared here, which stops
	/// Movve permanently.
	/// </summary>
	public bool chet;
	

	public float demm;
	public bool hoi;
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;

	public bool tele;
	private float a;
	private int m;  // Khai báo biến m ở đây

private float b = 1.5f;  // Thay đổi giá trị b tại đây

    void Start () {
	demm = 0;


plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            // Random.Range(int, int) never returns its maximum, so m indexes inside the array;
            // with no targets m is 0, and Update checks the length first.
            m = Random.Range(0, plaa.Length); // Chọn ngẫu nhiên một game object nếu có nhiều hơn một game object
        }
        else
        {
            m = 0; // Chọn game object đầu tiên nếu chỉ có một game object
        }

	t1 = 0f;
	t2 = 0f;
	t3 = 0f;

	mybody = GetComponent<Rigidbody2D>();
	myanim = GetComponent<Animator>();
	}
	

void Update () {
    // An empty array skips the index test; Unity reports destroyed objects as null, so losing the
    // target also starts a new search.
    if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null)) // Nếu không còn mục tiêu, tìm kiếm lại
    {
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length); // Chọn ngẫu nhiên một game object nếu có nhiều hơn một game object
        }
        else
        {
            m = 0; // Chọn game object đầu tiên nếu chỉ có một game object
        }
    }


		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
	if(hoi){
		Hoii += Time.deltaTime;
		if(Hoii >= hho){
			hoi = false;
			Hoii = 0f;
		}
		// Hoi adds twice the frame time on top of the normal step: two seconds of hoi advance each
		// counter by six seconds.
		t1 += 2*Time.deltaTime;
		t2 += 2*Time.deltaTime;
		t3 += 2*Time.deltaTime;
	}else{
		Hoii =0;
	}
		
	if(demm<3){
		demm += Time.deltaTime;
	}
	Aniim();
	if(HealthPla.Mau <= 0){
		chet = true;
	}
	// Only sk1 and sk3 block this call, so random actions continue while sk2 alone is active.
	if(!hurt && demm > 3 && !chet && !die && !sk1 && !sk3 && !hoi){
		Movve();
	}


		


	// Ground is any collider on layers las within a 0.1 radius of ce.
	ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

	       if (plaa.Length > 0)
	       {
	       // Each frame queues a coroutine that flips scale 0.5 s later, so turning lags the
	       // target by half a second; a negative x scale means the target lies to the left.
	       if (transform.position.x > plaa[m].transform.position.x) // Kiểm tra sự chênh lệch vị trí giữa 2 game object
        {
            StartCoroutine(XOOay1());
        }
        else
        {
            StartCoroutine(XOOay2());
        }
	       }

	if(ground){
		doubleJump = false;
	}

	       // The linecast is skipped while hurt or in a skill, so sightAtt holds its last result
	       // and an ongoing attack keeps going.
	       if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt)
        {
            Attackk();
		hoi = false;
        }
        else
        {
            att = false;
        }


		if(tele){
			a += Time.deltaTime;
			if(a > b){
				tele = false;
				a = 0;
			}
			
		}
		
		if(sk1){
			demSkil1 += Time.deltaTime;
			// With a maximum step of 100, MoveTowards sets y to -3.8 at once whenever the gap is
			// 100 units or less.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100f);
			if(demSkil1 > 1f){
				demSkil1 = 0f;
				sk1 = false;
			}
		}else{
			demSkil1 = 0;
		}
		if(sk2){
			demSkil2 += Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100f);
			if(demSkil2 > 2f){
				demSkil2 = 0f;
				sk2 = false;
			}
		}else{
			demSkil2 = 0;
		}
		if(sk3){
			demSkil3 += Time.deltaTime;
			if(demSkil3 > 1.5f){
				demSkil3 = 0f;
				sk3 = false;
			}
		}else{
			demSkil3 = 0;
		}
		

		
			// TruMau is called every frame until ht1 passes hu1: with hu1 at 1 and 30 frames per
			// second that is about 31 calls.
			if(hurt1){
				hoi = false;
				HealthPla.TruMau();
				ht1 += Time.deltaTime;
				// Either window ending resets hurt and die, even while the other is still
				// counting.
				if(ht1>hu1){
					die = false;
					ht1 =0f;
					hurt = false;
					hurt1 = false;
				}
			}
			if(hurt2){
				hoi = false;
				HealthPla.TruNhiuMau();
				ht2 += Time.deltaTime;
				if(ht2 > hu2){
					die = false;
					ht2 =0f;
					hurt = false;
					hurt2 = false;
				}
			}
		
	}
	IEnumerator XOOay1(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(-4.4f, 4.4f, 1);
	}
	IEnumerator XOOay2(){
		yield return new WaitForSeconds(0.5f);
		transform.localScale = new Vector3(4.4f, 4.4f, 1);
	}
	private void Aniim(){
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
	}
	private void Movve(){
		// r runs 1 to 99 per frame, so each single value, such as 80 for a jump or 20 for Skill1,
		// has a one-in-99 chance.
		int r = Random.Range (1, 100);
		if (!hurt) {
			if (r >= 1 && r <= 10) {
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (- speed, mybody.velocity.y);
				}
				
			}
			 // Dashes at five times speed, then sets tele so no dash repeats until a passes b.
			 if (r >= 50 && r <= 60 && !tele) {
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2(speed * 5, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed * 5, mybody.velocity.y);
		}
		tele = true;
	}
			if (r > 10 && r < 15) {
				if (ground) {
					mybody.velocity = new Vector2 (0, mybody.velocity.y);
				}
			}
			if (r == 80) {
				Jumpp ();
			}
			if (r == 83) {
				
				if (att == false) {
					HoiSkil ();
				}
			}
			if (r == 20 && t1 >= max1) {
				mybody.velocity = new Vector2 (0, mybody.velocity.y);
				Skill1 ();
			}
			if (r == 30 && t2 >= max2) {
				Skill2 ();
			}
			if (r == 40 && t3 >= max3) {
				Skill3 ();
			}
			
	
		}

	}

	/// <summary>
	/// hho is drawn from 1 to 3.5 inclusive; an attack or a hit can end hoi sooner.
	/// </summary>
	public void HoiSkil(){
		
		hho = Random.Range(1f,3.5f);
		hoi = true;
	}
				/// <summary>
				/// On the ground both branches run and doubleJump becomes true until Update sees
				/// ground again; airborne, only an unused double jump lifts.
				/// </summary>
				public void Jumpp(){
			if (ground) {
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			}
			if(!doubleJump){
				mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
				doubleJump = true;
			}
					}
			
			public void Attackk(){
			
			
					att = true;
				if (transform.localScale.x > 0) {
					mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
				} else {
					
					mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
				}
			}
			/// <summary>
			/// Refuses while hurt, during hoi or another skill, or off the ground; t1 resets only
			/// on a successful start.
			/// </summary>
			public void Skill1(){
				if(!hurt && !sk3 && !sk2 && !hoi && ground){
				t1 = 0f;
				sk1 = true;
				}
			}
			public void Skill2(){
				if(!hurt && !sk3 && !sk1 && !hoi && ground){
				t2 = 0;
				sk2 = true;
				}
			}
			public void Skill3(){
				if(!hurt && !sk1 && !sk2 && !hoi && ground){
				t3 = 0;
				sk3 = true;
				}
			}


							/// <summary>
							/// For "danh", "da" and "cau", a roll of 1 out of 1-8 sets die and
							/// knocks back at full speed, any other roll at half speed; only "danh"
							/// plays a sound.
							/// </summary>
							void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag == "danh"){
			GetComponent<AudioSource> ().Play ();
			hurt = true;
			hurt1 = true;
			int i = Random.Range (1,9);
			if(i == 1){
				die = true;
				if(this.transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2 (speed, 0);
				}else{
					mybody.velocity = new Vector2 (-speed, 0);
				}
			}else{
				if(this.transform.position.x > col.transform.position.x){
						mybody.velocity = new Vector2 (speed/2, 0);
				}else{
					mybody.velocity = new Vector2 (-speed/2, 0);
				}
			}
		}



		if(col.tag == "da"){
			hurt = true;
			hurt1 = true;
				int i = Random.Range (1,9);
				if (i == 1) {
					die = true;
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed, 0);
					} else {
						mybody.velocity = new Vector2 (-speed, 0);
					}
				} else {
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed / 2, 0);
					} else {
						mybody.velocity = new Vector2 (-speed / 2, 0);
					}
				}
			
		}



		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
				int i = Random.Range (1, 9);
				if (i==1) {
					die = true;
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed, 0);
					} else {
						mybody.velocity = new Vector2 (-speed, 0);
					}
				} else {
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed / 2, 0);
					} else {
						mybody.velocity = new Vector2 (-speed / 2, 0);
					}
				}
				
				
		}
				// The remaining tags set die every time, each with its own fixed velocity; "box"
				// changes none.
				if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
				
		}
		if(col.tag == "bay"){
			hurt = true;
			hurt1 = true;
			die = true;
			if (this.transform.position.x > col.transform.position.x) {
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
			if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
				
		}
		if(col.tag == "pun"){
			hurt = true;
			hurt2 = true;
			die = true;
		if (this.transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed*2, jumpHigh);
			} else {
				mybody.velocity = new Vector2 (-speed*2, jumpHigh);
			}
				
		}
		
		
	}



	/// <summary>
	/// Called every physics step during contact: "box" and "giu" keep re-setting their flags, and
	/// "cau" rolls again each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if(col.tag == "box"){
			hurt = true;
			hurt2 = true;
			die = true;
				
		}
		if(col.tag == "giu"){
				hurt = true;
				hurt1 = true;
				
		}
		if(col.tag == "cau"){
			hurt = true;
			hurt2 = true;
				int j = Random.Range (1, 9);
				if (j==1) {
					die = true;
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed, 0);
					} else {
						mybody.velocity = new Vector2 (-speed, 0);
					}
				} else {
					if (this.transform.position.x > col.transform.position.x) {
						mybody.velocity = new Vector2 (speed / 2, 0);
					} else {
						mybody.velocity = new Vector2 (-speed / 2, 0);
					}
				}
		}
			
		
	}

}
