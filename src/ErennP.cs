/*
 * Runs a computer-driven fighter with the same flag, skill-timer, hurt and trigger rules as Acee,
 * but its actions are rolled at random. It picks a random object tagged "ene" as a target and
 * keeps turning to face it. After a 3-second start delay it calls Movve each eligible frame to
 * roll an action. A linecast between stat and attt decides when to attack. Health changes only
 * through HealthPla calls during hurt phases, and Aniim mirrors the flags into Animator
 * parameters.
 */
using UnityEngine;
using System.Collections;

public class ErennP : MonoBehaviour {

	//Quan ly di chuyen
	private Rigidbody2D mybody;
	private Animator myanim;
	/// <summary>
	/// plaa holds the candidate targets and m indexes the chosen one; both are refilled when the
	/// list is empty or the target is destroyed.
	/// </summary>
	public GameObject[] plaa;
	public float speed;
	public float jumpHigh;
	private bool  R, L;
	public bool ground, doubleJump;
	public Transform ce;
	public LayerMask las;
	//Quan ly tan cong
	public bool att;
	public float attTimer, MaxAttTimer;
	//skill
	public bool sk1,sk2,sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1,max2,max3;
	//HURT
	public bool hurt, hurt1, hurt2;
	public float hu1, hu2;
	private float ht1,ht2;
	public bool die,chet;
	// Bien bien hoi
	public float demm;
	public bool hoi ;
	/// <summary>
	/// Hoii times the current hoi phase, and hho is the length HoiSkil picked for it.
	/// </summary>
	public float Hoii;
	private float hho;
	public Transform stat;
	public Transform attt;
	public bool sightAtt= false;
	public LayerMask mas;
	public bool tele;
	/// <summary>
	/// a times the lockout after a 5× dash sets tele; no new dash starts until a passes b (1.5s).
	/// </summary>
	private float a;
	private int m;
	private float b=1.5f;
	void Start () {
		demm=0;
		// Random.Range with ints leaves out the upper bound, so m is always a valid index. With
		// one match or none, m is 0.
		plaa = GameObject.FindGameObjectsWithTag("ene");
		if(plaa.Length > 1)
		{
			m = Random.Range(0, plaa.Length);
		}
		else
		{
			m = 0;
		}
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D> ();
		myanim = GetComponent<Animator> ();
	}

