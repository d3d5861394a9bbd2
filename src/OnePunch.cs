/*
 * Runs a fighter moved by calls to its public methods, such as those Control6 forwards. Left and
 * Right set a direction flag and face the sprite, Update moves while a flag holds, and Thooi
 * clears both flags and stops. Two direction calls within 0.5 seconds trigger a dash, and Skill1
 * to Skill3 set timed flags, with Skill2 moving onto an "ene" object. Trigger callbacks set hurt
 * flags and knockback the same way KenshiroP does, and Update times them out. Collision callbacks
 * set dinh on airborne wall contact to stop steering, and Aniim feeds the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnePunch : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Centre of the 0.1-radius ground circle tested against las.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays set for MaxAttTimer seconds after ATTACKK, timed by attTimer.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started. The skills themselves never compare these with max1
    /// to max3.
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
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    /// <summary>
    /// Set while touching a wall in the air; blocks L and R steering.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// c counts direction calls, a times the window after the first call, and b = 0.5 is the window
    /// length.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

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
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Under hoi the counters rise by 3 × deltaTime, so 6 seconds of waiting shrink to 2.
        if (hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        // Strictly below zero. chet is never cleared here and stops Left and Right from counting
        // toward a dash.
        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Left and Right do not clear each other, so both flags can be set; R is applied second
        // and wins. chet and the skill flags do not stop this, but sk2 zeroes speed.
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
                attTimer = 0;
                att = false;

            }
        }
        // One call opens a 0.5 s window; a second call inside it (c reaches 2) sets 15 × speed in
        // the held direction, for example 150 for speed 10. This runs after normal steering, so it
        // overrides that frame's velocity. A second call after the window closes just opens a new
        // one.
        if (c == 1)
        {
            a += Time.deltaTime;
           if(a > b)
            {
                c=0; a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a = 0; c = 0;
                
        }
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 2)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // sk2 makes the body kinematic and holds speed and jumpHigh at 0 for 1.5 s, then sets them
        // to 10 and 12 rather than restoring earlier values.
        if (sk2 == true)
        {
            
            mybody.isKinematic = true;
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                mybody.isKinematic = false;
                speed = 10;
                jumpHigh = 12f;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // sk3 only stops jumping for 1.5 s, then sets jumpHigh to 12.
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
      
                jumpHigh = 12f;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // HealthPla.TruMau is called on every frame that hurt1 stays set. Expiry clears hurt and
        // die even if hurt2 is still running.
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
        // Same as hurt1, timed by hu2, calling HealthPla.TruNhiuMau.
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
    private void Aniim()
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
    /// Faces left with x scale -4 even while hurt; c only counts when not hurt, die or chet.
    /// </summary>
    public void Left()
    {

        transform.localScale = new Vector3(-4f, 4f, 1f);
        L = true;
        if (hurt == false && die == false && chet==false)
        {
            c += 1;
            
        }
    }
    public void Right()
    {

        transform.localScale = new Vector3(4f, 4f, 1f);
        R = true;
        if (hurt == false && die == false && chet == false)
        {
            c += 1;
         
        }
    }
    /// <summary>
    /// Clears both flags and horizontal velocity; vertical velocity is kept.
    /// </summary>
    public void Thooi()
    {

        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// A second jump is allowed only in the air. Update clears doubleJump on landing.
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
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    public void Skill1()
    {

        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            
                
                t1 = 0;
                
            sk1 = true;
          

        }

    }
    /// <summary>
    /// Requires ground. MoveTowards with a 1000-unit step places the fighter on the target's x and
    /// y, keeping its own z, unless the target is farther than 1000. With no "ene" object, sk2
    /// still starts.
    /// </summary>
    public void Skill2()
    {

        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground==true)
        {
           
            
                t2 = 0;
              
            sk2 = true;
            GameObject t = GameObject.FindGameObjectWithTag("ene");
            if (t != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(t.transform.position.x, t.transform.position.y, transform.position.z), 1000f);


            }


        }
        

    }
    /// <summary>
    /// After 0.2 s, sets y to 3, keeping x and z. OnTriggerEnter2D starts this whenever an "ene"
    /// trigger is entered, not only during Skill2.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 3f, transform.position.z), 1000f);

    }
    public void Skill3()
    {

        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            
            sk3 = true;
        }

    }
    /// <summary>
    /// Tag handling matches KenshiroP, plus "ene" starting SKK2.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "ene")
        {
            StartCoroutine(SKK2());
        }

        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }


        }
        if (col.tag == "da")
        {

            hurt = true;
            hurt1 = true;
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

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
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "pun")
        {

            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }

    }
    /// <summary>
    /// Runs every physics step while overlapping, so "cau" rerolls die each step and "giu" holds
    /// hurt1 set.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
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
            int rad = Random.Range(1, 9);
            if (rad == 1)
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
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
    /// <summary>
    /// Called for each collider in contact every step; a non-wall contact, or being grounded, sets
    /// dinh false.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else { dinh = false; }
    }
    /// <summary>
    /// Leaving a wall always clears dinh.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
