/*
 * Drives a computer-controlled fighter that has the same state flags and trigger reactions as
 * Katsukii. It picks a random object tagged "ene" as its target and turns to face it with a
 * half-second lag. Each frame it rolls a random number to walk, dash, stop, jump, rest or use a
 * skill. It attacks whenever a linecast from stat to attt hits the mas layers. Tagged trigger
 * colliders start hurt states with knockback, and these states drain the shared HealthPla every
 * frame until they time out. All timers are advanced in Update, and Aniim copies the flags into
 * the Animator each frame.
 */
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GonnP : MonoBehaviour
{
    private Rigidbody2D mybody;

    private Animator myanim;

    /// <summary>
    /// Holds the objects tagged "ene"; m indexes the one currently used as the target.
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

    /// <summary>
    /// t1 to t3 are skill cooldown counters. Movve allows skill n only once tn reaches maxn, and
    /// Skill1 to Skill3 reset their counter to 0.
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
    /// hu1 and hu2 set how long the hurt1 and hurt2 states last; ht1 and ht2 count time toward
    /// them.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    public bool die;
    public bool chet;
    /// <summary>
    /// demm is a start-up delay. It counts up from 0 and stops once it reaches 3, and Movve runs
    /// only while it is above 3, so the fighter stands still for about its first three seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// While hoi is true, Hoii counts toward hho, a random length set by HoiSkil, and the skill
    /// cooldowns run three times as fast.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// After a dash, tele stays true until a passes b (1.5 s), which blocks another dash.
    /// </summary>
    public bool tele;
    private float a;
    private float b=1.5f;
    private int m;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // The int overload of Random.Range excludes its upper bound, so m lands between 0 and
        // plaa.Length - 1.
        if(plaa.Length>1){m=Random.Range(0,plaa.Length);}else{m=0;}
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }

   
    void Update()
    {
        // Searches again when there are no targets or the current one has been destroyed. Unity's
        // == reports a destroyed object as null, so a defeated target triggers a fresh random
        // pick.
        if(plaa.Length==0 || (plaa.Length>0 && plaa[m]==null)){
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if(plaa.Length>1){m=Random.Range(0,plaa.Length);}else{m=0;}}
    // Cooldowns grow by deltaTime and by a further 2 × deltaTime while resting. Example: a 0.1 s
    // frame with hoi true adds 0.3 to each counter. Hoii returns to 0 whenever hoi is off, so each
    // rest starts from zero.
    t1+= Time.deltaTime;
    t2+=Time.deltaTime;
    t3+= Time.deltaTime;
    if(hoi){Hoii+=Time.deltaTime;if(Hoii>=hho){hoi = false;Hoii=0;}
    t1+=2*Time.deltaTime;
    t2+=2*Time.deltaTime;
    t3+=2*Time.deltaTime;}else{Hoii =0;}
    if(demm<3){demm+=Time.deltaTime;}
        Aniim();
        // Once HealthPla.Mau is zero or less, chet latches true. Nothing in this class sets it
        // back, and it also blocks Movve.
        if(HealthPla.Mau <= 0) {chet = true;}

       
        // AI movement runs only after the start-up delay, and only while not hurt, knocked down,
        // defeated, in skill 2 or 3, or resting.
        if(!hurt && demm>3 && !chet && !die && !sk3 && !sk2 && !hoi){
            Movve();
        }
      
        // The fighter counts as grounded when a 0.1-radius circle at ce overlaps any layer in las.
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f, las);
        

        // A flip coroutine starts every frame while a target exists, and each one applies its scale
        // 0.5 s later. Facing therefore trails the target's side by half a second.
        if(plaa.Length>0){
        if(transform.position.x > plaa[m].transform.position.x){
            StartCoroutine(XOOay1());}else{
        StartCoroutine(XOOay2());}}
      
        if(ground) doubleJump = false;
      
        // The sight check is refreshed only outside hurt and skill states. Otherwise sightAtt
        // keeps its last value, so an attack in progress can continue through them.
        if(!hurt && !sk1 && !sk2 && !sk3){
        Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);}
        // Seeing an opponent cancels resting, and losing sight clears att so the Animator leaves
        // the attack state.
        if(sightAtt){
            Attackk();
            hoi = false;
        }else{
            att = false;
        }

        if(tele){a+=Time.deltaTime;
        if(a>b){tele = false;a = 0;}}

        if(sk1){
            demSkil1+=Time.deltaTime;
            if(demSkil1>1.5f){
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }
        // Skill 2 pins speed and jumpHigh to 0 for 1.5 s. When it ends they are set to the fixed
        // values 10 and 12, whatever they were before.
        if(sk2){
            speed = 0;
            jumpHigh = 0;
            demSkil2+=Time.deltaTime;
            if(demSkil2>1.5f){
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }
        // Skill 3 works the same way but lasts 3 s. The flip coroutines also skip it, so facing is
        // locked while it runs.
        if(sk3){
            speed = 0;
            jumpHigh = 0;
            demSkil3+=Time.deltaTime;
            if(demSkil3>3f){
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }
        // HealthPla.TruMau is called once every frame for as long as hurt1 lasts. When ht1 passes
        // hu1, the hurt flag and the knockdown flag die are both cleared.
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
        // This mirrors hurt1 but uses TruNhiuMau and hu2. Both states share the single hurt flag,
        // so whichever state ends first clears it.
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

    /// <summary>
    /// sk3 is checked only when the coroutine starts, before the 0.5 s wait. A flip that is already
    /// pending still lands if skill 3 begins during the wait. A negative x scale faces the fighter
    /// left.
    /// </summary>
    IEnumerator XOOay1(){if(!sk3){
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-4.4f,4.4f,1);}
    }
    IEnumerator XOOay2(){if(!sk3){
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(4.4f,4.4f,1);}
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
        // The speed parameter is the absolute horizontal velocity, so walking left and right look
        // the same to the Animator.
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
    }
    private void Movve(){
        // n is an int from 1 to 99, drawn fresh every frame, so each branch fires with a per-frame
        // chance. Example: 1–10 walks forward (10/99), 11–14 stops if grounded, 50–60 dashes at
        // five times speed unless tele is set, 80 jumps, 83 rests, and 20/30/40 try skills 1/2/3
        // when their cooldowns are ready.
        int n = Random.Range(1,100);
        
        if(!hurt){
        if( n>=1 && n<=10){
            
        if(transform.localScale.x > 0){
        mybody.velocity = new Vector2 (speed,mybody.velocity.y);}
        else
        {mybody.velocity = new Vector2 (-speed,mybody.velocity.y);}
        }
        if( n>=50 && n<=60 && tele==false){if(transform.localScale.x > 0){
        mybody.velocity = new Vector2 (speed*5,mybody.velocity.y);}
        else
        {mybody.velocity = new Vector2 (-speed*5,mybody.velocity.y);}
        tele = true;}
        if(n>10 && n<15 && ground){
            mybody.velocity = new Vector2 (0,mybody.velocity.y);
        }
        if(n==80){
            Jumpp();
        }
        if(n==83 && att==false){
            HoiSkil();
        }
        // Horizontal velocity is cleared before skill 1 starts. Skill1 can still refuse to start,
        // for example when airborne, and the stop applies anyway.
        if(n==20 && t1>=max1){
      mybody.velocity = new Vector2(0,mybody.velocity.y);
        Skill1();
        }
        if(n==30 && t2>=max2){
            Skill2();
        }
        if(n==40 && t3 >= max3){
            Skill3();
        }
        }
    }
    public void HoiSkil(){
        // The float overload of Random.Range gives a rest length from 1 to 3.5 seconds.
        hho = Random.Range(1f,3.5f);
        hoi = true;
    }
    /// <summary>
    /// Both branches can run in one call. On the ground the second one also sets doubleJump, which
    /// Update clears again while grounded. In the air only the second branch lifts, and only once
    /// until the fighter lands.
    /// </summary>
    public void Jumpp(){
        if(ground){
            mybody.velocity= new Vector2(mybody.velocity.x,jumpHigh);}
     

        if(!doubleJump){
            mybody.velocity= new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump = true;
        }
        
    }
    /// <summary>
    /// Update calls this every frame while sightAtt holds. Each call pushes the fighter forward at
    /// a quarter of speed in the direction it faces, and the vertical velocity is kept.
    /// </summary>
    public void Attackk(){
        att = true;
        
          if (transform.localScale.x > 0){
            mybody.velocity = new Vector2(speed/4,mybody.velocity.y);} else{ 
                mybody.velocity = new Vector2(-speed/4,mybody.velocity.y);
            }
        
    }
    /// <summary>
    /// The three skills exclude one another and require ground, no hurt and no rest. They do not
    /// check the cooldowns themselves; Movve does that before calling them.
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
    /// A trigger's tag sets the hit type. hurt1 hits drain through TruMau and hurt2 hits through
    /// TruNhiuMau. Knockback always points away from the collider's x position.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col){
        if(col.tag =="danh"){
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // For "danh", "da" and "cau", a roll of 1 to 8 gives a 1-in-8 knockdown: die is set
            // and the push is full speed. Otherwise the push is half speed. The vertical velocity
            // is zeroed either way.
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
         // "box", "bay", "len", "xg", "kik" and "pun" always knock down. "bay" and "kik" launch up
         // and away, "pun" does so at double speed, "len" launches straight up at twice jumpHigh
         // and "xg" drives straight down.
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
    /// These run on every physics step while the overlap lasts. "box" and "giu" keep the hurt state
    /// from ending, and "cau" repeats its 1-in-8 knockdown roll and knockback each step.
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
}