	void Update () {
		// Unity's == null is also true for destroyed objects, so losing the target triggers a new
		// scan. If the scan finds nothing, m stays 0, and the facing code below is skipped by its
		// Length check.
		if(plaa.Length==0 || plaa.Length!=0 && plaa[m]==null){
			plaa = GameObject.FindGameObjectsWithTag("ene");
				if(plaa.Length > 1)
				{
					m = Random.Range(0, plaa.Length);
				}
				else
				{
					m = 0;
				}
		}
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi ends by itself after hho seconds; while it lasts, the cooldown clocks run three
		// times as fast.
		if (hoi) {	
			Hoii += Time.deltaTime;
			if (Hoii >= hho) {
				hoi = false;
				Hoii = 0;
			}
			t1 += 2 * Time.deltaTime;
			t2 += 2 * Time.deltaTime;
			t3 += 2 * Time.deltaTime;
		} else {
			Hoii = 0;
		}
		if (demm < 3) {
			demm += Time.deltaTime;
		}

		Aniim ();
		if (HealthPla.Mau <= 0 ) {
			chet = true;
		}
		// Movve runs only when the body is not hurt, the start delay has passed, it is not in chet
		// or die, sk1 and sk2 are idle and hoi is off.
		if (!hurt && demm > 3 && !chet && !die && !sk1 &&!sk2 &&!hoi) {
			Movve ();
		}
			ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
		// A new coroutine starts every frame, and each one turns the body toward the target 0.5s
		// later, so facing follows the target with a half-second lag.
		if(plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x){
			StartCoroutine (XOOay1 ());
		}else if(plaa.Length > 0)
			StartCoroutine (XOOay2 ());
		if (ground) {
			doubleJump = false;
		}

		// sightAtt is refreshed only while the body is not hurt and no skill runs. At other times
		// it keeps its last value.
		if (!hurt && !sk1 &&!sk2 &&!sk3) {
			Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
			sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
		}

		// While something on mas lies on the line, Attackk runs every frame, nudging forward at
		// speed/4 and cancelling hoi.
		if (sightAtt) {
			Attackk ();
			hoi = false;
		} else {
			att = false;
		}
		if (tele) {
			a += Time.deltaTime;
			if (a > b) {
				tele = false;
				a = 0;
			}
		}
		if (sk1) {
			demSkil1 += Time.deltaTime;
			if (demSkil1 > 1.5) {
				demSkil1 = 0;
				sk1 = false;
			}
		} else {
			demSkil1 = 0;
		}
		if (sk2) {
			demSkil2 += Time.deltaTime;
			if (demSkil2 > 1) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		// sk3 lasts just over 5 seconds with jumpHigh at 0, then restores 12. Random.Range(1,10)
		// gives 1–9, so Attackk fires with a 1-in-9 chance each frame.
		if (sk3) {
			jumpHigh = 0;
			int c = Random.Range(1, 10);
			if(c==3){
				Attackk();
			}
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 5) {
				jumpHigh = 12;
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// Same damage phase as Acee: a HealthPla call every frame for hu1 or hu2 seconds, then die
		// and hurt are cleared.
		if (hurt1) {
			hoi = false;
			HealthPla.TruMau ();
			ht1+= Time.deltaTime;
			if(ht1 > hu1){
				die = false;
				ht1 = 0;
				hurt=false;
				hurt1=false;
			}

		}

		if (hurt2) {
			hoi = false;
			HealthPla.TruNhiuMau ();
			ht2+= Time.deltaTime;
			if(ht2 > hu2){
				die = false;
				ht2 = 0;
				hurt=false;
				hurt2=false;
			}
						
		}
	}
	/// <summary>
	/// sk2 is read only when the coroutine starts, so one started just before sk2 still turns the
	/// body after its 0.5s wait.
	/// </summary>
	IEnumerator XOOay1(){
		if (!sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
		}
	}
	IEnumerator XOOay2(){
		if (!sk2) {
			yield return new WaitForSeconds (0.5f);
			transform.localScale = new Vector3 (4.4f, 4.4f, 1);
		}
	}
	void Aniim()
	{
		myanim.SetBool ("ground", ground);
		myanim.SetBool ("att", att);
		myanim.SetBool ("skil1", sk1);
		myanim.SetBool ("skil2", sk2);
		myanim.SetBool ("skil3", sk3);
		myanim.SetBool ("hurt", hurt);
		myanim.SetBool ("die", die);
		myanim.SetBool ("hoi",hoi);
		myanim.SetBool ("chet", chet);
		myanim.SetFloat ("speed", Mathf.Abs(mybody.velocity.x));
	}

	/// <summary>
	/// i is 1–99, and each band is a chance per frame. 1–10 walks forward, 11–14 stops if grounded,
	/// and 50–60 dashes at 5×speed unless tele. 80 jumps, 83 starts hoi unless attacking, and 20,
	/// 30 and 40 start a skill once its clock reaches max1, max2 or max3. Any other value leaves
	/// velocity unchanged. At 60 frames a second, the walk band alone comes up about six times a
	/// second.
	/// </summary>
	void Movve()
	{
		
		int i = Random.Range (1, 100);
		if (!hurt) {		
			if(i>=1 && i<=10){
				if (transform.localScale.x > 0) {			
				mybody.velocity = new Vector2(speed, mybody.velocity.y);
				} else {
					mybody.velocity = new Vector2(-speed, mybody.velocity.y);
				}
			}
			if(i>=50 && i<=60 && !tele){
			if (transform.localScale.x > 0) {			
				mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
			} else {
				mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
			}
			tele =true;
			}
			if(i>10 && i<15 && ground){
				mybody.velocity = new Vector2(0, mybody.velocity.y);
			}if(i==80 ){
					Jumpp ();
			}if(i==83 && !att){
				HoiSkil();
			}
			if (i==20 && t1>=max1) {		
				mybody.velocity = new Vector2(0, mybody.velocity.y);
				Skill1 ();
			}if (i==30 && t2 >=max2) {				
				Skill2 ();
			}if (i==40 && t3>=max3) {				
				Skill3 ();
			}	
		}			
	}
	public void HoiSkil(){
		// Float Random.Range includes both ends, so the hoi phase lasts 1 to 3.5 seconds.
		hho = Random.Range (1f,3.5f);
		hoi = true;
	}
	public void Jumpp()
	{
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// On the ground doubleJump is false, because Update resets it, so a grounded jump also
		// sets it and no air jump follows. Walking off an edge leaves one jump available.
		if (! doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void Attackk()
	{
		att = true;
		if (transform.localScale.x > 0) {	
			mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
		} else {
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		if (!hurt && !sk3 &&!sk2&&!hoi && ground) {
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 &&!hoi && ground) {
			t2 = 0;
			sk2 = true;
			StartCoroutine (SKK2 ());

		}
	}
	/// <summary>
	/// 0.3s after Skill2 starts, the body leaps forward at 3×speed and up at jumpHigh; sk2 itself
	/// ends after 1s.
	/// </summary>
	IEnumerator SKK2(){
		yield return new WaitForSeconds (0.3f);
		if (transform.localScale.x > 0) {			
			mybody.velocity = new Vector2(speed*3, jumpHigh);
		} else {
			mybody.velocity = new Vector2(-speed*3, jumpHigh);
		}
	}
	public void Skill3()
	{
		if (!hurt && !sk1 &&!sk2&&!hoi && ground) {
			t3 = 0;
			sk3 = true;
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		// Same hit rules as Acee: the ints 1–8 give a 1-in-8 die roll, and knockback pushes away
		// from the collider at speed on die and speed/2 otherwise.
		if (col.tag == "danh") {
			GetComponent<AudioSource> ().Play ();
			hurt=true;
			hurt1 = true;

			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{

			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2 , 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
			}
		}
		if (col.tag == "da") {
			hurt=true;
			hurt1 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2 , 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2 , 0);
			}
			}
		}
		if (col.tag == "cau") {
			hurt=true;
			hurt2 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{

			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}
		if (col.tag == "box") {
			hurt=true;
			hurt2 = true;
			die=true;
		}
		// From here on each tag always sets die, with the same launches as in Acee.
		if (col.tag == "bay") {
			hurt=true;
			hurt1 = true;
			die=true;
				if (transform.position.x > col.transform.position.x) {					
					mybody.velocity = new Vector2 (speed, jumpHigh);
				} else {					
					mybody.velocity = new Vector2 (-speed, jumpHigh);
				}
			}
				
		if (col.tag == "len") {
			hurt=true;
			hurt2 = true;
			die=true;
			mybody.velocity = new Vector2 (0, jumpHigh * 2);
		}
		if (col.tag == "xg") {
			hurt=true;
			hurt2 = true;
			die=true;
			mybody.velocity = new Vector2 (0, -jumpHigh * 2);

		}
		if (col.tag == "kik") {
			hurt=true;
			hurt2 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {					
				mybody.velocity = new Vector2 (speed, jumpHigh);
			} else {					
				mybody.velocity = new Vector2 (-speed, jumpHigh);
			}
		}

		if (col.tag == "pun") {
			hurt=true;
			hurt2 = true;
			die=true;
			if (transform.position.x > col.transform.position.x) {					
				mybody.velocity = new Vector2 (speed*2, jumpHigh);
			} else {					
				mybody.velocity = new Vector2 (-speed*2, jumpHigh);
			}
		}
	}
	/// <summary>
	/// These repeat every physics step while the overlap lasts, so "cau" rolls for die again each
	/// step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "box") {
			hurt=true;
			hurt2 = true;
			die=true;
		}if (col.tag == "giu") {
			hurt=true;
			hurt1 = true;
		}
		if (col.tag == "cau") {
			hurt=true;
			hurt2 = true;
			int i= Random.Range(1,9);
			if(i==1){
				die=true;
				if(transform.position.x > col.transform.position.x){
					mybody.velocity = new Vector2(speed, 0);
				}else
				{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}
			else{
			if (transform.position.x > col.transform.position.x) {
				mybody.velocity = new Vector2 (speed/2, 0);
			} else {
				mybody.velocity = new Vector2 (-speed/2, 0);
			}
			}
		}
	}
}
