/*
 * Controls a Photon-networked 2D fighter whose input methods set movement, attack, heal and skill
 * flags that Update converts into velocity, timers and health loss. Unlike a version that waits
 * for an enemy, its counters t1–t3 rise every frame from the start and reset when a skill begins.
 * Trigger and collision callbacks raise hurt, die and dinh for Update to act on. Health is drawn
 * on the "Mau1"-tagged bar on every client, and the owner broadcasts its animator flags.
 */
using UnityEngine;
public class IchigoJ : MonoBehaviour
{
	Rigidbody2D mybody;
	Animator myanim;
	public float speed;
	public float jumpHigh;
	bool R;
	bool L;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	public LayerMask las;
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	public float t1, t2, t3;
	public float max1, max2, max3;
	public bool hurt,hurt1,hurt2;
	public float hu1,hu2;
	float ht1,ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// Dash state: c is the number of recent Left/Right presses, a the seconds since the first, and
	/// b the 0.5 s limit for a second press.
	/// </summary>
	int c=0;
	float a=0f;
	float b=0.5f;
	// Use this for initialization
	void Start ()
	{
		mau = MauMax;
		t1=t2=t3=0f;
		mybody =GetComponent<Rigidbody2D>();
		myanim =GetComponent<Animator>();
		// Mauu scales this "Mau1"-tagged object every frame, so the scene needs it.
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	
	// Update is called once per frame
	void Update ()
	{
		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;
		// hoi adds 2×deltaTime to the base 1×, tripling the rate: a counter that normally needs 9
		// s reaches it in 3 s.
		if(hoi){
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;
		}
		if(mau<=0f){chet=true;}
		// Mauu goes out from each copy every frame; Aniim only from the owner, so other clients
		// play the owner's animation state.
		GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
		if (GetComponent<PhotonView>().isMine) {
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs (mybody.velocity.x));
		}
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// Skipping walking while hurt, dying or pinned to a wall in the air keeps hit pushes and
		// wall contact from being overridden.
		if(!hurt && !dinh && !die){
			if(L){
				mybody.velocity  = new Vector2(-speed , mybody.velocity.y );
			}
			if(R){
				mybody.velocity = new Vector2(speed , mybody.velocity.y ); 
			}
		}
		if(ground){
			doubleJump = false;
		}
		if(att){
			attTimer+=Time.deltaTime;
			if(attTimer>MaxAttTimer){
				attTimer=0;
				att=false;
			}
		}
		// A lone press expires after 0.5 s; a second press inside that window makes c at least 2,
		// giving one frame at 15×speed, e.g. speed 3 gives 45, then c resets.
		if(c==1){
			a+=Time.deltaTime;
			if(a>b){
				c=0;
				a=0;
			}
		}else if(c>=2){
			if(L){
				mybody.velocity  = new Vector2(-15f*speed , mybody.velocity.y );
			}
			if(R){
				mybody.velocity = new Vector2(15f*speed , mybody.velocity.y ); 
			}
			a=0f;
			c=0;
		}
		//skill1
		if(sk1){
			demSkil1+=Time.deltaTime;
			// Moving at most 100 units puts y at -3.8 at once, keeping the character on that line
			// until the skill timer exceeds its limit: 1.5 s, 1 s, then 1.5 s at -1.8 for skill 3.
			transform.position  = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f , transform.position.z), 100 );
			if(demSkil1>1.5){
				demSkil1=0;
				sk1=false;
			}
		}else{
			demSkil1=0;
		}
		//skill2
		if(sk2){
			demSkil2+=Time.deltaTime;
			transform.position  = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f , transform.position.z), 100 );
			if(demSkil2>1f){
				demSkil2=0;
				sk2=false;
			}
		}else{
			demSkil2=0;
		}
		//skill3
		if(sk3){
			transform.position  = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -1.8f , transform.position.z), 100 );
			demSkil3+=Time.deltaTime;
			if(demSkil3>1.5){
				demSkil3=0;
				sk3=false;
			}
		}else{
			demSkil3=0f;
		}
		//hurt
		if(hurt1){
			// Light hits cost 1.5 health per second for hu1 seconds, heavy ones 2.5 for hu2, e.g.
			// hu2 = 1 costs about 2.5; any hit also cancels hoi.
			hoi=false;
			mau -=1.5f*Time.deltaTime;
			ht1+=Time.deltaTime;
			if(ht1>hu1){
				die=false;
				ht1=0f;
				hurt=false;
				hurt1=false;
			}
		}
		if(hurt2){
			hoi=false;
			mau -=2.5f*Time.deltaTime;
			ht2+=Time.deltaTime;
			if(ht2>hu2){
				die=false;
				ht2=0f;
				hurt=false;
				hurt2=false;
			}
		}
	
		
	}
	[PunRPC]
	void Mauu(){
		// The bar width is mau/MauMax, e.g. 75 of 150 gives 0.5, and drops to 0 once health runs
		// out.
		if(mau>0){
			MMa.transform.localScale  = new Vector3(mau/MauMax, 1f , 1f );
		}else{
			MMa.transform.localScale  = new Vector3(0, 1f , 1f );
		}
	}
	[PunRPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp){
		myanim.SetBool("ground", gr);
		myanim.SetBool("att", at);
		myanim.SetBool("skil1", s1s);
		myanim.SetBool("skil2", s2s);
		myanim.SetBool("skil3", s3s);
		myanim.SetBool("hurt", hurtt);
		myanim.SetBool("die", diee);
		myanim.SetBool("hoi", hhoh);
		myanim.SetBool("chet", chett);
		myanim.SetFloat("speed", sp);
}
	/// <summary>
	/// The sign of localScale.x records facing for ATTACKK; the dash count grows only when hurt,
	/// die and chet are all false.
	/// </summary>
	public void Left(){
		transform.localScale = new Vector3(-4.4f,4.4f , 1f);
		L = true;
		if(!hurt && !die && !chet){
			c+=1;
		}
	}
	public void Right(){
		transform.localScale = new Vector3(4.4f,4.4f , 1f);
		R = true;
		if(!hurt && !die && !chet){
			c+=1;}
	}
	public void Thooi(){
		R=false;
		L=false;
		mybody.velocity = new Vector2(0, mybody.velocity.y ); 
	
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	/// <summary>
	/// Both branches test the same ground value, so a call gives either a ground jump or the one
	/// air jump allowed before landing.
	/// </summary>
	public void JuMp(){
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if(!ground && !doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump=true;
			
		}
	}
	public void ATTACKK(){
		att = true;
		if(transform.localScale.x > 0){
			mybody.velocity = new Vector2(speed/4,mybody.velocity.y); 
		}else{
			mybody.velocity = new Vector2(-speed/4, mybody.velocity.y); 
		}

	}
	/// <summary>
	/// A skill starts only when grounded, unhurt, not in hoi and with the other two skills off,
	/// zeroing its counter.
	/// </summary>
	public void Skill1(){
		if(!hurt && !sk3 && !sk2 &&!hoi && ground){
			t1 = 0f;
			sk1=true;
		}
	}
	public void Skill2(){
		if(!hurt && !sk3 && !sk1 &&!hoi && ground){
			t2 = 0f;
			sk2=true;
		}
	}
	public void Skill3(){
		if(!hurt && !sk1 && !sk2 &&!hoi && ground){
			t3 = 0f;
			sk3=true;
		}
	}
	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource>().Play();
	}
	//enemy
	void OnTriggerEnter2D (Collider2D col){
		if(col.tag == "danh"){
			if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
			hurt=true;
			hurt1=true;
			// Random.Range(1, 9) yields 1 to 8, so one hit in 8 sets die and knocks back at full
			// speed; others knock back at half, away from the collider.
			int a = Random.Range(1, 9);
			if(a == 1){
				die=true;
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else{
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		if(col.tag =="da"){
			hurt=true;	
			hurt1=true;
			int a = Random.Range(1, 9);
			if(a == 1){
				die=true;
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else{
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		if(col.tag =="cau"){
			hurt=true;	
			hurt2=true;
			int a = Random.Range(1, 9);
			if(a == 1){
				die=true;
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else{
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
		// Each tag from here sets die: box without a push, bay and kik up and away, pun twice as
		// fast sideways, len and xg vertically at twice jumpHigh.
		if(col.tag =="box"){
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag == "bay"){
			hurt=true;
			hurt1=true;
			die=true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if(col.tag == "len"){
			hurt=true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0, jumpHigh*2);
		}
		if(col.tag == "xg"){
			hurt=true;
			hurt2=true;
			die=true;
			mybody.velocity = new Vector2(0, -jumpHigh*2);
		}
		if(col.tag == "kik"){
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed, jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed, jumpHigh);
			}
		}
		if(col.tag == "pun"){
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x > col.transform.position.x){
				mybody.velocity = new Vector2(speed*2, jumpHigh);
			}else{
				mybody.velocity = new Vector2(-speed*2, jumpHigh);
			}
		}
	}
	void OnTriggerStay2D (Collider2D col){
		if(col.tag =="box"){
			hurt=true;
			hurt2=true;
			die=true;
		}
		// Overlapping giu keeps hurt1 alive with no die, while cau rerolls its 1-in-8 die chance
		// on every physics step.
		if(col.tag== "giu"){	
			hurt=true;	
			hurt1=true;
		}
		if(col.tag =="cau"){
			hurt=true;	
			hurt2=true;
			int a = Random.Range(1, 9);
			if(a == 1){
				die=true;
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed, 0);
				}else{
					mybody.velocity = new Vector2(-speed, 0);
				}
			}else{
				if(transform.position.x > col.transform.position.x ){
					mybody.velocity = new Vector2(speed/2, 0);
				}else{
					mybody.velocity = new Vector2(-speed/2, 0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col) {
		// dinh is set only for airborne wall contact and cleared by any grounded or non-wall
		// contact.
		if(col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}else{
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col) {
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
