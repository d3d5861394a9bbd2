/*
 * Holds two components. Control23 links UI callbacks to the scene's YughiO and shows b1–b3 while
 * each skill clock has reached its maximum. YughiO is a fighter driven only by those calls. It
 * keeps left/right intent in L and R between presses, advances cooldown and state timers in
 * Update, and takes hits through trigger callbacks that set hurt flags and knockback velocities.
 * Contact with a wall while airborne sets dinh, which suspends horizontal movement. Control23
 * polls YughiO's public fields every frame, so the indicators need no other wiring.
 */
using UnityEngine;

public class Control23 : MonoBehaviour
{
     /// <summary>
     /// Assigned in Start by FindObjectOfType, which replaces any value set in the Inspector.
     /// </summary>
     public YughiO player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    /// <summary>
    /// Hidden only while Time.timeScale is exactly 0.
    /// </summary>
    public GameObject Chan;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;
        void Start()
    {
        player = FindObjectOfType<YughiO>();
    }

    // Update is called once per frame
    void Update()
    {
        
        if(Time.timeScale == 0){
            Chan.SetActive(false);
        }
        else{
            Chan.SetActive(true);
        }       
        // Each indicator is active while that skill's clock is at or above its maximum.
        if(player.t1 >= player.max1){
                b1.SetActive(true);
            }
        else{
            b1.SetActive(false);
        }
        if(player.t2 >= player.max2){
                b2.SetActive(true);
            }
        else{
            b2.SetActive(false);
        }
        if(player.t3 >= player.max3){
                b3.SetActive(true);
            }
        else{
            b3.SetActive(false);
        }
    }
    /// <summary>
    /// UI handlers forwarding to YughiO. cLeft and cRight set a held direction that lasts until
    /// cThoi releases it.
    /// </summary>
    public void cLeft(){
        player.Left();
    }
        public void cRight(){
        player.Right();
    }
    public void cThoi(){
        player.Thooi();
    }
    public void dJumpp(){
        player.JuMp();
    }
    public void eAttackkkk(){
        player.ATTACKK();
    }
    /// <summary>
    /// fHoi and gThoiHoi start and end hoi. Nothing times hoi out, though a hit also ends it.
    /// </summary>
    public void fHoi(){
        player.HoiSkil();
    }
    public void gThoiHoi(){
        player.ThoiHoi();
    }

        public void hSkill1(){
        player.Skill1();
    }
        public void iSkill2(){
        player.Skill2();
    }
        public void kSkill3(){
        player.Skill3();
    }
}


public class YughiO : MonoBehaviour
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
    /// Set while touching an object tagged "wall" in the air. It blocks the movement step in
    /// Update.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Counts direction presses for the double-tap dash. a is the time since the first press, and b
    /// is the 0.5 s window.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;
    
    void Start()
    {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // While hoi is set, these clocks advance three times as fast.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if(hoi==true){
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        // Only a value strictly below zero sets chet.
        if (HealthPla.Mau < 0f)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // The held direction is reapplied every frame, because only Thooi clears L and R. If both
        // are set, R is applied last and wins.
        if (hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }
        
        // The first Left or Right press makes c 1 and opens a 0.5 s window, and when the window
        // expires c returns to 0. A second press inside the window brings c to 2, and the next
        // Update sets horizontal velocity to 15 times speed in the held direction. On the
        // following frame the movement step sets it back to speed. Example: speed 10 gives 150 for
        // that frame.
        if(c == 1){
            a+=Time.deltaTime;
            if(a > b){
                c=0;
                a = 0f;
            }
        }
        if(c >= 2){
             if (L == true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a=0;
            c=0;
        }
           
        // Skill1 lasts just over 1 s and Skill2 just over 1.5 s. Their counters reset while the
        // skill is off.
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
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Skill3 roots the fighter for 3 s by zeroing speed and jumpHigh, then writes the fixed
        // values 10 and 12 back. Left and Right are ignored meanwhile, so the facing cannot
        // change.
        if (sk3 == true)
        {
            speed=0;
            jumpHigh=0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                speed=10;
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // While hurt1 is set, HealthPla.TruMau runs every frame until ht1 passes hu1. Then hurt,
        // die and hurt1 clear. hurt2 does the same with TruNhiuMau and hu2.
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
    /// Runs before the ground check, so "ground" lags one frame.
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
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Faces -x at scale 4.4 and sets L, leaving R unchanged. Presses while hurt, down or out do
    /// not count toward the dash.
    /// </summary>
    public void Left()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }
    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if(hurt == false && die == false && chet == false){
                c++;
            }
        }
    }
    /// <summary>
    /// Clears both directions and stops horizontal motion while keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }
    /// <summary>
    /// hoi blocks all three skills and stays on until ThoiHoi or a hurt flag clears it.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// On the ground this jumps by jumpHigh. In the air it allows one extra jump until landing
    /// resets doubleJump. During Skill3 jumpHigh is 0, so neither jump lifts the fighter.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// att is cleared by Update after MaxAttTimer. The forward nudge is a quarter of speed, signed
    /// by the facing.
    /// </summary>
    public void ATTACKK()
    {
        
            att = true;
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2((speed / 4), mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-(speed / 4), mybody.velocity.y);
            }
        
    }

    /// <summary>
    /// All three skills need ground and exclude each other, hurt and hoi. They do not compare t
    /// with max; starting one only restarts its clock.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0f;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0f;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0f;
            sk3 = true;
        }
    }
    /// <summary>
    /// For "danh", "da" and "cau", Random.Range(1, 9) gives 1..8. So 1 hit in 8 also sets die with
    /// a full-speed push, and the rest push at half speed. The push is away from the other collider
    /// along x, with vertical velocity zeroed. "danh" also plays the attached AudioSource.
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
        // "box" only sets the state. "bay" and "kik" push away at speed and up by jumpHigh, "pun"
        // at twice speed, and "len" and "xg" move straight up or down at twice jumpHigh. During
        // Skill3 both values are 0, so these launches move nothing.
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
    /// Runs on every physics step of overlap, so "box", "giu" and "cau" set the hurt flags again
    /// right after Update clears them.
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
    /// <summary>
    /// Recomputed for each touching collider: a wall while airborne sets dinh, and any other
    /// contact clears it. With several contacts, the last callback in the step decides.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {

            dinh = true;

        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving a wall clears dinh even if the fighter is still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
