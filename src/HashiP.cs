/*
 * Drives a computer-controlled fighter. Each frame it picks a new random target from the objects
 * tagged "ene" whenever the current one is gone, advances its cooldown and state timers, chooses a
 * random action in Movve, and sends its state flags to the Animator through Aniim. Combat state
 * lives in public flags (hurt, die, chet, att, sk1–sk3, hoi, SS). Update, the skill methods and
 * the trigger callbacks all read and write these flags, so a flag set by a trigger takes effect on
 * the next Update. Hits set hurt together with hurt1 or hurt2 and a knockback velocity. Update
 * then calls HealthPla every frame until the matching timer runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HashiP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets, and m indexes the current one. The array is rebuilt in Start, and again
    /// whenever it is empty or the chosen entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;
    /// <summary>
    /// With zero or one candidate this is 0, so code that reads plaa[m] checks plaa.Length &gt; 0
    /// first.
    /// </summary>
    private int m;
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
    /// <summary>
    /// Set once St passes 1.5 s. While it is set, Skill3 runs in a 10-second mode with random
    /// attacks. It clears only after HetS exceeds 10 s with hoi and all three skills off.
    /// </summary>
    public bool SS;

    public bool sk1;
    public bool sk2;
    public bool sk3;

    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Grows only while hoi is set and is zeroed on every frame hoi is false. So SS needs one
    /// unbroken hoi longer than 1.5 s, which requires HoiSkil to draw hho above 1.5.
    /// </summary>
    public float St;
    public float HetS;
    /// <summary>
    /// Cooldown clocks for Skill1–Skill3, reset to 0 when a skill starts. Movve only fires a skill
    /// whose clock has reached max1, max2 or max3.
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
    /// How long hurt1 stays set (hu2 does the same for hurt2), counted by ht1 and ht2 in Update.
    /// </summary>
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Seconds since Start, stopped near 3. Movve is held off until this passes 3.
    /// </summary>
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// Length of the current hoi, drawn by HoiSkil.
    /// </summary>
    private float hho;

    public Transform stat;
    public Transform attt;
    /// <summary>
    /// Result of the linecast from stat to attt against mas. It keeps its last value while hurt or
    /// a skill is active, because the cast is skipped then.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Set by the dash in Movve. It blocks another dash until a exceeds b, which is 1.5 s.
    /// </summary>
    public bool tele;
    private float a;
    private float b=1.5f;
    
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1){
            // Random.Range with int bounds excludes the upper bound, so m is always a valid index
            // from 0 to Length-1.
            m = Random.Range(0, plaa.Length);
            }
        else{
            m=0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity treats a destroyed object as equal to null, so a killed target triggers a fresh
        // search. The Length > 0 test keeps plaa[m] from being read on an empty array.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null){
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1){
                m = Random.Range(0, plaa.Length);
                }
            else{
                m=0;
            }    
        }
        // While hoi is set, the extra 2×deltaTime added below makes these clocks run three times
        // as fast.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Example: if hho is drawn as 2.4, St grows for about 2.4 s and SS turns on after 1.5 s.
        // If hho is 1.2, hoi ends first and St is reset to 0.
        if(St > 1.5f){
            SS = true;
        }
        if(SS == true){
            HetS += Time.deltaTime;
            // Past 10 s, SS still waits until hoi and every skill are off, so an active skill
            // postpones the reset.
            if(HetS > 10f){
                if(hoi == false && sk1 == false && sk2 == false && sk3 == false){
                    SS=false;
                    HetS = 0f;
                }
            }
        }
        if(hoi==true){
            Hoii += Time.deltaTime;
            if(Hoii >= hho){
                hoi = false;
                Hoii = 0f;
            }
            // HetS is held at 0 while hoi runs, so the 10-second SS window only starts once hoi
            // ends.
            HetS = 0f;
            St += Time.deltaTime;
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else{
            Hoii = 0f;
            St = 0f;
        }
        if (demm < 3f){
            demm += Time.deltaTime;
        }
        Aniim();
        // This class never clears chet once it is set, and the gate below then stops calling
        // Movve.
        if (HealthPla.Mau <= 0f){
            chet = true;
        }
        // Movve runs only after the 3-second delay and only while the fighter is not hurt, down,
        // out, in hoi, or in Skill1 or Skill2. Skill3 does not block it.
        if(hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && hoi==false){
            Movve();
        }
        // The ground check comes after Movve, so Jumpp and Skill1 see last frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Every frame this starts a coroutine that sets the facing half a second later, so turning
        // toward the target lags by 0.5 s. Movve and Attackk treat positive x scale as facing +x.
        if (plaa.Length > 0){
        if (transform.position.x > plaa[m].transform.position.x){
            StartCoroutine(XOOay1());
            }
        else{
            StartCoroutine(XOOay2());
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // The line of sight is recast only when the fighter is not hurt and not in a skill.
        if(hurt==false && sk1==false && sk2==false && sk3==false){
            Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt = Physics2D.Linecast(stat.transform.position,attt.transform.position, mas);
        }
        // A hit on the linecast starts an attack lunge and cancels hoi. Otherwise att clears, so
        // att lasts only while the line keeps hitting.
        if(sightAtt == true){
            Attackk();
            hoi=false;
        }
        else{
            att=false;
        }
        // Dash cooldown: after 1.5 s tele clears and Movve may dash again.
        if(tele == true){
            a += Time.deltaTime;
            if(a > b){
                tele = false;
                a = 0f;
            }
        }
        
        // Skill1 lasts just over 1 s and Skill2 just over 2 s. Their counters are zeroed while the
        // skill is off, so each use starts from 0.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 2f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if(sk3 == true)
        {
            demSkil3 += Time.deltaTime;
            // Without SS, Skill3 ends after just over 1 s.
            if(SS == false){
                if (demSkil3 > 1f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
            }
            
            else{
                // In SS mode jumpHigh is 0, so Jumpp adds no height. Random.Range(1, 10) returns
                // 1..9, so sK == 3 gives a 1-in-9 chance per frame of an extra Attackk unless
                // Skill1 or Skill2 is running. After 10 s, jumpHigh is set to 12 and the skill
                // ends.
                jumpHigh=0;
                int sK = Random.Range(1, 10);
                if(sK ==3 && sk1 == false && sk2 == false)
                {
                        Attackk();  
                }
                if (demSkil3 > 10f)
                {
                    jumpHigh=12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else{
            demSkil3 = 0;
        }
        // While hurt1 is set, HealthPla.TruMau is called every frame, not once per hit, until ht1
        // exceeds hu1. Then hurt, hurt1 and die clear. hurt2 works the same way with TruNhiuMau
        // and hu2. Both also cancel hoi.
        if (hurt1 == true)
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
        if (hurt2 == true)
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
    /// Turns the fighter to face -x after 0.5 s. XOOay2 turns it to +x. The scale magnitude is
    /// fixed at 3.
    /// </summary>
    IEnumerator XOOay1(){
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2(){
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }

    /// <summary>
    /// Runs before this frame's ground check, so "ground" is one frame old. "speed" gets the
    /// absolute horizontal velocity.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("SS", SS);
    }

    /// <summary>
    /// Draws one integer from 1 to 149 per call and maps it to an action. 1–10 walks forward, about
    /// 7% per frame. 11–14 stops the fighter if grounded. 50–60 dashes at five times speed when
    /// tele is off. 80 jumps. 83 starts hoi if not attacking. 20, 30 and 40 start Skill1–3 when
    /// that cooldown is ready. Other values leave velocity alone. Example: speed 4 gives a dash of
    /// 20 toward the facing side.
    /// </summary>
    void Movve()
    {
        int Ran = Random.Range(1, 150);
        if (hurt == false)
        {
            if(Ran > 0 && Ran<=10){
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-(speed), mybody.velocity.y);
                }      
            }
            if(Ran>=50 && Ran<=60){
                if(tele==false){
                    if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed,mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-(5*speed), mybody.velocity.y);
                }   
                tele = true;   
                }
                
            }
            if(Ran > 10 && Ran<15 && ground == true){
                mybody.velocity = new Vector2(0f,mybody.velocity.y);
            } 
            if(Ran == 80){
                Jumpp();
            }
            if(Ran == 83 && att == false){
                HoiSkil();
            }
            // Skill1 and Skill3 stop horizontal motion first, and the stop happens even if the
            // skill method then refuses. Skill2 keeps the current velocity.
            if(Ran == 20 && t1 >= max1){
                mybody.velocity = new Vector2(0f,mybody.velocity.y);
                Skill1();
            }
            if(Ran == 30 && t2 >= max2){
                Skill2();
            }
            if(Ran == 40 && t3 >= max3){
                mybody.velocity = new Vector2(0f,mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// Float Random.Range includes both ends, so hoi lasts 1 to 3.5 s. A hurt flag or a sighted
    /// target ends it sooner.
    /// </summary>
    public void HoiSkil(){
        hho = Random.Range(1f,3.5f);
        hoi = true;
    }
    /// <summary>
    /// From the ground both branches can run: they set the same upward velocity and mark
    /// doubleJump. Update clears doubleJump again while ground stays true. In the air only the
    /// second branch can add one more jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att and nudges the fighter forward at a quarter of speed, using the sign of
    /// localScale.x. For example, speed 8 gives 2 or -2.
    /// </summary>
    public void Attackk()
    {
            att = true;
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2((speed / 4),mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-(speed / 4), mybody.velocity.y);
            }
    }

    /// <summary>
    /// Starts only when no other skill, hurt state or hoi is active, and only on the ground.
    /// Resetting t1 restarts the cooldown.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false  && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0f;
            sk1 = true;
        }
    }
    /// <summary>
    /// Same guards as Skill1 but without the ground requirement, which Skill3 also drops.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false  && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0f;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi==false)
        {
            t3 = 0f;
            sk3 = true;
        }
    }
    /// <summary>
    /// For "danh", "da" and "cau", Random.Range(1, 9) yields 1..8. So 1 hit in 8 also sets die and
    /// knocks back at full speed, and the rest knock back at half speed. The push is always away
    /// from the other collider along x, with vertical velocity zeroed. Example: speed 10 with the
    /// attacker on the left gives (10, 0) or (5, 0).
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int ran1 = Random.Range(1, 9);
            if (ran1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2((speed/2),0);
                }
                else
                {
                    mybody.velocity = new Vector2(-(speed/2), 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ran1 = Random.Range(1, 9);
            if (ran1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2((speed/2),0);
                }
                else
                {
                    mybody.velocity = new Vector2(-(speed/2), 0);
                }
            }
        }
        // "cau" uses hurt2, so its damage goes through TruNhiuMau for hu2 seconds.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ran1 = Random.Range(1, 9);
            if (ran1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2((speed/2),0);
                }
                else
                {
                    mybody.velocity = new Vector2(-(speed/2), 0);
                }
            }
        }
        // "box" sets hurt and die with no knockback. The later tags always set die and launch the
        // fighter: "bay" and "kik" push away at speed and up by jumpHigh, "pun" at twice speed,
        // "len" straight up and "xg" straight down at twice jumpHigh.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2((speed), jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-(speed), jumpHigh);
            }
        }
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-(speed*2), jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step of overlap. So "box", "giu" and "cau" set the hurt flags again
    /// right after Update clears them, and "cau" keeps rolling its knockdown and resetting velocity
    /// for as long as the contact lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {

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
            int ran1 = Random.Range(1, 9);
            if (ran1 == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2((speed/2),0);
                }
                else
                {
                    mybody.velocity = new Vector2(-(speed/2), 0);
                }
            }
        }
    }
}
