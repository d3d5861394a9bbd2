/*
 * Runs a computer-controlled fighter that targets an object tagged "pla". Update keeps a valid
 * target index and advances the cooldown, rest and effect timers. After a 3-second start delay it
 * calls Movve, which rolls one random number per frame to choose walking, dashing, stopping,
 * jumping, resting or a skill. Facing follows the target through delayed coroutines, and a
 * linecast between two points triggers attacks. Skill timing, the hurt drain through HealthEne,
 * trigger reactions and Animator updates match Gonn's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GonnE : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the chosen one.
    /// </summary>
    public GameObject[] plaa;
    public float speed ;
    public float jumpHigh ;
   	private bool R ;
   	private bool L ;
    public bool ground;
    public bool doubleJump;
    public Transform ce ;
    public LayerMask las ;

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
    /// Start-up clock. Movve is not called until it passes 3 seconds, and it stops counting there.
    /// </summary>
    public float demm;

    public bool hoi;
    /// <summary>
    /// Random length of the current rest; Hoii counts the time already spent in it.
    /// </summary>
    private float hho;
    public float Hoii;
    /// <summary>
    /// Endpoints of the attack sight line. Any collider on the mas layers between them sets
    /// sightAtt.
    /// </summary>
    public Transform stat;
	public Transform attt;
	public bool sightAtt;
	public LayerMask mas;
    /// <summary>
    /// tele blocks another dash until a exceeds b, that is 1.5 seconds.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;
    private int m;
    void Start() {
        demm = 0f;
        // Random.Range with int bounds excludes the upper bound, so with three targets m is 0, 1
        // or 2.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }else {
            m = 0;
        }
		t1 = 0;
		t2 = 0;
		t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update() {
        // A destroyed target compares equal to null in Unity, so this searches again and picks a
        // new target. With no targets the search repeats every frame and m stays 0.
        if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            } else {
                m = 0;
            }
        }
		t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // A rest ends after hho seconds. Meanwhile the cooldowns grow at three times the normal
        // rate, and any other time Hoii stays at zero.
        if (hoi)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }else{
            Hoii = 0;
        }
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
            Aniim ();
        // Unlike Gonn, a health of exactly zero already sets chet.
        if (HealthEne.Mau <= 0)
        {
            
		    chet = true;
        }
        // Random actions pause during hurt, knockdown, death, skill 2 or 3, rest, and the first 3
        // seconds.
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
       
        // A new coroutine starts every frame, and each one sets the scale after 0.5 seconds, so
        // facing lags the target's side by half a second. With no targets no coroutine starts.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x){
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0){
            StartCoroutine(XOOay2());
        }
       
		if (ground)
        {
            doubleJump = false;
        }
        // The sight line is cast again only when not hurt and no skill runs; otherwise sightAtt
        // keeps its last value.
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
            // While the target is in sight, the fighter attacks every frame, lunging at speed/4
            // and ending any rest.
            if (sightAtt)
            {
                Attackk();
                hoi = false;
            }else{
                att = false;
            }
        // Dash cooldown that Movve checks before another 5× dash.
        if (tele)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
            // Skill 1 runs for just over 1.5 seconds.
            if (sk1)
            {
                demSkil1 += Time.deltaTime;
                if (demSkil1 > 1.5f)
                {
                    demSkil1 = 0;
                    sk1 = false;
                }
            }
            else
            {
                demSkil1 = 0;
            }
            // Skill 2 holds speed and jumpHigh at zero for 1.5 seconds, then restores the fixed
            // values 10 and 12; skill 3 below does the same for 3 seconds.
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
            }
            else
            {
                demSkil2 = 0;
            }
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

            }
            else
            {
                demSkil3 = 0;
            }
            // Drains HealthEne once per frame for hu1 seconds. Clearing hurt here also lifts the
            // lock even if hurt2 is still running.
            if (hurt1)
            {

                hoi = false;
                HealthEne.TruMau();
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
                HealthEne.TruNhiuMau();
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
    /// Turns left after 0.5 seconds when the target is to the left. sk3 is checked before the wait,
    /// so a skill 3 started during the wait does not stop the turn.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    /// <summary>
    /// Mirror of XOOay1, turning right with scale 4.4.
    /// </summary>
    IEnumerator XOOay2()
    {
        if (!sk3)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }
    /// <summary>
    /// Same Animator parameters as Gonn, including absolute horizontal speed.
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
    /// Random.Range(1,100) yields 1 to 99. Each frame walking has a 10-in-99 chance, a dash 11 in
    /// 99 when tele is clear, and a stop 4 in 99 on the ground; a jump, a rest or each skill has 1
    /// in 99, and a skill also needs its t to reach its max. Because the roll happens per frame,
    /// action rates rise with the frame rate.
    /// </summary>
    void Movve()
    { 
        int e = Random.Range(1, 100);
        if (!hurt)
        {
          
            if (e >= 1 && e <= 10)
            {
                // Walks in the facing direction set by the XOOay coroutines.
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
             }
            if (e >= 50 && e <= 60 && !tele)
            {
                if (transform.localScale.x > 0)
                {
                    // At speed 10 this dash is 50 units per second, and tele then holds off the
                    // next one for 1.5 seconds.
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }else {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (e > 10 && e < 15 && ground)
            {
               
                mybody.velocity = new Vector2( 0, mybody.velocity.y);
            }
            if (e == 80) {
                
                Jumpp();
            }
            if (e == 83 && !att){
                HoiSkil();
            }
            if (e == 20 && t1 >= max1)
            {
                // Horizontal motion is zeroed even if Skill1 then declines to start.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                
                Skill1();
            }
            if (e == 30 && t2 >= max2)
            {
                
                Skill2();
            }
            if (e == 40 && t3 >= max3)
            {
                
                Skill3();
            }
        }

    }
    public void HoiSkil(){
        // The float overload draws the rest length between 1 and 3.5 seconds.
        hho = Random.Range(1f,3.5f);
        hoi = true;
    }
    
    /// <summary>
    /// On the ground both branches run, giving the same jump and setting doubleJump, which Update
    /// clears while grounded. In the air, one more jump is allowed.
    /// </summary>
    public void Jumpp(){
        if (ground)
        {
             mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity =  new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
        
    }

    /// <summary>
    /// Lunges a quarter of speed in the facing direction.
    /// </summary>
    public void Attackk(){
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
     /// <summary>
     /// Same start conditions as Gonn's skills; Movve adds the cooldown check before calling.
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
    /// Same tag reactions as Gonn: "danh", "da" and "cau" have a 1-in-8 full-speed knockdown,
    /// otherwise a half-speed push away from the collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "danh"){
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int gon = Random.Range(1, 9);
            if (gon == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }else{
                    mybody.velocity = new Vector2(-speed , 0);
                }
            }else{
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "da"){
            hurt = true;
            hurt1 = true;
            int gon = Random.Range(1, 9);
            if (gon == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }else{
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }else{
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
           
        }
        if (col.tag == "cau"){
            hurt = true;
            hurt2 = true;
            int gon = Random.Range(1, 9);
            if (gon == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }else{
                    mybody.velocity = new Vector2(-speed , 0);
                }
            }else{
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed /2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed /2, 0);
                }
            }
           
        }
        if (col.tag == "box"){
            hurt = true;
            hurt2 = true;
            die = true;
        }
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
    /// Runs each physics step while overlapping, so "box" and "giu" keep the hurt flags set and
    /// "cau" rolls its knockdown again each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col){
        if (col.tag == "box")
        {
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
            int gon = Random.Range(1, 9);
            if (gon == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed , 0);
                }else{
                    mybody.velocity = new Vector2(-speed , 0);
                }
            }else{
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed /2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
           

         }
    }
   
}
