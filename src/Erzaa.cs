/*
 * Controls a 2D character from outside calls such as Left, Right, Thooi, JuMp, ATTACKK and Skill1
 * to Skill3, which set direction, jump, attack and skill flags or velocity. Update then advances
 * the timers t1 to t3, moves the body while no hurt, dinh or die flag blocks it, turns a quick
 * second direction press into a dash, and clears attack and skill flags after fixed durations.
 * Trigger callbacks set hurt, hurt1 or hurt2 and die by collider tag and push the body away from
 * the collider. Update's hurt branches then call HealthPla each frame until hu1 or hu2 elapses.
 * Aniim copies the flags into Animator parameters every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Erzaa : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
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

    //time range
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
    /// <summary>
    /// Elapsed time of the current hurt1 and hurt2 windows, compared against hu1 and hu2.
    /// </summary>
    float ht1, ht2;
    public bool die;
    public bool chet;
    public bool hoi;

    public bool dinh;
    /// <summary>
    /// c counts direction presses, a is the time since the first press, and b is the 0.5 s window
    /// in which a second press triggers a dash.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start () {
        // t1 to t3 count seconds since Skill1 to Skill3 last started, since each skill resets its
        // own timer.
        t1 = 0f; t2 = 0f; t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	

    void Update() {
        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;
        // While hoi is set the timers gain 3 × deltaTime in total per frame, so at 60 fps each
        // gains about 0.05 s per frame instead of 0.0167 s.
        if (hoi == true) {
            t1 = t1 + 2f * Time.deltaTime;
            t2 = t2 + 2f * Time.deltaTime;
            t3 = t3 + 2f * Time.deltaTime;
        }

        // The test is strict, so a Mau of exactly 0 does not set chet, and nothing in this class
        // clears chet again.
        if (HealthPla.Mau < 0f) {
            chet = true;
        }
        // Aniim runs before the ground check below, so the Animator receives the previous frame's
        // ground value.
        Aniim();
        // Ground means any collider on the las layers overlaps a circle of radius 0.1 around ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // If both L and R are set, the R assignment comes second and wins.
        if (hurt == false && dinh == false && die == false ) {
            if (L == true) {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);


            }

            if (R == true) {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }



        // Touching ground re-arms the air jump that JuMp allows once.
        if (ground == true) {
            doubleJump = false;

        }


        if (att == true) {
            attTimer = attTimer + Time.deltaTime;
            if (attTimer > MaxAttTimer) {
                attTimer = 0f;
                att = false;
            }
        }

        //TaCham dc 2 lan dung ky nang

        if (c == 1) {
            // After one press, a second press must arrive within b = 0.5 s, or the count resets to
            // 0.
            a = a + Time.deltaTime;
            if (a > b) {
                c = 0;
                a = 0f;
            }
        }
        else if (c >= 2) {
            if (L == true) {
                mybody.velocity = new Vector2(-15f * speed, mybody.velocity.y );


            }

            if (R == true) {
                mybody.velocity = new Vector2(15f * speed, mybody.velocity.y );
            }
            a = 0f;
            c = 0;
        }
      
        //skill
        if (sk1 == true) {
            // sk1 lasts just over 1 s. The else branch keeps the counter at zero, so each use
            // starts from 0.
            demSkil1 = demSkil1 + Time.deltaTime;

            if (demSkil1 > 1f) {
                demSkil1 = 0;
                sk1 = false;

            }
        }
        else {
            demSkil1 = 0f;

        }
       
        //skill2

        if (sk2 == true) {
            // sk2 lasts just over 1.5 s.
            demSkil2 = demSkil2 + Time.deltaTime;

            if (demSkil2 > 1.5f) {
                demSkil2 = 0;
                sk2 = false;

            }
        }
        else {
            demSkil2 = 0f;

        }

        //skill3
        if (sk3 == true) {
            // During sk3 jumpHigh is held at 0, which also removes the vertical part of the "bay",
            // "len", "xg", "kik" and "pun" knockbacks. When sk3 ends, jumpHigh is set to the fixed
            // 12, not to its earlier value.
            jumpHigh = 0f;
            demSkil3 = demSkil3 + Time.deltaTime;

            if (demSkil3 > 1.5f) {
                jumpHigh=12f;
                demSkil3 = 0;
                sk3 = false;

            }
        }
        else {
            demSkil3 = 0f;

        }



        //Hurt

        if (hurt1 == true) {
            // HealthPla.TruMau is called on every frame of the hurt1 window, not once per hit.
            // When the window ends, hurt is cleared even if hurt2 is still running.
            hoi = false;
            HealthPla.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1) {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;

            }

        }

        if (hurt2 == true) {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
            if (ht2 > hu2) {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }

        }

    }

    void Aniim() {
        // The parameter names must match the Animator controller. The speed parameter is the
        // absolute horizontal velocity.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }

    //TAY TRAI
    public void Left() {
        // Facing is stored as the sign of the x scale at magnitude 4.4. Other methods read that
        // sign to pick a direction.
        transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        L = true;
        if (hurt == false && die == false && chet == false) {
            c = c+1;

        }
     


    }

    public void Right() {
        transform.localScale = new Vector3(4.4f, 4.4f, 1f);
        R = true;
        if (hurt == false && die == false && chet == false) {
            c = c + 1;

        }

    }

    /// <summary>
    /// Clears both directions and stops horizontal motion only, so a jump or fall keeps its
    /// vertical velocity.
    /// </summary>
    public void Thooi() {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0f, mybody.velocity.y);
    }

    //HoiSkil
    public void HoiSkil() {
      
        // Stays set until ThoiHoi runs or a hurt branch in Update clears it.
        hoi = true;
      
     

    }

    //Thoi hoi
    public void ThoiHoi() {
        hoi = false;

    }
    //NHay
    public void JuMp() {
        // A grounded call keeps doubleJump false, because ground only refreshes in Update. A later
        // airborne call uses the single extra jump.
        if (ground == true) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }
        if (ground == false) {
            if (doubleJump == false) {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }

    }
    //Tan cong
    public void ATTACKK() {
        // Applies a quarter-speed push in the facing direction. Update clears att after
        // MaxAttTimer.
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);

        }
        else {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }

    }

    //Ky0 nang
    //kynang1
    public void Skill1() {

        // Runs only when not hurt, not in hoi, grounded, and with no other skill active.
        if (hurt == false && sk3==false && sk2==false && hoi==false && ground ==true){
            t1 = 0f;
            sk1 = true;
        }


        
    }

    public void Skill2() {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true){
            t2 =0f;
            sk2 = true;
            // SKK2 reads the facing after its delay, so turning during the wait changes the dash
            // direction.
            StartCoroutine(SKK2());
        }

    }

    IEnumerator SKK2() {
        yield return new WaitForSeconds(0.5f);


        if (transform.localScale.x > 0) {
            // The dash is 3 × speed with vertical velocity zeroed.
            mybody.velocity = new Vector2(speed * 3f, 0f);

        }
        else {

            mybody.velocity = new Vector2(-speed * 3f, 0f);
        }
    }

    public void Skill3() {

        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground==true){
            t3 =0f;
            sk3 = true;
        }
    }



    //Hurt

    void OnTriggerEnter2D (Collider2D col) {
        // Random.Range with ints excludes the upper bound, so x is 1 to 8 and die has a 1-in-8
        // chance. On that roll the knockback is full speed; otherwise it is half speed, away from
        // the collider on x.
        if (col.tag == "danh") {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed, 0f);


                }

            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2f, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);


                }
            }






        }

        // Same as "danh", but without the sound.
        if (col.tag == "da") {
            hurt = true;
            hurt1 = true;
            int y = Random.Range(1, 9);
            if (y == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed, 0f);


                }

            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2f, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);


                }
            }

        }

        // Same roll, but it opens the hurt2 window, which calls HealthPla.TruNhiuMau instead.
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int z = Random.Range(1, 9);
            if (z == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed, 0f);


                }

            }
            else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2f, 0f);

                }
                else {
                    mybody.velocity = new Vector2(-speed / 2f, 0f);


                }
            }


        }

        // Sets die with no knockback. OnTriggerStay2D keeps setting it while the overlap lasts.
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Knockback is away from the collider horizontally and upward by jumpHigh.
        if (col.tag == "bay") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);

            }
            else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
           

        }
        // Vertical velocity of 2 × jumpHigh, upward here and downward for "xg".
        if (col.tag == "len") {
            hurt = true;
            hurt2 = true;
            die = true;
            
                mybody.velocity = new Vector2(0f, jumpHigh*2);
        }
        if (col.tag == "xg") {
            hurt = true;
            hurt2 = true;
            die = true;

            mybody.velocity = new Vector2(0f, -jumpHigh*2);
        }
        if (col.tag == "kik") {
            hurt = true;
            hurt2 = true;
            die = true;

            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);

            }
            else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        // Same as "kik", but with double the horizontal speed.
        if (col.tag == "pun") {
            hurt = true;
            hurt2 = true;
            die = true;

            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed*2, jumpHigh);

            }
            else {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }



    }
    /// <summary>
    /// Runs on each physics step while overlapping, so hurt windows keep restarting as they are
    /// re-set.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
        if(col.tag=="box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Sets hurt1 without any knockback.
        if(col.tag=="giu") {
            hurt = true;
            hurt1 = true;
        }  //giu


        // The 1-in-8 roll repeats on every step. Over 10 steps the chance of at least one die is 1
        // − (7/8)^10 ≈ 0.74.
        if(col.tag=="cau") {
            hurt = true;
            hurt2 = true;
            int z = Random.Range(1, 9);
            if(z == 1) {
                die = true;
                if(transform.position.x > col.transform.position.x) {
                    mybody.velocity=new Vector2(speed, 0f);

                }
                else {
                    mybody.velocity=new Vector2(-speed, 0f);


                }

            }
            else {
                if(transform.position.x > col.transform.position.x) {
                    mybody.velocity=new Vector2(speed / 2f, 0f);

                }
                else {
                    mybody.velocity=new Vector2(-speed / 2f, 0f);


                }
            }
        }

    }



    void OnCollisionStay2D(Collision2D col) {
        // Runs for each touching collider. A non-wall contact in the same step sets dinh back to
        // false, so the result depends on callback order.
        if (col.gameObject.tag=="wall" && ground==false) {
            dinh = true;

        }
        else {
            dinh = false;
        }

    
    }

    void OnCollisionExit2D(Collision2D col) {
        if(col.gameObject.tag=="wall") {
            dinh = false;
        }
    }
}
