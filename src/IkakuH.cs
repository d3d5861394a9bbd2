/*
 * Drives one networked 2D fighter. Public methods such as Left, Right, JuMp, ATTACKK and the
 * SkillN calls set flags or velocities, and Update turns those flags into walking, dashes, skill
 * durations and hurt recovery. Trigger callbacks keyed on the other collider's tag set hurt1 or
 * hurt2, die and knockback, and Update drains mau while either hurt flag holds. Each frame every
 * copy sends Mauu to rescale the MMa bar found by tag "Mau", while only the PhotonView owner sends
 * Aniim so that all clients' Animators follow its state.
 */
using UnityEngine;

public class IkakuH: MonoBehaviour
{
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
	public bool sk1;
	public bool sk2;
	public bool sk3;
	public float demSkil1;
	public float demSkil2;
	public float demSkil3;
	/// <summary>
	/// Seconds since each skill last started; calling SkillN resets its counter to 0.
	/// </summary>
	public float t1;
	public float t2;
	public float t3;
	public float max1;
	public float max2;
	public float max3;
	public bool hurt;
	public bool hurt1;
	public bool hurt2;
	public float hu1,hu2;
	private float ht1,ht2;
	public bool die;
	public bool chet;
	public float MauMax;
	public float mau;
	public bool hoi;
	public bool dinh;
	private GameObject plaa;
	public GameObject MMa;
	/// <summary>
	/// Counts Left/Right taps; a is the time since the first tap and b is the 0.5 s window for a
	/// second one.
	/// </summary>
	private int c;
	private float a, b = 0.5f;
	void Start()
	{
		mau = MauMax;
		t1 = 0;
		t2 = 0;
		t3 = 0;
		mybody = GetComponent<Rigidbody2D>();
		myanim = GetComponent<Animator>();
		MMa = GameObject.FindGameObjectWithTag("Mau");
	}
	void Update()
	{
		// The base increment waits until an object tagged "ene" exists, and hoi adds two more
		// seconds per second on top, so with both present the counters run three times as fast.
		if (plaa==null) {
			plaa=GameObject.FindGameObjectWithTag("ene");
		}
		else
		{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		}
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// The ground value sent to Aniim is the previous frame's, because the overlap check below
		// runs after the send.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
			if(GetComponent<PhotonView>().isMine)
				GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs (mybody.velocity.x));
		   ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
		// There is no walking while hurt, knocked down (die) or held against a wall (dinh); when
		// both L and R are set, R is applied last and wins.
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
		if (c == 1) {
			a += Time.deltaTime;
			if (a>b) {
				c = 0;
				a = 0;
				
			}
		}
		else if(c>=2){
			// A second tap within 0.5 s sets horizontal velocity to 15 times speed for one frame,
			// e.g. speed 4 gives 60, and then the counter clears.
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;
		       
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
			// With a 100-unit step, MoveTowards snaps y straight to -3.8 on every frame while sk2
			// lasts.
			transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, -3.8f, transform.position.z), 100);
			if (demSkil2 > 1) {
				demSkil2 = 0;
				sk2 = false;
			}
		} else {
			demSkil2 = 0;
		}
		if (sk3) {
			demSkil3 += Time.deltaTime;
			if (demSkil3 > 2) {
				demSkil3 = 0;
				sk3 = false;
			}
		} else {
			demSkil3 = 0;
		}
		// hurt1 drains 1.5 mau per second until ht1 exceeds hu1, e.g. hu1 = 2 costs about 3 mau;
		// hurt is shared with hurt2, so whichever timer ends first clears hurt and die.
		if (hurt1) {
			hoi = false;
			mau -= 1.5f*Time.deltaTime;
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
			mau -= 2.5f*Time.deltaTime;
			ht2 += Time.deltaTime;
			if (ht2 > hu2) {
				die = false;
				ht2 = 0;
				hurt = false;
				hurt2 = false;
			}
		}
	}
    /// <summary>
    /// Sets the bar's x scale to the health fraction, e.g. mau 30 of MauMax 100 gives 0.3, and to 0
    /// once mau is zero or below.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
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
	/// ATTACKK reads the sign of the x scale set here as the facing direction; a tap counts toward
	/// a dash only when not hurt, die or chet.
	/// </summary>
	public void Left(){
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
		L = true;
		if (!hurt&&!die&&!chet) {
			c++;
		}
	}
	public void Right(){
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
		R = true;
			if (!hurt&&!die&&!chet) {
			c++;
		}
	}
	public void Thooi(){
		R = false;
		L = false;
		mybody.velocity = new Vector2 (0, mybody.velocity.y);
	}
	public void HoiSkil(){
		hoi = true;
	}
	public void ThoiHoi(){
		hoi = false;
	}
	public void JuMp(){
		if (ground) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
		}
		// Allows one jump in the air per airtime; Update clears doubleJump on landing.
		if (!ground && !doubleJump) {
			mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
			doubleJump = true;
		}
	}
	public void ATTACKK(){
		att = true;
		if(transform.localScale.x>0){
		mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);}
		else
			mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
	}
	/// <summary>
	/// A skill starts only on the ground, with hoi off, no hurt and no other skill running.
	/// </summary>
	public void Skill1(){
		if(!hurt&&!sk3&&!sk2&&!hoi&&ground)
		{
			t1 = 0;
			sk1 = true;
		}
	}
	public void Skill2(){
		if(!hurt&&!sk3&&!sk1&&!hoi&&ground)
		{
			t2 = 0;
			sk2 = true;
		}
	}
	public void Skill3(){
		if(!hurt&&!sk1&&!sk2&&!hoi&&ground)
		{
			t3 = 0;
			sk3 = true;
		}
	}
	[PunRPC]
	void AudiDau()
	{
		GetComponent<AudioSource>().Play ();
	}
	private void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="danh")
		{
			// Only the owner sends AudiDau, so the sound plays once on each client instead of once
			// for every copy that sees this trigger.
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// Integer Random.Range excludes 9, giving 1 to 8, so one hit in eight sets die and
			// knocks back at full speed; the rest knock back at half speed, always away from the
			// collider.
			int vitri=Random.Range(1,9);
			if(vitri==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed,0);
				}
				else
					mybody.velocity=new Vector2 (-speed,0);
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed/2,0);
				}
				else
					mybody.velocity=new Vector2 (-speed/2,0);
			}
		}
		if(col.tag=="da")
		{
			hurt = true;
			hurt1 = true;
			int vitri=Random.Range(1,9);
			if(vitri==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed,0);
				}
				else
					mybody.velocity=new Vector2 (-speed,0);
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed/2,0);
				}
				else
					mybody.velocity=new Vector2 (-speed/2,0);
			}
		}
		if(col.tag=="cau")
		{
			hurt = true;
			hurt2 = true;
			int vitri=Random.Range(1,9);
			if(vitri==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed,0);
				}
				else
					mybody.velocity=new Vector2 (-speed,0);
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed/2,0);
				}
				else
					mybody.velocity=new Vector2 (-speed/2,0);
			}
		}
		if(col.tag=="box")
		{
			hurt = true;
			hurt2 = true;
			die=true;
		}
		// These tags always set die: bay and kik launch up by jumpHigh and away at speed, pun at
		// twice speed, len straight up at double jumpHigh, and xg straight down.
		if(col.tag=="bay")
		{
			hurt = true;
			hurt1 = true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2 (speed,jumpHigh);
			}
			else
				mybody.velocity=new Vector2 (-speed,jumpHigh);
		}
		if(col.tag=="len")
		{
			hurt = true;
			hurt2 = true;
			die=true;
			mybody.velocity=new Vector2 (0,jumpHigh*2);
		}
		if(col.tag=="xg")
		{
			hurt = true;
			hurt2 = true;
			die=true;
			mybody.velocity=new Vector2 (0,-jumpHigh*2);
		}
		if(col.tag=="kik")
		{
			hurt = true;
			hurt2 = true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2 (speed,jumpHigh);
			}
			else
				mybody.velocity=new Vector2 (-speed,jumpHigh);
		}
		if(col.tag=="pun")
		{
			hurt = true;
			hurt2 = true;
			die=true;
			if(transform.position.x>col.transform.position.x)
			{
				mybody.velocity=new Vector2 (2*speed,jumpHigh);
			}
			else
				mybody.velocity=new Vector2 (-2*speed,jumpHigh);
		}
	}
	private void OnTriggerStay2D(Collider2D col){
		// Runs on every physics step during overlap, so box, giu and cau keep setting their hurt
		// flags and mau keeps draining until contact ends; cau also rolls its 1-in-8 chance again
		// each step.
		if(col.tag=="box")
		{
			hurt = true;
			hurt2 = true;
			die=true;
		}
		if(col.tag=="giu")
		{
			hurt = true;
			hurt1 = true;
		}
		if(col.tag=="cau")
		{
			hurt = true;
			hurt2 = true;
			int vitri=Random.Range(1,9);
			if(vitri==1)
			{
				die=true;
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed,0);
				}
				else
					mybody.velocity=new Vector2 (-speed,0);
			}
			else
			{
				if(transform.position.x>col.transform.position.x)
				{
					mybody.velocity=new Vector2 (speed/2,0);
				}
				else
					mybody.velocity=new Vector2 (-speed/2,0);
			}
		}
	}
	void OnCollisionStay2D(Collision2D col)
	{
		// Being on the ground, or touching anything that is not a wall, clears dinh, so with
		// several contacts the last callback decides.
		if (col.gameObject.tag == "wall"&&!ground) {
			dinh = true;
		} else {
			dinh = false;
		}
	}
	void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag == "wall") {
			dinh = false;
		}
	}
}
