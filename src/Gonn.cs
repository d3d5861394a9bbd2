/*
 * Drives a 2D fighter from input calls. Left, Right and Thooi set or clear a held direction, and
 * Update turns that direction into horizontal velocity each frame; JuMp and ATTACKK act at once,
 * while Skill1–Skill3 and HoiSkil raise flags that Update times out. Each frame Update advances
 * cooldown and effect timers, samples the ground, applies movement unless a lock is on, and
 * detects a double tap to dash. While a hurt state lasts it also drains health through HealthPla.
 * Trigger callbacks set the hurt flags and a knockback chosen by collider tag, and Aniim copies
 * the flags into the Animator every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gonn : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed ;
    public float jumpHigh ;
   	/// <summary>
   	/// Held-direction flags, set by Right and Left and cleared together by Thooi. Both can be true
   	/// at once; Update assigns the right-hand velocity last, so right wins.
   	/// </summary>
   	private bool R ;
   	private bool L ;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground probe point. Update tests a 0.1-unit circle around it against the las layers.
    /// </summary>
    public Transform ce ;
    public LayerMask las ;

    public bool att;
    /// <summary>
    /// Seconds the current attack has lasted. Update clears att once this exceeds MaxAttTimer and
    /// restarts it from zero.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1;
	public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed time of each active skill. Update resets each one to zero whenever the matching sk
    /// flag is off.
    /// </summary>
    public float demSkil1;
	public float demSkil2;
	public float demSkil3;

    /// <summary>
    /// Seconds since each skill was last started. Skill1–Skill3 reset them, and they grow three
    /// times as fast while hoi is set.
    /// </summary>
    public float t1;
	public float t2;
    public float t3;
	public float max1;
	public float max2;
	public float max3;
    /// <summary>
    /// hurt is the shared lock that blocks movement, skill starts and dash counting. hurt1 and
    /// hurt2 select the light or heavy health drain, which lasts hu1 or hu2 seconds.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// Marks a knockdown and is cleared when either hurt timer expires.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthPla.Mau drops below zero and never cleared in this class.
    /// </summary>
    public bool chet;

    public bool hoi;
    /// <summary>
    /// Tap counter for the double-tap dash; a counts the seconds since the first tap, against the
    /// window b of 0.5 seconds.
    /// </summary>
    private int c = 0;
    private float a ;
    private float b = 0.5f;
    /// <summary>
    /// True while touching a "wall" collider in the air; Update then skips directional movement.
    /// </summary>
    public bool dinh;
    // Start is called before the first frame update
    void Start() {
        t1 = 0;
		t2 = 0;
		t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
		t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is set each timer gains 3 × deltaTime in total, so a 6-second wait passes in 2
        // seconds.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // Only strictly negative health sets chet; a value of exactly zero leaves it false.
        if (HealthPla.Mau < 0) {
            
		    chet = true;
        }
         Aniim ();
        // Sampled after Aniim, so the Animator receives the previous frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Movement is rewritten every frame from the held flags. While hurt, dinh or die is set,
        // the velocities set by the trigger callbacks are left to play out instead.
        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        
        // Landing restores the single air jump that JuMp allows.
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer >MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A first tap opens a 0.5-second window. If no second tap arrives before a exceeds b, the
        // count resets.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                
                c = 0;
                a = 0;
            }
        }else if(c >= 2)
        {
            // A second tap inside the window dashes at 15 times speed in the held direction, for
            // example 150 units per second at speed 10. This lasts until the next velocity write,
            // such as the following frame's movement step.
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // Skill 1 runs for just over 1.5 seconds and leaves movement values alone.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                demSkil1 = 0;
                sk1 = false;
            }

        }else{
            demSkil1 = 0;
        }
        // Skill 2 pins speed and jumpHigh to zero for 1.5 seconds, then writes back the fixed
        // values 10 and 12, replacing whatever the inspector held.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }

        }else{
            demSkil2 = 0;
        }
        // Skill 3 does the same for 3 seconds. While it runs, Left and Right also refuse to turn
        // or set a direction.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
            
        }else{
            demSkil3 = 0;
        }
        // TruMau runs once per frame for the whole hu1 span, so the total drain depends on the
        // frame count. Clearing hurt here also lifts the shared lock even if hurt2 is still
        // running.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;

            }
        }
        // Heavy counterpart of the block above, using TruNhiuMau and hu2.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }
    }
    /// <summary>
    /// Copies the state flags to Animator parameters. The speed parameter is the absolute
    /// horizontal velocity, so both directions read the same.
    /// </summary>
    void Aniim (){
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2",sk2);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Faces left by setting the x scale to -4.4, which ATTACKK reads as the facing. A tap counts
    /// toward the dash only when not hurt, knocked down or dead.
    /// </summary>
    public void Left(){
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c ++ ;
            }
        }
       
    }
    /// <summary>
    /// Mirror of Left, facing right with scale 4.4.
    /// </summary>
    public void Right(){
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c ++ ;
            }
        }
       
    }
    /// <summary>
    /// Clears both directions and stops horizontal motion at once, keeping the vertical velocity.
    /// </summary>
    public void Thooi(){
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// While hoi is set, cooldowns run faster and skill starts are refused; any frame spent hurt
    /// clears it.
    /// </summary>
    public void HoiSkil(){
        hoi = true;
    }
    public void ThoiHoi(){
        hoi = false;
    }
    /// <summary>
    /// A grounded call jumps at jumpHigh. One more call in the air is allowed until Update sees
    /// ground again.
    /// </summary>
    public void JuMp(){
        if (ground)
        {
             mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
        
    }

    /// <summary>
    /// Lunges a quarter of speed in the facing direction, for example 2.5 at speed 10.
    /// </summary>
    public void ATTACKK(){
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
     /// <summary>
     /// Starts skill 1 only when grounded, not hurt, not resting and with the other two skills off,
     /// and resets t1 to zero.
     /// </summary>
     public void Skill1()
	{
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
            sk1 = true;
        }
	}
	public void Skill2()
	{
        if (!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
            sk2 = true;
        }
	}
	public void Skill3()
	{
        if (!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
            sk3 = true;
        }
        
	}
    /// <summary>
    /// Each tag sets a hurt kind and a push away from the collider: if this body is to the right of
    /// it, x velocity is positive. Random.Range(1,9) yields 1 to 8, so a hit has a 1-in-8 chance of
    /// a knockdown at full speed, otherwise half speed, for example 10 or 5 at speed 10, with
    /// vertical velocity zeroed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "danh"){
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int gon = Random.Range(1,9);
            if (gon == 1){
                die = true;
                if (transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2(speed,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed,0);
                }
                
            }else{
                 if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed / 2,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed / 2,0);
                }
            }
        }
        // "da" hits behave like "danh" without the sound.
        if (col.tag == "da"){
            hurt = true;
            hurt1 = true;
            int gon = Random.Range(1,9);
            if (gon == 1){
                die = true;
                if (transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2(speed,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed,0);
                }
            }
            else{
                if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed / 2,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed / 2,0);
                }
            }
        }
        // "cau" uses the same push but the heavy drain.
        if (col.tag == "cau"){
            hurt = true;
            hurt2 = true;
            int gon = Random.Range(1,9);
            if (gon == 1){
                die = true;
                if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed,0);
                }
            }else{
                 if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed / 2,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed / 2,0);
                }
            }
        }
        // "box" knocks down with the heavy drain and no push.
        if (col.tag == "box"){
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Launches away and upward at jumpHigh with the light drain. While a skill holds speed and
        // jumpHigh at zero, this and the later launches lose those parts.
        if (col.tag == "bay"){
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed , jumpHigh);
            }
            else{
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // Straight up at twice jumpHigh; "xg" below mirrors it downward.
        if (col.tag == "len"){
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg"){
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        // "kik" and "pun" launch away and upward with the heavy drain, "pun" at twice the
        // horizontal speed.
        if (col.tag == "kik"){
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else{
                 mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "pun"){
            hurt = true;
            hurt2 = true;
            die = true;
             if (transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed * 2 , jumpHigh);
            }
            else{
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
        
    }
    /// <summary>
    /// Runs each physics step while overlapping. "box" and "giu" keep the hurt flags set, and "cau"
    /// rolls its 1-in-8 knockdown again each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int gon = Random.Range(1,9);
            if (gon == 1){
                die = true;
                if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed,0);
                }
            }else{
                 if (transform.position.x > col.transform.position.x){
                	mybody.velocity = new Vector2(speed / 2,0);
                }
                else{
                    mybody.velocity = new Vector2(-speed / 2,0);
                }
            }
        }
    }

    /// <summary>
    /// dinh follows whichever contact reports last in a step: a wall touched in the air sets it,
    /// and any other contact clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col) {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears the lock even while airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col) {
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
        }
       
    }
}
