/*
 * Runs one networked 2D fighter. Button methods set intent flags, and Update turns them each frame
 * into Rigidbody2D velocity, skill and hurt timers, health loss and animator state. Trigger and
 * collision callbacks set hurt, knockdown and knockback from the tag of what is touched. Timers
 * t1..t3 count toward max1..max3, which the button controller reads, and starting a skill zeroes
 * its timer. The owner broadcasts the animation flags through Aniim, and Mauu draws health by
 * scaling the bar tagged "Mau".
 */
using UnityEngine;
using UnityEngine.UI;
public class PegaH : MonoBehaviour
{
	//-------------------MOVE----------------------
	private Rigidbody2D mybody;
	private Animator myanim;
	public float speed;
	public float jumpHigh;
	private bool R;
	private bool L;
	/// <summary>
	/// a times the window after a first direction press; b is that window, 0.5 s.
	/// </summary>
	private float a,b=0.5f;
	public bool ground;
	public bool doubleJump;
	public Transform ce;
	/// <summary>
	/// ce is the foot point and las the layers tested by the 0.1-radius circle that sets ground.
	/// </summary>
	public LayerMask las;
	//---------------------ATTACK------------------
	public bool att;
	public float attTimer;
	public float MaxAttTimer;
	//------------------skill------------------------
	public bool SS;
	public bool sk1, sk2, sk3;
	public float demSkil1, demSkil2, demSkil3;
	/// <summary>
	/// St builds up while hoi is held and sets SS past 2 s; HetS then times how long SS lasts.
	/// </summary>
	public float St, HetS;
	public float t1, t2, t3;
	public float max1, max2, max3;
	//----------------------hurt-------------------------
	public bool hurt, hurt1, hurt2;
	/// <summary>
	/// hu1 and hu2 are how long each hurt state lasts; ht1 and ht2 measure time spent in them.
	/// </summary>
	public float hu1, hu2;
	private float ht1, ht2;
	public bool die, chet;
	public float MauMax, mau;
	public bool hoi,dinh;
	GameObject plaa;
	public GameObject MMa;
	//---------------mau---------------------
	void Start () {
		mau=MauMax;
		t1=0;t2=0;t3=0;
		mybody=GetComponent<Rigidbody2D>();
		myanim=GetComponent<Animator>();
		MMa=GameObject.FindGameObjectWithTag("Mau");
	}
	/// <summary>
	/// c counts direction presses that the dash check in Update has not yet used.
	/// </summary>
	int c;
	void Update()
	{
		// Skill timers advance only once an object tagged "ene" exists; until then each frame just
		// searches.
		if(plaa==null){plaa=GameObject.FindGameObjectWithTag("ene");}
		else{

		t1+=Time.deltaTime;
		t2+=Time.deltaTime;
		t3+=Time.deltaTime;}



		if(St>2){SS=true;}
		if(SS){
			HetS+=Time.deltaTime;
			// SS ends after 10 s only while hoi and every skill are off; otherwise it waits.
			if (HetS>10 && !hoi && !sk1 && !sk2 && !sk3){ SS=false;HetS=0;}}
		// Holding hoi pins HetS at zero, builds St and adds 2× frame time to each skill timer.
		// Combined with the else branch above, the timers run at triple speed. Example: after 2.1
		// s of hoi, St exceeds 2 and SS turns on next frame; releasing hoi resets St.
		if(hoi){HetS=0;St+=Time.deltaTime;t1+=2*Time.deltaTime;t2+=2*Time.deltaTime;t3+=2*Time.deltaTime;}else{St=0;}
		if(mau<=0)
		{chet=true;}
			// Mauu runs on every client; each copy scales its bar from its own mau.
			this.GetComponent<PhotonView>().RPC("Mauu",PhotonTargets.All);
		if (this.GetComponent<PhotonView>().isMine)
		{
			// ground is recomputed after this send, so the animator gets the previous frame's
			// ground value.
			this.GetComponent<PhotonView>().RPC("Aniim",PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x),SS);
		}
		ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
		// Walking sets only x velocity and is skipped while hurt, pinned to a wall (dinh) or
		// knocked down (die).
		if (!hurt && !dinh && !die)
		{
		if(L){ mybody.velocity=new Vector2(-speed,mybody.velocity.y);}
		if(R){ mybody.velocity=new Vector2(speed,mybody.velocity.y);}
		}
		if(ground)
		{ doubleJump=false;}
		if (att)
		{
			attTimer+=Time.deltaTime;
			if(attTimer>MaxAttTimer)
			{attTimer=0;att=false;}
		}
		//---------------------left-right-------------------
		if(c==1)
		{
			// After one press, a grows; if no second press comes within 0.5 s, the count and timer
			// reset.
			a+=Time.deltaTime;
			if(a>b)
			{
				c=0;a=0;
			}
		}
		else if(c>=2)
		{
			if(sk2){}
			else
			{
		// Two presses inside the window dash at 15 times speed, e.g. speed 10 gives x velocity
		// 150. While sk2 is on, c is kept and the dash fires once sk2 ends.
		if(L){mybody.velocity=new Vector2(-15*speed,mybody.velocity.y);}
		if(R){ mybody.velocity=new Vector2(15*speed,mybody.velocity.y);}
		a=0;c=0;
			}
		}
		//---------------------skill-------------------
		if(sk1)
		{
			// sk1 lasts 1.5 s and sk2 1 s; the else branches zero each timer so every use starts
			// from 0.
			demSkil1+=Time.deltaTime;
			if(demSkil1>1.5f)
			{
				demSkil1=0;
				sk1=false;
			}
		}
		else{demSkil1=0;}
		// ---------------
		if(sk2)
		{
			demSkil2+=Time.deltaTime;
			if(demSkil2>1f)
			{
				demSkil2=0;
				sk2=false;
			}
		}
		else{demSkil2=0;}
		//------------------------
		if(sk3)
		{
			// sk3 roots the character by zeroing speed and jumpHigh for 2 s, then sets them to 10
			// and 12.
			speed=0;jumpHigh=0;
			demSkil3+=Time.deltaTime;
			if(demSkil3>2)
			{
				speed=10;jumpHigh=12;
				demSkil3=0;
				sk3=false;
			}
		}else{demSkil3=0;}
		//-----------------------------------------hurt-----------------

