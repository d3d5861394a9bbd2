/*
 * Drives a second networked 2D fighter whose health bar is the object tagged "Mau1". The public
 * input methods set movement, jump, attack and skill flags. Update advances the skill counters,
 * applies walking and dash velocity, ends timed attack, skill and hurt states, and drains mau
 * while hurt. Trigger callbacks keyed on the other collider's tag apply hurt flags and knockback.
 * Every copy sends Mauu each frame, while only the PhotonView owner sends Aniim so that remote
 * Animators copy its flags and speed.
 */
using UnityEngine;

public class IkakuJ: MonoBehaviour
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
	/// Seconds since each skill last started; these count every frame here, and the matching SkillN
	/// call sets its counter back to zero.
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
	/// <summary>
	/// How long hurt1 and hurt2 last; ht1 and ht2 measure the time toward them.
	/// </summary>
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
	/// c counts Left/Right taps, a times the gap after the first tap, and b = 0.5 s is the window
	/// for a dash.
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
		MMa = GameObject.FindGameObjectWithTag("Mau1");
	}
	void Update()
	{
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
		// hoi adds 2 seconds per second on top of the base step, so the counters run at triple
		// speed: 1 s of hoi adds 3.
		if (hoi) {
			t1 += 2*Time.deltaTime;
			t2 += 2*Time.deltaTime;
			t3 += 2*Time.deltaTime;
		}
		if (mau <= 0) {
			chet = true;
		}
		// Aniim carries the previous frame's ground, since the overlap check below runs after the
		// send.
		GetComponent<PhotonView> ().RPC ("Mauu", PhotonTargets.All);
		if(GetComponent<PhotonView>().isMine)
			GetComponent<PhotonView> ().RPC ("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs (mybody.velocity.x));
		ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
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
		// A lone tap expires after 0.5 s and the counter resets.
		if (c == 1) {
			a += Time.deltaTime;
			if (a>b) {
				c = 0;
				a = 0;

			}
		}
		else if(c>=2){
			// Two taps inside the window give one frame at 15 times speed, e.g. speed 3 gives 45,
			// toward whichever of L or R is set, with R winning if both are.
			if (L) {
				mybody.velocity = new Vector2 (-15*speed, mybody.velocity.y);
			}
			if (R) {
				mybody.velocity = new Vector2 (15*speed, mybody.velocity.y);
			}
			a = 0;
			c = 0;

		}
		// sk1 ends after 1.5 s, sk2 after 1 s and sk3 after 2 s; the counter of each idle skill is
		// held at 0.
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
			// A 100-unit step means y snaps directly to -3.8 on each frame during sk2.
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
		// hurt2 drains 2.5 mau per second, e.g. hu2 = 2 costs about 5; it shares hurt and die with
		// hurt1, so the first timer to finish clears both.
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
    /// Scales MMa in x by mau / MauMax, e.g. 45 of 60 gives 0.75, and collapses it to 0 once mau is
    /// zero or less.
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
    /// <summary>
    /// The argument order must match the Aniim send in Update.
    /// </summary>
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
	/// Facing is stored as the sign of the x scale, which ATTACKK uses; a tap counts toward a dash
	/// only when not hurt, die or chet.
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
	/// Requires ground, hoi off, no hurt and no other active skill, so two skills are never active
	/// at once.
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
			if (GetComponent<PhotonView> ().isMine) GetComponent<PhotonView> ().RPC ("AudiDau", PhotonTargets.All);
			hurt = true;
			hurt1 = true;
			// Range(1,9) yields 1 to 8, so one hit in eight sets die with full-speed knockback;
			// otherwise the knockback is at half speed, always away from the collider's x.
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
		// cau uses hurt2's faster drain and is checked again on every step in OnTriggerStay2D.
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
		// bay, len, xg, kik and pun always set die and launch the body, either sideways by speed
		// or 2*speed with jumpHigh up, or vertically by twice jumpHigh.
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
	/// <summary>
	/// Fires on each physics step during overlap, so these tags keep hurt set and mau draining for
	/// as long as contact lasts.
	/// </summary>
	private void OnTriggerStay2D(Collider2D col){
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
		// dinh stops walking in Update; being grounded or touching anything other than a wall
		// clears it, and the last contact reported in a step decides.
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
