/*
 * Runs an AI-controlled fighter with the same movement, skill, hurt and knockback handling as the
 * player class. It picks a random "pla"-tagged object as its target, turns to face it, and after a
 * three-second start delay rolls a random action in Movve each frame. A linecast from stat to attt
 * against mas decides when it attacks. Health is read from and drained through the static
 * HealthEne. The hoi state ends by itself after a random duration.
 */
using UnityEngine;
using System.Collections;

public class YoohE : MonoBehaviour {

	private Rigidbody2D mybody;
	private Animator myanim;

	/// <summary>
	/// Every "pla"-tagged object found so far; target indexes into this array.
	/// </summary>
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
	
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	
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
	/// Seconds since start, which stops growing at 3. Movve is blocked until it exceeds 3.
	/// </summary>
	public float demm;

	public bool hoi;
	/// <summary>
	/// Hoii counts time spent in hoi, and hho is the random length chosen by HoiSkil.
	/// </summary>
	public float Hoii;
	private float hho;

	public Transform stat;
	public Transform attt;
	/// <summary>
	/// Result of the stat-to-attt linecast. It is refreshed only while not hurt and no skill runs;
	/// otherwise the last value stays.
	/// </summary>
	public bool sightAtt;
	public LayerMask mas;

	/// <summary>
	/// tele blocks another dash from Movve until teleTimer passes teleTime (1.5 s).
	/// </summary>
	public bool tele;
	private float teleTimer, teleTime=1.5f;
	private int target;
	// Use this for initialization
	void Start () {
		demm = 0f;
		plaa = GameObject.FindGameObjectsWithTag ("pla");
		// Integer Random.Range excludes the upper bound, so 0 to Length-1 is always a valid index.
		if (plaa.Length > 1) {
			target = Random.Range (0, plaa.Length);
		} else {
			target=0;
		}
		t1 = 0f;
		t2 = 0f;
		t3 = 0f;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	
	}
	
	// Update is called once per frame
	void Update () {

		// A destroyed Unity object compares equal to null, which triggers a new search. If nothing
		// is found, target becomes 0 and the Length checks below skip targeting.
		if (plaa.Length == 0 || (plaa.Length>0 && plaa[target]==null)) {
			plaa = GameObject.FindGameObjectsWithTag ("pla");
			if (plaa.Length > 1) {
				target = Random.Range (0, plaa.Length);
			} else {
				target=0;
			}
		}

		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi ends on its own once Hoii reaches hho. Meanwhile the cooldown counters run three
		// times as fast.
		if (hoi) {
			Hoii+=Time.deltaTime;
			if(Hoii >= hho){
				hoi=false;
				Hoii=0f;
			}
			t1 += 2* Time.deltaTime;
			t2 += 2* Time.deltaTime;
			t3 += 2* Time.deltaTime;
		} else {
			Hoii=0f;
		}

		if (demm < 3f) {
			demm+=Time.deltaTime;
		}


		Aniim ();

		// chet is set at zero health, not only below zero.
		if (HealthEne.Mau <= 0f) {
			chet = true;
		}

		// Actions are rolled only after the start delay and while not hurt, chet, die, sk1, sk2 or
		// hoi; sk3 does not block them.
		if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !hoi) {
			Movve();
		}

		
		
		ground = Physics2D.OverlapCircle (ce.transform.position,0.1f,las);

		// A new coroutine starts every frame. Each flip therefore lands 0.5 s after a frame that
		// saw the target on that side, facing right when the target lies to the right.
		if (plaa.Length > 0 && transform.position.x > plaa [target].transform.position.x) {
			StartCoroutine(XOOay1());
		} else if (plaa.Length > 0) {
			StartCoroutine(XOOay2());
		}
			

		if (ground) {
			doubleJump = false;
			
		}

		if (!hurt && !sk1 && !sk2 && !sk3) {
			
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		
		}
		// While something is in the line, Attackk runs every frame and cancels hoi; att is cleared
		// as soon as the line is empty.
		if (sightAtt) {
			Attackk();
			hoi=false;
		} else {
			att=false;
		}