		if(hurt1==true)
		{
			hoi=false;
			// hurt1 drains 1.5 health per second and hurt2 drains 2.5; both cancel hoi. Example:
			// with hu1 = 2, hurt1 costs about 3 health. When its timer passes hu1 or hu2, the
			// state clears and die is cleared too.
			mau-=1.5f*Time.deltaTime;
			ht1+=Time.deltaTime;
			if(ht1>hu1)
			{die=false;
				ht1=0;
				hurt=false;
				hurt1=false;}
		}
		if(hurt2==true)
		{
			hoi=false;
			mau-=2.5f*Time.deltaTime;
			ht2+=Time.deltaTime;
			if(ht2>hu2)
			{die=false;
				ht2=0;
				hurt=false;
				hurt2=false;
			}
		}

	}
	//--------------------------------mau-----------
[PunRPC]
	void Mauu()
	{
		if(mau>0)
		{
			// Example: mau 30 with MauMax 100 scales the bar's x to 0.3; a mau of zero or below
			// draws an empty bar.
			MMa.transform.localScale=new Vector3(mau/MauMax,1,1);
		}
		else
		{
			MMa.transform.localScale=new Vector3(0,1,1);
		}
	}
	[PunRPC]
	void Aniim(bool gr,bool at, bool s1s, bool s2s, bool s3s, bool hurtt,bool diee, bool hhoh,bool chett,float sp,bool su)
	{
		// Argument order must match the Aniim call in Update.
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
		myanim.SetBool("SS",su);
	}

	/// <summary>
	/// Ignored during sk3. A negative x scale marks facing left, which ATTACKK reads. A press
	/// counts toward the dash only when not hurt, knocked down or dead.
	/// </summary>
	public void Left(){if(sk3){ }else{
		transform.localScale=new Vector3(-4.4f,4.4f,1);
		L=true;
		if (!hurt && !die && !chet)
		{c++;}
	}}
	public void Right()
	{if(sk3){ }else{
		transform.localScale=new Vector3(4.4f,4.4f,1);
		R=true;
		if (!hurt && !die && !chet)
		{c++;}
	}}
	/// <summary>
	/// Clears both directions and stops horizontal motion; c is left for Update to expire.
	/// </summary>
	public void Thooi()
	{
		R=false;
		L=false;
		mybody.velocity=new Vector2(0,mybody.velocity.y);
	}
	public void HoiSkil()
	{
		hoi=true;
	}
	public void ThoiHoi()
	{
		hoi=false;
	}
	public void JuMp(){
		// The grounded jump and the single air jump are exclusive because the second test requires
		// not grounded; landing resets doubleJump in Update.
		if(ground == true){mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);	}
		if(ground != true && doubleJump == false){mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);doubleJump=true;}}

