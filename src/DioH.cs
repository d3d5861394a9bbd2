/*
 * Runs one networked fighter. Button calls such as Left, Right, JuMp, ATTACKK and Skill1 to Skill3
 * set flags, and Update turns those flags into Rigidbody2D velocity while counting the attack,
 * skill and hurt timers. The 2D trigger callbacks start hurt states and apply knockback. Each
 * frame every copy sends Mauu to all clients, which scales the object tagged Mau, while only the
 * owner sends Aniim so all animators follow its flags. The t1 to t3 timers only count once an
 * object tagged ene exists.
 */
using UnityEngine;

public class DioH : MonoBehaviour {
	private Rigidbody2D mybody;
	private Animator myanim;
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
	public bool sk1;public bool sk2;public bool sk3;
	public float demSkil1;public float demSkil2;public float demSkil3;
	public float t1;public float t2;public float t3;
	public float max1;public float max2;public float max3;

	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1;
	public float hu2;
	private float ht1;
	private float ht2;
	public bool die;
	public bool chet;

	public float MauMax;
	public float mau;

	public bool hoi;
	public bool dinh;
	 GameObject plaa;
	public GameObject MMa;

	int c = 0;
	float a;
	float b=.5f;
	// Use this for initialization
	void Start () {
		mau = MauMax;
		t1=0;
		t2=0;
		t3=0;
		mybody = GetComponent<Rigidbody2D>();
		myanim=GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	
	// Update is called once per frame
	void Update () {
		// t1 to t3 count only after an ene object is found. hoi adds a further 2*deltaTime even
		// before that, so with both active, one second of hoi raises each timer by 3.
		if(plaa==null){
			plaa = GameObject.FindGameObjectWithTag("ene");
		}else{
			t1+=Time.deltaTime;
			t2+=Time.deltaTime;
			t3+=Time.deltaTime;
		}
		if(hoi){
			t1+=2*Time.deltaTime;
			t2+=2*Time.deltaTime;
			t3+=2*Time.deltaTime;
		}

		if(mau<=0){
			chet=true;
		}

		// Mauu takes no arguments, so each receiving client scales its bar from its own copy's
		// mau.
		GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

		if(GetComponent<PhotonView>().isMine){
		// Only the owner broadcasts its flags and absolute horizontal speed, so remote animators
		// follow the owner's state rather than their own simulation.
		GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground,att,sk1,sk2, sk3,hurt, die,hoi, chet,Mathf.Abs(mybody.velocity.x));
		}
		// ground is refreshed after Aniim is sent, so the animator receives the previous frame's
		// ground value.
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// A held direction drives velocity only while not hurt, not dinh and not die. If both L
		// and R are set, R is applied last and wins.
		if(!hurt && !dinh && !die){
			if(L){ 
				mybody.velocity = new Vector2(-speed,mybody.velocity.y);
			}
			if(R){
				mybody.velocity = new Vector2(speed,mybody.velocity.y);
			}
		}
		if(ground){
			doubleJump = false;
		}
		if(att){
			attTimer +=Time.deltaTime;
			if(attTimer > MaxAttTimer){
				attTimer =0;
				att = false;
			}
		}

		// c counts presses from Left and Right. One press opens a window of b (0.5 s); a second
		// press inside that window sets velocity to 15 times speed in the held direction for this
		// frame (150 with speed 10), before the next Update's normal movement sets it back.
		if(c==1){
			a+=Time.deltaTime;
			if(a>b){
				c=0;a=0;
			}
		}else if(c>=2){
			if(L){ mybody.velocity = new Vector2(-15*speed,mybody.velocity.y);}
			if(R){ mybody.velocity = new Vector2(15*speed,mybody.velocity.y);}
			a=0;
			c=0;
		}

		// Each skill holds jumpHigh at 0 while active and, when its time runs out, sets it to 12,
		// not to a saved value. sk1 lasts just over 1 s, sk2 just over 2 s (also holding speed at
		// 0 and then setting it to 10), and sk3 just over 0.5 s.
		if(sk1){
			jumpHigh = 0;
			demSkil1+=Time.deltaTime;
			if(demSkil1>1){
				jumpHigh = 12;
				demSkil1 =0;
				sk1=false;
			}
		}else{demSkil1=0;}

		if(sk2){
			speed = 0;
			jumpHigh = 0;
			demSkil2+=Time.deltaTime;
			if(demSkil2>2){
				demSkil2 =0;
				speed = 10;
				jumpHigh = 12;
				sk2=false;
			}
		}else{demSkil2=0;}

		if(sk3){
			jumpHigh = 0;
			demSkil3+=Time.deltaTime;
			if(demSkil3>.5f){
				jumpHigh = 12;
				demSkil3 =0;
				sk3=false;
			}
		}else{demSkil3=0;}

		// hurt1 drains mau at 1.5 per second and hurt2 at 2.5 per second, each for hu1 or hu2
		// seconds, and both cancel hoi; with hu1 at 2, about 3 of mau is lost. Whichever ends
		// first clears hurt and die even if the other is still counting.
		if(hurt1){
			hoi = false;
			mau-=1.5f*Time.deltaTime;
			ht1+=Time.deltaTime;
				if(ht1>hu1){
					die = false;
					ht1 = 0;
					hurt =false;
					hurt1 =false;
				}
		
		}
		if(hurt2){
			hoi = false;
			mau-=2.5f*Time.deltaTime;
			ht2+=Time.deltaTime;
				if(ht2>hu2){
					die = false;
					ht2 = 0;
					hurt =false;
					hurt2 =false;
				}
		
		}
	}
	[PunRPC]
	void Mauu(){
		// mau at or below 0 gives a zero-width bar instead of a negative scale; mau 30 with MauMax
		// 100 gives a scale of 0.3.
		if(mau>0){
			MMa.transform.localScale = new Vector3(mau/MauMax,1,1);
		}else{
			MMa.transform.localScale = new Vector3(0,1,1);
		}
	}
	[PunRPC]
	void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt, bool diee,bool hhoh,bool chett, float sp){
				myanim.SetBool("ground",gr);
		myanim.SetBool("att",at);

		myanim.SetBool("skil1",s1s);
		myanim.SetBool("skil2",s2s);
		myanim.SetBool("skil3",s3s);

		myanim.SetBool("hurt",hurtt);
		myanim.SetBool("die",diee);
		myanim.SetBool("hoi",hhoh);
		myanim.SetBool("chet",chett);
		myanim.SetFloat("speed",sp);
	}

	public void Left(){
		// Facing is stored as the sign of localScale.x, which ATTACKK reads. While sk2 runs, Left
		// and Right are ignored.
		if(!sk2){
			transform.localScale = new Vector3(-4.4f,4.4f,1);
			L=true; if(!hurt && !die && !chet){c+=1;}
		}
	}
	public void Right(){
		if(!sk2){
			transform.localScale = new Vector3(4.4f,4.4f,1);
			R=true;  if(!hurt && !die && !chet){c+=1;}
		}
	}
	/// <summary>
	/// Clears both directions and horizontal velocity; until this is called, Update keeps applying
	/// the held direction.
	/// </summary>
	public void Thooi(){
		R =false;
		L =false;
		mybody.velocity =new Vector2(0,mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	/// <summary>
	/// A grounded call jumps. An airborne call jumps once more and sets doubleJump, which Update
	/// clears on landing.
	/// </summary>
	public void JuMp(){
		if(ground){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
		}
		if(!ground && !doubleJump){
			mybody.velocity = new Vector2(mybody.velocity.x,jumpHigh);
			doubleJump = true;
		}
	}
	/// <summary>
	/// att stays set for MaxAttTimer seconds, counted in Update. The call nudges the body at a
	/// quarter of speed toward the facing side.
	/// </summary>
	public void ATTACKK(){
		att =true;
		if(transform.localScale.x >0){
			mybody.velocity =new Vector2(speed/4,mybody.velocity.y);
		}else{
			mybody.velocity =new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	/// <summary>
	/// No t1 &gt;= max1 check is made here; that comparison is made only where b1 is shown. The
	/// skill starts only when grounded, not hurt, not in hoi and with no other skill running, and
	/// it resets t1.
	/// </summary>
	public void Skill1(){
		if(!hurt && !sk3 && !sk2 && !hoi && ground){
			t1 =0;
			sk1=true;
		}
	}
	public void Skill2(){
		if(!hurt && !sk3 && !sk1 && !hoi && ground){
			t2 =0;
			sk2=true;
		}
	}
	public void Skill3(){
		if(!hurt && !sk1 && !sk2 && !hoi && ground){
			t3 =0;
			sk3=true;
		}
	}
	[PunRPC]
	void AudiDau(){
		GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "danh"){
			// Only the owner sends the sound RPC, so it plays once on each client.
			if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
			hurt =true;
			hurt1 = true;

			// Integer Random.Range excludes 9, so n is 1 to 8. die, with a full-speed push,
			// happens one time in eight; otherwise the push is half speed. Either way the push is
			// along x, away from the collider.
			int n = Random.Range(1,9);
			if(n==1){
				die = true;
				if(gameObject.transform.position.x>col.transform.position.x){
					mybody.velocity =new Vector2(speed,0);
				}else{
					mybody.velocity =new Vector2(-speed,0);
				}
			}else if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed/2,0);
			}else{
				mybody.velocity =new Vector2(-speed/2,0);
			}
		}
		if(col.tag == "da"){
			hurt =true;
			hurt1 =true;

			int n = Random.Range(1,9);
			if(n==1){
				die = true;
				if(gameObject.transform.position.x>col.transform.position.x){
					mybody.velocity =new Vector2(speed,0);
				}else{
					mybody.velocity =new Vector2(-speed,0);
				}
			}else if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed/2,0);
			}else{
				mybody.velocity =new Vector2(-speed/2,0);
			}
		}
		if(col.tag == "cau"){
			hurt =true;
			hurt2 =true;

			int n = Random.Range(1,9);
			if(n==1){
				die = true;
				if(gameObject.transform.position.x>col.transform.position.x){
					mybody.velocity =new Vector2(speed,0);
				}else{
					mybody.velocity =new Vector2(-speed,0);
				}
			}else if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed/2,0);
			}else{
				mybody.velocity =new Vector2(-speed/2,0);
			}
		}
		// These tags always set die. box, len, xg, kik and pun use hurt2 and its faster drain,
		// while bay uses hurt1. len launches upward at twice jumpHigh and xg downward.
		if(col.tag == "box"){
			hurt =true;
			hurt2 =true;
			die = true;
		}
		if(col.tag == "bay"){
			hurt =true;
			hurt1 =true;
			die = true;
			if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity =new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag == "len"){
			hurt =true;
			hurt2 =true;
			die = true;
			mybody.velocity =new Vector2(0,jumpHigh*2);
		}
		if(col.tag == "xg"){
			hurt =true;
			hurt2 =true;
			die = true;
			mybody.velocity =new Vector2(0,-jumpHigh*2);
		}
		if(col.tag == "kik"){
			hurt =true;
			hurt2 =true;
			die = true;
			if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed,jumpHigh);
			}else{
				mybody.velocity =new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag == "pun"){
			hurt =true;
			hurt2 =true;
			die = true;
			if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed*2,jumpHigh);
			}else{
				mybody.velocity =new Vector2(-speed*2,jumpHigh);
			}
		}

	}
	/// <summary>
	/// Runs every physics step while overlapping, so box, giu and cau set their hurt flags again
	/// each step and the hurt state keeps restarting while contact lasts. cau also rerolls its
	/// one-in-eight die chance each step.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
		if(col.tag == "box"){
			hurt =true;
			hurt2 =true;
			die = true;
		}
		if(col.tag == "giu"){
			hurt =true;
			hurt1 = true;
		}

		if(col.tag == "cau"){
			hurt =true;
			hurt2 =true;
			int n = Random.Range(1,9);
			if(n==1){
				die = true;
				if(gameObject.transform.position.x>col.transform.position.x){
					mybody.velocity =new Vector2(speed,0);
				}else{
					mybody.velocity =new Vector2(-speed,0);
				}
			}else if(gameObject.transform.position.x>col.transform.position.x){
				mybody.velocity =new Vector2(speed/2,0);
			}else{
				mybody.velocity =new Vector2(-speed/2,0);
			}
		}
		
    }
	/// <summary>
	/// Called once per contacting collider, so a non-wall contact in the same step can clear a dinh
	/// that a wall has just set.
	/// </summary>
	void OnCollisionStay2D(Collision2D col){
			if(col.gameObject.tag == "wall" && !ground){
			dinh = true;
		}else{
			dinh = false;
		}
		
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.tag == "wall"){
			dinh = false;
		}
	}
}
