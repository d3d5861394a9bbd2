/*
 * Runs the AI fighter that targets objects tagged "ene" and draws health from HealthPla's static
 * members. Update re-acquires a lost target, advances cooldowns and timed states, and feeds the
 * Animator. When nothing blocks it, Update calls Movve, which rolls a random action each frame.
 * Trigger callbacks set hurt, die and knockback velocity, which Update times out through hu1 and
 * hu2. Skills, hoi, hurt and attack flags gate each other, and every mover writes Rigidbody2D
 * velocity directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiooP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Objects tagged "ene"; m picks which one this fighter faces.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;

    /// <summary>
    /// ground is written once per Update from an overlap circle at ce; Jumpp and the skills read
    /// it.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Run time of each active skill; it is reset to 0 whenever that skill is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started; hoi speeds them up, and Movve compares them with
    /// max1..max3.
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
    /// Seconds that a hurt1 or hurt2 state lasts before Update clears it; ht1 and ht2 track
    /// progress.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    public bool die;
    public bool chet;
    /// <summary>
    /// Spawn delay counter: Movve waits until more than 3 s have passed.
    /// </summary>
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Random duration chosen by HoiSkil.
    /// </summary>
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    public bool tele;
    private float a;
    /// <summary>
    /// A dash sets tele, and it clears after more than 1.5 s, limiting how often Movve can dash.
    /// </summary>
    private float b=1.5f;

    private int m;
    void Start()
    {
        demm=0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if(plaa.Length>1){
            // The upper bound is exclusive, so every index from 0 to Length-1 can be chosen.
            m = Random.Range(0, plaa.Length);
        }
        else{
            m=0;
        }
        t1=0;
        t2=0;
        t3=0;
        mybody=GetComponent<Rigidbody2D>();
        myanim=GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed target compares equal to null in Unity, which forces a fresh search and a
        // new random pick.
        if((plaa.Length==0)||(plaa.Length>0&&plaa[m]==null)){
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if(plaa.Length>1){
                m = Random.Range(0, plaa.Length);
            }
            else{
                m=0;
            }
        }

        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;

        // During hoi each timer advances three times as fast, e.g. 1.5 s of hoi adds 4.5 s.
        if(hoi==true){
            Hoii+=Time.deltaTime; 
            if(Hoii>=hho){
               hoi=false;
               Hoii=0; 
            }
                t1+=2*Time.deltaTime;
                t2+=2*Time.deltaTime;
                t3+=2*Time.deltaTime;

        }
        else{
            Hoii=0;
        }

        if(demm<3){
            demm+=Time.deltaTime;
        }
        
        Aniim();

        // chet stays true once set here, which permanently blocks Movve.
        if(HealthPla.Mau<=0){
            chet=true;
        }

        // Any active state, or the first three seconds after Start, suppresses random actions.
        if(hurt==false&&demm>3&&chet==false&&die==false&&sk1==false&&sk2==false&&sk3==false&&hoi==false){
            Movve();
        }

        //xoay
        ground=Physics2D.OverlapCircle(ce.transform.position,0.1f,las);
        // A new delayed flip starts each frame, so facing settles on the target's side half a
        // second later. No coroutine starts when there is no target.
        if(plaa.Length>0&&transform.position.x>plaa[m].transform.position.x){
            StartCoroutine(XOOay1());
        }
        else if(plaa.Length>0){
            StartCoroutine(XOOay2());
        }



        //set ground
        
        if(ground==true){
            doubleJump=false;
        }

        // Hurt or an active skill freezes sightAtt at its last value.
        if(hurt==false&&sk1==false&&sk2==false&&sk3==false){
            Debug.DrawLine(stat.transform.position,
            attt.transform.position,Color.red);
            sightAtt=(Physics2D.Linecast(stat.transform.position,
            attt.transform.position,mas));
        }
        // Attackk
        if(sightAtt==true){
            // Attacking overrides hoi on every frame the line hits something.
            Attackk();
            hoi=false;
        }
        else{
            att=false;
        }
        if(tele==true){
            a+=Time.deltaTime;
            if(a>b){
                tele=false;
                a=0;
            }
        }

        if(sk1==true){
            jumpHigh=0;
            demSkil1+=Time.deltaTime;
            if(demSkil1>1){
                // After the skill, jumpHigh becomes 12 regardless of its earlier value.
                jumpHigh=12;
                demSkil1=0;
                sk1=false;
            }
        }
        else{
            demSkil1=0;
            
        }
        if(sk2==true){
            // speed stays 0 for over 2 s, then becomes a fixed 10, which scales every later move
            // and knockback.
            speed=0;
            jumpHigh=0;
            demSkil2+=Time.deltaTime;
            if(demSkil2>2){
                demSkil2=0;
                speed=10;
                jumpHigh=12;
                sk2=false;

            }
        }
        else{
            demSkil2=0;
            
        }
         if(sk3==true){
            jumpHigh=0;
            demSkil3+=Time.deltaTime;
            // sk3 is the shortest lock, ending after more than 0.5 s.
            if(demSkil3>0.5f){
                jumpHigh=12;
                demSkil3=0;
                sk3=false;

            }
        }
        else{
            demSkil3=0;
            
        }
        
        //mau
        if(hurt1==true){
            hoi=false;
            // HealthPla.TruMau is called every frame while hurt1 holds, so total drain grows with
            // frame rate.
            HealthPla.TruMau();
            ht1+=Time.deltaTime;
            if(ht1>hu1){
                die=false;
                ht1=0;
                hurt=false;
                hurt1=false; 
            }
        }
         if(hurt2==true){
            hoi=false;
            HealthPla.TruNhiuMau();
            ht2+=Time.deltaTime;
            // Expiry clears hurt and die for both kinds of hit, not only hurt2.
            if(ht2>hu2){
                die=false;
                ht2=0;
                hurt=false;
                hurt2=false;

            }
        }
        
    }

    IEnumerator XOOay1(){
          if(sk2==false){
            yield return new WaitForSeconds(.5f);
            transform.localScale=new Vector3(-4.4f,4.4f,1);
            }
    }

    /// <summary>
    /// Positive x scale means facing +x for the velocity code.
    /// </summary>
    IEnumerator XOOay2(){      
         if(sk2==false){
            yield return new WaitForSeconds(.5f);
            transform.localScale=new Vector3(4.4f,4.4f,1);
           } 
           

    }
    /// <summary>
    /// Flags are sent before Update changes them, so the Animator lags one frame behind.
    /// </summary>
    void Aniim(){
        myanim.SetBool("ground",ground);
        myanim.SetBool("att",att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2",sk2);
        myanim.SetBool("skil3",sk3);
        myanim.SetFloat("speed",Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hurt",hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet",chet);
    }
    /// <summary>
    /// Rolls 1..99 once per frame with no overlap between branches. 1-10 walks, 11-14 stops on
    /// ground, 20/30/40 try skills, 50-60 dashes, 80 jumps and 83 starts hoi.
    /// </summary>
    void Movve(){
        int j = Random.Range(1, 100);
        if(hurt==false){
            if(j>=1&&j<=10){
            if(transform.localScale.x>0){
            mybody.velocity=new Vector2(speed,mybody.velocity.y);
            }
            else{
                mybody.velocity=new Vector2(-speed,mybody.velocity.y);
            }  
            }
            
            if(j>=50&&j<=60&&tele==false){
            if(transform.localScale.x>0){
            // Dash is five times speed, e.g. 40 when speed is 8; tele then blocks further dashes.
            mybody.velocity=new Vector2(5*speed,mybody.velocity.y);
            }
            else{
                mybody.velocity=new Vector2(-5*speed,mybody.velocity.y);
            }
            tele=true; 
            }

            if(j>10&&j<15&&ground==true){
                mybody.velocity=new Vector2(0,mybody.velocity.y);
            }

            if(j==80){
                Jumpp();
            }
            if(j==83&&att==false){
                HoiSkil();
            }
            if(j==20&&t1>=max1){
                // The stop happens even if Skill1's guard then fails.
                mybody.velocity=new Vector2(0,mybody.velocity.y);
                Skill1();
            }
            if(j==30&&t2>=max2){
                Skill2();
            }
            if(j==40&&t3>=max3){
                Skill3();
            }
        }
    }

    public void HoiSkil(){
        // Draws a float between 1 and 3.5, both ends included.
        hho=Random.Range(1, 3.5f);
        hoi=true;
    }

    /// <summary>
    /// Taking off from the ground also spends doubleJump, and it comes back only on a grounded
    /// frame.
    /// </summary>
    public void Jumpp(){
        if(ground==true){
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
        }
        if(doubleJump==false){
            mybody.velocity=new Vector2(mybody.velocity.x,jumpHigh);
            doubleJump=true;
        }
    }

    /// <summary>
    /// A quarter of speed toward the facing side, e.g. 2 for speed 8.
    /// </summary>
    public void Attackk(){
        att=true;
        if(transform.localScale.x>0){
            mybody.velocity=new Vector2(speed/4,mybody.velocity.y);
        }
        else{
            mybody.velocity=new Vector2(-speed/4,mybody.velocity.y);
        }
    }

    public void Skill1(){
        // Same guard for all three skills: no hurt, no other skill, no hoi, grounded.
        if(hurt==false&&sk3==false&&sk2==false&&hoi==false&&ground==true){
             t1=0;
             sk1=true; 
        }
    }
    public void Skill2(){
        if(hurt==false&&sk3==false&&sk1==false&&hoi==false&&ground==true){
             t2=0;
             sk2=true;
        }
    }
    public void Skill3(){
        if(hurt==false&&sk1==false&&sk2==false&&hoi==false&&ground==true){
            t3=0;
            sk3=true;
        }
    }

    /// <summary>
    /// Each tag applies its own hurt kind and push. Horizontal push is away from the collider's x
    /// position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag=="danh"){
            GetComponent<AudioSource>().Play();
            hurt=true;
            hurt1=true;
            // Values 1..8, so a knockdown with full-speed push has a 1-in-8 chance; otherwise the
            // push is half speed with no vertical motion.
            int j = Random.Range(1,9);
            if(j==1){
                die=true;
                if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed,0);             
                }
                else{
                mybody.velocity=new Vector2(-speed,0);          
                }
            }
            else if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed/2,0);
            }
            else{
                mybody.velocity=new Vector2(-speed/2,0);
            }
            
        }
        if(col.tag=="da"){
            hurt=true;
            hurt1=true;
            int k = Random.Range(1,9);
            if(k==1){
                die=true;
                if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed,0);             
                }
                else{
                mybody.velocity=new Vector2(-speed,0);          
                }
            }
            else if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed/2,0);
            }
            else{
                mybody.velocity=new Vector2(-speed/2,0);
            }

        }
        if(col.tag=="cau"){
            hurt=true;
            hurt2=true;
            int j = Random.Range(1,9);
            if(j==1){
                die=true;
                if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed,0);             
                }
                else{
                mybody.velocity=new Vector2(-speed,0);          
                }
            }
            else if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed/2,0);
            }
            else{
                mybody.velocity=new Vector2(-speed/2,0);
            }
            
        }
        // Knockdown only, with no change to velocity.
        if(col.tag=="box"){
            hurt=true;
            hurt2=true;
            die=true;           
        }
        if(col.tag=="bay"){
            hurt=true;
            hurt1=true;
            die=true;
            
            if(transform.position.x>col.transform.position.x){
            // Upward part is jumpHigh, so a skill in progress cancels the lift.
            mybody.velocity=new Vector2(speed,jumpHigh); 
                      
            }
            else{
            mybody.velocity=new Vector2(-speed,jumpHigh); 
                          
            }
        }
        if(col.tag=="len"){
            hurt=true;
            hurt2=true;
            die=true; 
            // Twice jumpHigh upward; "xg" uses the same magnitude downward.
            mybody.velocity=new Vector2(0,jumpHigh*2); 

        }
         if(col.tag=="xg"){
            hurt=true;
            hurt2=true;
            die=true; 
            mybody.velocity=new Vector2(0,-jumpHigh*2); 

        }
        if(col.tag=="kik"){
            hurt=true;
            hurt2=true;
            die=true; 
            if(transform.position.x>col.transform.position.x){
            mybody.velocity=new Vector2(speed,jumpHigh); 
                      
            }
            else{
            mybody.velocity=new Vector2(-speed,jumpHigh);              
            }
        } 
        if(col.tag=="pun"){
            hurt=true;
            hurt2=true;
            die=true; 
            if(transform.position.x>col.transform.position.x){
            // Double sideways speed with jumpHigh lift.
            mybody.velocity=new Vector2(speed*2,jumpHigh); 
                      
            }
            else{
            mybody.velocity=new Vector2(-speed*2,jumpHigh);              
            }
        }
    }
    /// <summary>
    /// Called every physics step during overlap. "box" and "giu" keep their flags set, and "cau"
    /// repeats its roll and push each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if(col.tag=="box"){
            hurt=true;
            hurt2=true;
            die=true;
        }
        if(col.tag=="giu"){
            hurt=true;
            hurt1=true;
        }
        if(col.tag=="cau"){
            hurt=true;
            hurt2=true;
            int j = Random.Range(1,9);
            if(j==1){
                die=true;
                if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed,0);             
                }
                else{
                mybody.velocity=new Vector2(-speed,0);          
                }
            }
            else if(transform.position.x>col.transform.position.x){
                mybody.velocity=new Vector2(speed/2,0);
            }
            else{
                mybody.velocity=new Vector2(-speed/2,0);
            }
            
        }
    }
}