public void ATTACKK(){
		att =true;
		// The lunge is a quarter of speed in the facing direction, taken from the sign of the x
		// scale.
		if(transform.localScale.x > 0)
		{
			mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
		}
		else
		{
			mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
		}
	}
	public void Skill1()
	{
		// Skills exclude one another, hurt and hoi, and sk1 also needs ground. No cooldown is
		// checked here; the timer is zeroed so the controller hides its button again.
		if (!hurt && !sk3 && !sk2 && !hoi && ground)
		{
			t1=0;
			sk1=true;
		}
	}
	public void Skill2()
	{
		if (!hurt && !sk3 && !sk1 && !hoi)
		{
			t2=0;
			sk2=true;
		}
	}
	public void Skill3()
	{
		if (!hurt && !sk1 && !sk2 && !hoi)
		{
			t3=0;
			sk3=true;
		}
	}
	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play();
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.tag=="danh")
		{
			// Only "danh" hits play the sound, on every client.
			if (this.GetComponent<PhotonView>().isMine) this.GetComponent<PhotonView>().RPC("AudiDau",PhotonTargets.All);

			hurt=true;
			hurt1=true;
			// The int overload of Random.Range excludes 9, so a is 1..8. A knockdown (die) with a
			// push of full speed comes 1 time in 8. Otherwise the push is half speed, always away
			// from the collider's x.
			int a=Random.Range(1,9);
			if(a==1)
			{	die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,0);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag=="da")
		{
			// "da" hits act like "danh" hits but send no sound.
			hurt=true;
			hurt1=true;
			int a=Random.Range(1,9);
			if(a==1)
			{	die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,0);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag=="cau")
		{
			// "cau" uses hurt2, the faster drain, with the same 1-in-8 knockdown roll.
			hurt=true;
			hurt2=true;
			int a=Random.Range(1,9);
			if(a==1)
			{	die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,0);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
		if(col.tag=="box")
		{
			// Every tag from here on knocks down. box gives no push, while bay and kik launch away
			// and up. pun pushes at double horizontal speed, len sends the character straight up
			// and xg straight down, both at twice jumpHigh.
			hurt=true;
			hurt2=true;
			die=true;
		}
		if(col.tag=="bay")
		{
			hurt=true;
			hurt1=true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag=="len")
		{
			hurt=true;
			hurt2=true;
			die=true;
			mybody.velocity=new Vector2(0,jumpHigh*2);
		}
		if(col.tag=="xg")
		{
			hurt=true;
			hurt2=true;
			die=true;
			mybody.velocity=new Vector2(0,-jumpHigh*2);
		}
		if(col.tag=="kik")
		{
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed,jumpHigh);
			}
			else
			{
				mybody.velocity=new Vector2(-speed,jumpHigh);
			}
		}
		if(col.tag=="pun")
		{
			hurt=true;
			hurt2=true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2(speed*2,jumpHigh);
			}
			else
			{
				mybody.velocity=new Vector2(-speed*2,jumpHigh);
			}
		}




	}
	void OnTriggerStay2D(Collider2D col)
	{
		// Stay callbacks repeat each physics step during overlap, so box, giu and cau keep setting
		// the hurt flags. cau also re-rolls its knockdown each step.
		if(col.tag=="box")
		{hurt=true;hurt2=true;die=true;}
		if(col.tag=="giu")
		{hurt=true;hurt1=true;}
		if(col.tag=="cau")
		{
			hurt=true;
			hurt2=true;
			int a=Random.Range(1,9);
			if(a==1)
			{	die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed,0);
				}
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2(speed/2,0);
				}
				else
				{
					mybody.velocity=new Vector2(-speed/2,0);
				}
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// dinh blocks walking only while touching a wall in the air; a stay callback from any
		// other contact clears it.
		if(col.gameObject.tag=="wall" && !ground)
		{
			dinh=true;
		}else{
			dinh=false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if(col.gameObject.tag=="wall")
		{
			dinh=false;
		}
	}
}
