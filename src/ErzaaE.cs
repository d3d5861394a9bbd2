/*
 * An AI-driven character built on the same flag and timer machinery as the player component, but
 * reading and calling HealthEne. It collects objects tagged "pla", picks one at random as its
 * target, and faces that target through delayed flips. After a 3 s startup it chooses random
 * actions in Movve whenever no blocking flag is set. A linecast from stat to attt against mas sets
 * sightAtt, which triggers Attackk. The hoi state ends by itself after a random duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ErzaaE : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject[] plaa;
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
    float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// demm counts the startup delay up to just past 3 s. Movve runs only after it exceeds 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Hoii is the time spent in the current hoi, and hho is that hoi's random length, set by
    /// HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    
    /// <summary>
    /// tele blocks the 5 × speed dash in Movve until a = b = 1.5 s has passed.
    /// </summary>
    public bool tele;
    float b=1.5f;
    float a ;
    /// <summary>
    /// Index of the chosen target in plaa.
    /// </summary>
    int m;
    // Use this for initialization
    void Start () {
        demm = 0f;
        plaa=GameObject.FindGameObjectsWithTag("pla");
        if(plaa.Length > 1) {
            // The int overload excludes the upper bound, so m is always a valid index. With zero
            // or one match, m is 0.
            m=Random.Range(0, plaa.Length);
        }
        else {
            m=0;
        }
        t1 = 0f; t2 = 0f; t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}

    void Update() {

        // The short-circuit keeps an empty array from being indexed. A destroyed target compares
        // equal to null in Unity, which triggers a new search and a new random pick.
        if(plaa.Length==0 || (plaa.Length > 0 && plaa[m]==null)) {
            plaa=GameObject.FindGameObjectsWithTag("pla");
            if(plaa.Length > 1) {
                m=Random.Range(0, plaa.Length);
            }
            else {
                m=0;
            }
        }

        t1 = t1 + Time.deltaTime;
        t2 = t2 + Time.deltaTime;
        t3 = t3 + Time.deltaTime;

        // hoi triples the skill timers' rate and ends once Hoii reaches hho. For example, with hho
        // = 2.2, hoi lasts about 2.2 s and the timers gain about 6.6 s.
        if (hoi == true) {
     
            Hoii = Hoii + Time.deltaTime;
            if(Hoii >= hho) {
                hoi=false;
                Hoii=0f;
            }
            t1 = t1 + 2f * Time.deltaTime;
            t2 = t2 + 2f * Time.deltaTime;
            t3 = t3 + 2f * Time.deltaTime;
        }
        else {
            Hoii= 0f;
        }


            if (demm < 3) {
            demm = demm + Time.deltaTime;

        }
        Aniim();
      
        // Uses <= 0, so a Mau of exactly 0 already sets chet.
        if (HealthEne.Mau <=0) {
            chet = true;
        }
        if (hurt == false && demm>3 && chet == false && die == false && sk1 == false && sk2 == false && hoi==false) {
              Movve();

        }
           
        // The ground check comes after Movve, so Movve, Jumpp and the skills see the previous
        // frame's value.
        ground =Physics2D.OverlapCircle(ce.transform.position,0.1f,las );


        // A new facing coroutine starts every frame. Each one waits 0.5 s, so the facing follows
        // where the target was about half a second earlier.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {

            StartCoroutine(XOOay1());

        }
        else if (plaa.Length > 0) {
            StartCoroutine(XOOay2());
        }
        
        
        


        if(ground==true) {
            doubleJump = false;

        }

        // sightAtt is refreshed only when not hurt and no skill is active. Otherwise it keeps its
        // last value, and Attackk continues while it is true.
        if (hurt == false && sk1==false && sk2==false && sk3==false ) {

            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt == true) {
            Attackk();
          
            // Attacking cancels hoi on every frame that sightAtt holds.
            hoi=false;

        }
        else{
            att = false;
        }

        if(tele==true) {
            a=a+Time.deltaTime;
            if(a > b) {
                tele=false;
                a=0f;

            }
        }

    

        //skill
        if (sk1 == true) {
            // Skill durations and the sk3 jumpHigh handling match the player component: 1 s, 1.5
            // s, and 1.5 s ending with jumpHigh = 12.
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
            // HealthEne.TruMau runs on every frame of the hurt1 window. hurt2 calls TruNhiuMau the
            // same way.
            hoi=false;
            HealthEne.TruMau();
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1) {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;

            }

        }

        if (hurt2 == true) {
            hoi=false;
            HealthEne.TruNhiuMau();
            ht2 = ht2 + Time.deltaTime;
            if (ht2 > hu2) {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }

        }

    }
    
    IEnumerator XOOay1 () {
        // sk2 is checked before the wait. If it is set, the coroutine ends with no flip, so the
        // Skill2 dash keeps its direction.
        if (sk2 == false) {
            yield return new WaitForSeconds(0.5f);

            transform.localScale = new Vector3(-4.4f, 4.4f, 1f);
        }
            }

    IEnumerator XOOay2() {
        if (sk2 == false) {
            yield return new WaitForSeconds(0.5f);

            transform.localScale = new Vector3(4.4f, 4.4f, 1f);
            
        }
    }

    void Aniim() {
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

    void Movve () {
        // The int overload gives 1 to 99, each value with a 1-in-99 chance. Values not matched
        // below leave the velocity as it is. Because this runs every frame, the per-second rates
        // depend on the frame rate.
        int aa = Random.Range(1, 100);
        if (hurt == false) {

           
            // Values 1 to 10 walk at speed in the facing direction.
            if (aa >= 1 && aa <= 10) {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);

                }
                else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }

            }

            // Values 50 to 60, 11 of the 99 values, dash at 5 × speed and start the tele cooldown.
            if (aa >= 50 && aa <= 60 && tele==false) {
                if(transform.localScale.x > 0) {
                    mybody.velocity=new Vector2(5f * speed, mybody.velocity.y);

                }
                else {
                    mybody.velocity=new Vector2(-5f * speed, mybody.velocity.y);
                }
                tele=true;

            }
            // Values 11 to 14 stop horizontal motion, but only when grounded.
            if(aa > 10 && aa < 15 && ground==true) {
                mybody.velocity=new Vector2(0f, mybody.velocity.y);
                    }


            if (aa == 80) {
                Jumpp();
            }
            // Value 83 starts hoi unless an attack is in progress.
            if (aa == 83 && att == false ) {

                HoiSkil();
                

            }

            // Each skill needs its own value and its timer to have reached max1, max2 or max3.
            // Skill1 also stops horizontal motion first.
            if (aa == 20 && t1 >= max1 ) {
                mybody.velocity=new Vector2(0f, mybody.velocity.y);
                Skill1();
            }
            if(aa == 30 && t2 >= max2) {
                Skill2();
            }
            if (aa == 40 && t3 >= max3) {
                Skill3();
            }



        }
      
         
           

            
    }

    public void HoiSkil() {

        // The float overload includes both bounds, so hoi lasts between 1 and 3.5 s.
        hho = Random.Range(1f, 3.5f);
        hoi =true;
      


    }
    public void Jumpp () {
        if (ground == true) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }
        // This check does not depend on ground. A grounded jump with doubleJump false therefore
        // also sets doubleJump, which Update clears while still grounded.
        if (doubleJump == false) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
        }
   
    }

    public void Attackk () {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);

        }
        else {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    
    }

    
    //kynang1
    public void Skill1() {

        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
            t1 = 0f;
            sk1 = true;
        }



    }

    public void Skill2() {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
            t2 = 0f;
            sk2 = true;
            StartCoroutine(SKK2());
        }

    }

    IEnumerator SKK2() {
        // The delay is 0.3 s, and the dash adds jumpHigh upward, unlike the player's flat dash.
        yield return new WaitForSeconds(0.3f);


        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed * 3f, jumpHigh);

        }
        else {

            mybody.velocity = new Vector2(-speed * 3f, jumpHigh);
        }
    }

    public void Skill3() {

        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
            t3 = 0f;
            sk3 = true;
        }
    }
    


    /// <summary>
    /// Tags and outcomes mirror the player component: a 1-in-8 die roll for "danh", "da" and "cau",
    /// a guaranteed die for the rest, and knockback away from the collider. Only "danh" plays the
    /// sound.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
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


        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // While sk3 holds jumpHigh at 0, this knockback and those for "len", "xg", "kik" and "pun"
        // lose their vertical part.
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
        if (col.tag == "len") {
            hurt = true;
            hurt2 = true;
            die = true;

            mybody.velocity = new Vector2(0f, jumpHigh * 2);
        }
        if (col.tag == "xg") {
            hurt = true;
            hurt2 = true;
            die = true;

            mybody.velocity = new Vector2(0f, -jumpHigh * 2);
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

        if (col.tag == "pun") {
            hurt = true;
            hurt2 = true;
            die = true;

            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed * 2, jumpHigh);

            }
            else {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step of the overlap. "box" keeps die set, "giu" keeps hurt1 active,
    /// and "cau" repeats its 1-in-8 roll each step.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu") {
            hurt = true;
            hurt1 = true;
        }  //giu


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

    }



}
