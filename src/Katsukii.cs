/*
 * Runs the player's fighter from flags that Control39's button methods set. Left and Right set a
 * held direction and feed a double-press dash counter. The attack, rest and skill methods set
 * state flags that Update times out. Each frame Update advances the skill cooldowns that Control39
 * reads, applies held movement unless hurt, knocked down or stuck on a wall, and drains HealthPla
 * while a hurt state lasts. Trigger reactions match those of the AI fighter. Wall collisions raise
 * dinh, which freezes horizontal input while airborne.
 */
using UnityEngine.Networking;
using UnityEngine;

public class Katsukii : MonoBehaviour {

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
    public bool hoi;
    /// <summary>
    /// dinh is true while airborne against a collider tagged "wall", and it stops the
    /// held-direction movement.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// c counts direction presses. a times the 0.5 s window set by b, within which a second press
    /// triggers a dash.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;

    void Start() {
        
        t1 = 0; t2 =0 ; t3 =0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
	
	
	void Update() {
        // Cooldowns run three times as fast while resting. Unlike the AI, nothing here ends a rest
        // on a timer; only ThoiHoi, a hurt state or a new press changes hoi.
        t1+= Time.deltaTime;
        t2+= Time.deltaTime;
        t3+= Time.deltaTime;
        if(hoi){
           t1+=2*Time.deltaTime;
            t2+=2*Time.deltaTime;
            t3+=2*Time.deltaTime;}
        // chet is set only once Mau drops below zero, and no code here clears it.
        if(HealthPla.Mau < 0) {chet = true;}
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f, las);
    // R is applied after L, so if both flags are set the fighter moves right. Left and Right never
    // clear each other; only Thooi does.
    if(!hurt && !dinh && !die){
            if(L){mybody.velocity = new Vector2 (-speed,mybody.velocity.y);}
            if(R){mybody.velocity = new Vector2 (speed,mybody.velocity.y);}}
        if(ground) doubleJump = false;
        // An attack press keeps att true for MaxAttTimer seconds, after which the Animator is
        // released from the attack state.
        if(att){
            attTimer+=Time.deltaTime;
            if(attTimer > MaxAttTimer){
                attTimer = 0;att = false;
            }
        }
        // Example: the first press sets c to 1, and a counts to 0.5 s before c resets. If a second
        // press arrives first, c becomes 2, and the next Update sets 15 × speed (150 with speed
        // 10) in the held direction. That velocity lasts until the next frame's movement line
        // writes plain speed again.
        if(c==1){a+=Time.deltaTime;
        if(a>b){c = 0;a = 0;}}else
        if(c>=2){if(L){mybody.velocity = new Vector2 (-15*speed,mybody.velocity.y);}
            if(R){mybody.velocity = new Vector2 (15*speed,mybody.velocity.y);}
            a = 0;
            c = 0;
            }

        if(sk1){
            demSkil1+=Time.deltaTime;
            if(demSkil1>1.5f){
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }
        // Skill 2 freezes movement and jumping for 1 s and skill 3 for 2 s. Both then set the
        // fixed values speed 10 and jumpHigh 12.
        if(sk2){
            speed = 0; jumpHigh = 0;
            demSkil2+=Time.deltaTime;
            if(demSkil2>1f){
                speed = 10; jumpHigh = 12;
                demSkil2 = 0;sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }
        if(sk3){
            speed = 0; jumpHigh = 0;
            demSkil3+=Time.deltaTime;
            if(demSkil3>2f){
                speed = 10 ; jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }
        // Each hurt state drains health once per frame until its own timer passes hu1 or hu2.
        // Because both share the hurt flag, the first one to end clears it.
        if(hurt1){
            hoi = false;
            HealthPla.TruMau();
            ht1+= Time.deltaTime;
            if(ht1 > hu1){
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if(hurt2){
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2+= Time.deltaTime;
            if(ht2 > hu2){
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    private void Aniim(){ 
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
    /// Ignored during skill 3. Otherwise it turns the sprite left and marks Left as held. The press
    /// counts toward a dash only when not hurt, knocked down or defeated.
    /// </summary>
    public void Left(){
        if(!sk3){
        transform.localScale = new Vector3(-4.4f,4.4f,1);
        L = true;
        if(!hurt && !die && !chet){ 
            c+=1;} }    
    }
    public void Right(){
        if(!sk3){
        transform.localScale = new Vector3(4.4f,4.4f,1);
        R = true;
        if(!hurt && !die && !chet){ 
            c+=1;}} 
    }
    /// <summary>
    /// The button release clears both held directions and stops horizontal motion, keeping the
    /// vertical velocity.
    /// </summary>
    public void Thooi(){
        R = false; 
        L = false;
        mybody.velocity = new Vector2 (0,mybody.velocity.y);
    }
    public void HoiSkil(){
        hoi = true;
    }
    public void ThoiHoi(){
        hoi = false;
    }
    /// <summary>
    /// The second jump requires being airborne, so a jump from the ground does not use up
    /// doubleJump. Landing re-arms it in Update.
    /// </summary>
    public void JuMp(){
        if(ground){
            mybody.velocity= new Vector2(mybody.velocity.x,jumpHigh);}
        

        if(!ground && !doubleJump){
            mybody.velocity= new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump = true;
        }
        
    }
    /// <summary>
    /// Unlike the AI's per-frame attack, this nudges forward at a quarter of speed once per press.
    /// </summary>
    public void ATTACKK(){ 
        att = true;
        
          if (transform.localScale.x > 0){
            mybody.velocity = new Vector2(speed/4,mybody.velocity.y);} else{ mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
            }       
        
    }
    /// <summary>
    /// Skills exclude one another and need ground, no hurt and no rest. Skill1 itself does not
    /// compare t1 with max1; it only resets t1.
    /// </summary>
    public void Skill1(){
        if(!hurt && !sk3 && !sk2 && !hoi && ground){
            t1 = 0;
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
    /// Trigger hits set hurt1 (TruMau drain) or hurt2 (TruNhiuMau drain). For "danh", "da" and
    /// "cau", a 1-in-8 roll from Random.Range(1,9) decides between a full-speed knockdown and a
    /// half-speed push away from the collider. Only "danh" plays the AudioSource.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col){
        if(col.tag =="danh"){
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int n = Random.Range(1,9);
            if(n==1){
                die = true;
                if(transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2 (speed,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed,0);
                }
            }
            else if(transform.position.x > col.transform.position.x){
                     mybody.velocity = new Vector2 (speed/2,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed/2,0);
                }
        }
        if(col.tag =="da"){
            hurt = true;
            hurt1 = true;
            int m = Random.Range(1,9);
            if(m==1){
                die = true;
                if(transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2 (speed,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed,0);
                }
            }
            else if(transform.position.x > col.transform.position.x){
                     mybody.velocity = new Vector2 (speed/2,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed/2,0);
                }
        }
        if(col.tag =="cau"){
            hurt = true;
            hurt2 = true;
            int n = Random.Range(1,9);
            if(n==1){
                die = true;
                if(transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2 (speed,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed,0);
                }
            }
            else if(transform.position.x > col.transform.position.x){
                     mybody.velocity = new Vector2 (speed/2,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed/2,0);
                }
        }
        // These tags always knock down. "bay", "kik" and "pun" launch up and away, "len" launches
        // straight up and "xg" drives down, each scaled by jumpHigh.
        if(col.tag =="box"){
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag =="bay"){
            hurt = true;
            hurt1 = true;
            die = true;
              if(transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed,jumpHigh);}else{
                    mybody.velocity = new Vector2(-speed,jumpHigh);}
            }
        if(col.tag =="len"){
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0,jumpHigh*2);
        }
        if(col.tag =="xg"){
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0,-jumpHigh*2);
        }
        if(col.tag =="kik"){
            hurt = true;
            hurt2 = true;
            die = true;
            if(transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed,jumpHigh);
            }
        }
        if(col.tag =="pun"){
            hurt = true;
            hurt2 = true;
            die = true;
            if(transform.position.x > col.transform.position.x){
                mybody.velocity = new Vector2(speed*2,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2,jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while overlapping, so "box" and "giu" hold the hurt state open
    /// and "cau" re-rolls its knockdown each step.
    /// </summary>
    void OnTriggerStay2D (Collider2D col){
         if(col.tag =="box"){
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if(col.tag =="giu"){
            hurt = true;
            hurt1 = true;
        }
        if(col.tag =="cau"){
            hurt = true;
            hurt2 = true;
            int n = Random.Range(1,9);
            if(n==1){
                die = true;
                if(transform.position.x > col.transform.position.x){
                    mybody.velocity = new Vector2 (speed,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed,0);
                }
            }
            else if(transform.position.x > col.transform.position.x){
                     mybody.velocity = new Vector2 (speed/2,0);
                }
                else{
                     mybody.velocity = new Vector2 (-speed/2,0);
                }
        }
      
    }   
    /// <summary>
    /// Every staying collision writes dinh. When the fighter touches a wall and another collider at
    /// once, dinh ends up as whichever callback ran last in that step.
    /// </summary>
    void OnCollisionStay2D(Collision2D col){
        if(col.gameObject.tag== "wall" && !ground){
            dinh = true;
        } else {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall always frees horizontal input, even if the fighter is still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col){
        if(col.gameObject.tag == "wall"){
            dinh = false;
        }
    }
   

}