		if (tele) {
			teleTimer+=Time.deltaTime;
			if(teleTimer>teleTime){
				tele=false;
				teleTimer=0f;
			}
		}



		// As in the player class, each skill zeroes speed and jumpHigh for just over one second,
		// then restores them to 10 and 12.
		if (sk1) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil1 += Time.deltaTime;
			
			if (demSkil1 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil1 = 0f;
				sk1 = false;
			}
		} else {
			demSkil1 = 0f;
		}
		
		if (sk2) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil2 += Time.deltaTime;
			
			if (demSkil2 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil2 = 0f;
				sk2 = false;
			}
		} else {
			demSkil2 = 0f;
		}
		
		if (sk3) {
			speed = 0f;
			jumpHigh = 0f;
			demSkil3 += Time.deltaTime;
			
			if (demSkil3 > 1f) {
				speed = 10f;
				jumpHigh = 12f;
				demSkil3 = 0f;
				sk3 = false;
			}
		} else {
			demSkil3 = 0f;
		}
		
		// While hurt1 holds, HealthEne.TruMau is called every frame until ht1 passes hu1. Ending
		// also clears die and the shared hurt flag.
		if (hurt1) {
			hoi=false;
			HealthEne.TruMau();
			ht1 +=Time.deltaTime;
			
			if(ht1 >hu1){
				die=false;
				ht1=0f;
				hurt=false;
				hurt1=false;
			}
			
		}
		if (hurt2) {
			hoi=false;
			HealthEne.TruNhiuMau();
			ht2 +=Time.deltaTime;
			
			if(ht2 >hu2){
				die=false;
				ht2=0f;
				hurt=false;
				hurt2=false;
			}
			
		}

		

	}
	IEnumerator XOOay1(){
		yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
		
	
	
	}
	IEnumerator XOOay2(){
	yield return new WaitForSeconds (0.5f);
		transform.localScale = new Vector3(4.4f, 4.4f, 1f);
	
	
	}
	
	private void Aniim(){
		
		myanim.SetBool("ground", ground);
		myanim.SetBool("att", att);
		myanim.SetBool("skil1",sk1);
		myanim.SetBool("skil2",sk2);
		myanim.SetBool("skil3",sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool("die",die);
		myanim.SetBool ("hoi", hoi);
		myanim.SetBool ("chet", chet);


		
		myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));

	}

	/// <summary>
	/// Random.Range(1,100) gives 1 to 99, and the branches take disjoint rolls, so at most one
	/// action fires per call. Rolls 1-10 (10 in 99) walk forward; 11-14 stop if grounded; 20, 30
	/// and 40 start a skill once t1, t2 or t3 reaches max1, max2 or max3; 50-60 dash at 5× speed
	/// unless tele; 80 jumps; 83 starts hoi unless attacking. Any other roll leaves velocity
	/// unchanged. Because this runs every frame, action rates depend on frame rate.
	/// </summary>
	private void Movve(){
		int roll = Random.Range(1, 100);

		if (!hurt) {
			if (roll>=1 && roll<=10) {
				if (transform.localScale.x >0) {
					mybody.velocity = new Vector2 (speed, mybody.velocity.y);
			
				} else {
					mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
			
			
				}
			} 

			if (roll>=50 && roll<=60 && !tele) {
				if (transform.localScale.x >0) {
					mybody.velocity = new Vector2 (5f*speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2 (-5f*speed, mybody.velocity.y);
				}
				tele=true;
			} 

			if (roll>10 && roll<15 && ground) {
					mybody.velocity = new Vector2 (0f, mybody.velocity.y);
			} 

				if (roll==80) {
					Jumpp();
				} 

			if (roll==83 && !att) {
				HoiSkil();
		
			} 

			if (roll==20 && t1>=max1) {
				mybody.velocity = new Vector2 (0f, mybody.velocity.y);
				Skill1();
		
			} 

			if (roll==30 && t2>=max2) {
				Skill2();
		
			} 

				if (roll==40 && t3>=max3) {
					Skill3();
		
				} 

		}

}
	

	/// <summary>
	/// Float Random.Range includes both ends, so hoi lasts between 1 and 3.5 seconds.
	/// </summary>
	public void HoiSkil(){
		hho = Random.Range (1f, 3.5f);
		hoi=true;
		
	}

	/// <summary>
	/// The second branch is not gated on being airborne. On ground both branches run and doubleJump
	/// is set, which a grounded Update clears again; in the air it allows one extra jump.
	/// </summary>
	public void Jumpp(){
		
		
		
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			
		}
		
		if (!doubleJump ) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump=true;
			
		}
		
		
		
	}
	
	/// <summary>
	/// Lunges a quarter of speed in the facing direction, taken from the sign of the x scale.
	/// </summary>
	public void Attackk(){
		att = true;
		if (transform.localScale.x > 0) {
			mybody.velocity = new Vector2 (speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2 (-speed/4, mybody.velocity.y);
		}
	}
	/// <summary>
	/// Same gating as the player skills. Movve checks the cooldown before calling; this method does
	/// not.
	/// </summary>
	public void Skill1(){
		if (!hurt && !sk3 && !sk2  && !hoi && ground) {
			t1=0f;
			sk1 = true;
			
			
		}
	}
	public void Skill2(){
		if (!hurt && !sk3 && !sk1 && !hoi && ground) {
			t2=0f;
			sk2 = true;
			
			
		}
	}
	public void Skill3(){
		if (!hurt && !sk1 && !sk2 && !hoi && ground) {
			t3=0f;
			sk3 = true;
			
			
		}
	}
	
	/// <summary>
	/// Trigger reactions match the player class tag for tag. "danh", "da" and "cau" give a
	/// one-in-eight die chance with a full- or half-speed push away. "box", "bay", "kik", "pun",
	/// "len" and "xg" always set die.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "danh") {
			GetComponent<AudioSource>().Play();
			hurt= true;
			hurt1=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		if (col.tag == "da") {
			hurt= true;
			hurt1=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		if (col.tag == "cau") {
			hurt= true;
			hurt2=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		if (col.tag == "box") {
			hurt= true;
			hurt2=true;
			die=true;
			
			
		}
		if (col.tag == "bay") {
			hurt= true;
			hurt1=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
				
				
			}
			
			
		}
		if (col.tag == "len") {
			hurt= true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0f,jumpHigh*2);
			
		}
		if (col.tag == "xg") {
			hurt= true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0f,-jumpHigh*2);
			
		}
		if (col.tag == "kik") {
			hurt= true;
			hurt2=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed,jumpHigh);
				
				
			}
			
			
		}
		if (col.tag == "pun") {
			hurt= true;
			hurt2=true;
			die=true;
			if(transform.position.x >col.transform.position.x ){
				mybody.velocity = new Vector2 (speed*2,jumpHigh);
				
			}else{
				mybody.velocity = new Vector2 (-speed*2,jumpHigh);
				
				
			}
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// Reruns each physics step while overlapping. It sets the hurt flags again after Update clears
	/// them, and "cau" rerolls each step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "box") {
			hurt= true;
			hurt2=true;
			die=true;
			
			
		}
		if (col.tag == "giu") {
			hurt= true;
			hurt1=true;
			
			
		}
		
		
		if (col.tag == "cau") {
			hurt= true;
			hurt2=true;
			int roll =Random.Range(1,9);
			if(roll==1){
				die=true;
				
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed,0f);
					
					
				}
				
			}else{
				if(transform.position.x >col.transform.position.x ){
					mybody.velocity = new Vector2 (speed/2,0f);
					
				}else{
					mybody.velocity = new Vector2 (-speed/2,0f);
					
					
					
				}
				
			}
			
		}
		
		
	}
}
