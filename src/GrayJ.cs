/*
 * Has the same structure and behaviour as GrayH, but scales the object tagged "Mau1" and advances
 * t1-t3 every frame without waiting for any other object. Input methods set direction, jump,
 * attack and skill flags; Update applies movement, dash, skill timing and hurt drains; trigger and
 * collision callbacks start hurt states, knockback and wall contact. Every frame all copies scale
 * the bar through Mauu, while only the owner broadcasts its flags and horizontal speed through
 * Aniim so remote Animators follow the owner. Start must fetch the Rigidbody2D and Animator before
 * any input or Update uses them.
 */
using UnityEngine;
public class GrayJ : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;

    public float speed,jumpHigh;
    /// <summary>
    /// Held direction flags set by Left/Right and cleared only by Thooi.
    /// </summary>
    bool R, L;
        public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att lasts until attTimer passes MaxAttTimer.
    /// </summary>
    public float attTimer, MaxAttTimer;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Zeroed when the matching skill starts; grow by frame time, and three times as fast while hoi
    /// is set.
    /// </summary>
    public float t1, t2, t3,max1,max2,max3;

    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    /// <summary>
    /// ht1 and ht2 time hurt1 and hurt2 against hu1 and hu2.
    /// </summary>
    float ht1, ht2;
    public bool die;
    /// <summary>
    /// Latched once mau is zero or below.
    /// </summary>
    public bool chet;

    public float MauMax, mau;
    public bool hoi;
    public bool dinh;

    GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// Dash detection state: c counts presses and a times the b = 0.5 s window.
    /// </summary>
    int c; float a;
    float b = 0.5f;

    

    // Use this for initialization
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Looks up "Mau1", the object that Mauu scales for this script.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
	
	// Update is called once per frame
	void Update () {
        // Runs unconditionally here, unlike GrayH, which waits for an "ene" object.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // The extra 2x makes a 0.02 s frame add 0.06 to each timer.
        if (hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Each receiving copy uses its own mau, since no argument is sent.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // The ground value sent comes from the previous frame, because the overlap test runs
            // afterwards.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Steering is blocked while hurt, dinh or die, so knockback persists; R overrides L if
        // both are held.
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
        // Touching ground restores the extra jump.
        if (ground)
        {
            doubleJump = false;
        }

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // A lone press expires after 0.5 s; a second press in time gives one frame at 15 times
        // speed, e.g. 4 becomes 60, and then resets the count.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15*speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        
            // Skill 1 clears after 1.5 s, and its timer stays at 0 while inactive so every use
            // runs in full.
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

            if (sk2)
            {
                demSkil2 += Time.deltaTime;
                // A max distance of 100 sets y to -3.8 at once whenever it is within range, every
                // frame skill 2 is active.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
                if (demSkil2 > 1)
                {
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else
            {
                demSkil2 = 0;
            }

            // Skill 3 pins y likewise and ends after 1 s.
            if (sk3)
            {

                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
                demSkil3 += Time.deltaTime;
                if (demSkil3 > 1)
                {
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                demSkil3 = 0;
            }
        


        





        // Drains 1.5 mau per second and cancels hoi; when ht1 passes hu1, hurt, hurt1 and die are
        // cleared together. Example: hu1 = 1.5 costs 2.25 mau.
        if (hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        // Drains 2.5 per second over hu2; ending either drain clears the flags the other one
        // shares.
        if (hurt2)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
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
    /// Sets x scale to mau/MauMax, e.g. 50 of 200 gives 0.25, and clamps it to 0 when mau is zero
    /// or below.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    /// <summary>
    /// The parameter names (skil1, skil2, skil3) differ from the field names; the argument order
    /// must match the sender in Update.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }

    /// <summary>
    /// Ignored during skill 2; the x scale of -4.4 flips the sprite and sets the facing that
    /// ATTACKK reads.
    /// </summary>
    public void Left()
    {


        if (!sk2)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }

    }
    /// <summary>
    /// Mirror of Left; it adds to the dash count only when not hurt, die or chet.
    /// </summary>
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c += 1;
            }
        }
    }


    /// <summary>
    /// Zeroes the horizontal velocity but keeps the vertical one.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);

    }

    /// <summary>
    /// Blocks skills and speeds timers until ThoiHoi or a hurt tick clears it.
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
    /// The ground and air cases cannot both run in one call; in the air only one extra jump is
    /// allowed.
    /// </summary>
    public void JuMp()
    {

        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
        
    }


    /// <summary>
    /// A quarter-speed lunge in the facing direction, taken from the sign of the x scale.
    /// </summary>
    public void ATTACKK()
    {

        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y) ;
        }
    }

    /// <summary>
    /// Skills exclude one another and need ground, no hurt and no hoi; calling a skill again while
    /// it runs only zeroes its t value.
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
    /// Plays the local AudioSource on each client.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            // Only the owner sends the sound, so it plays once per client.
            if (GetComponent<PhotonView>().isMine)
            {
                GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            }
            hurt = true;
            hurt1 = true;
            // Random.Range(1, 9) yields 1-8, so die happens 1 time in 8 with full-speed knockback;
            // otherwise knockback is speed/2, pushed away from the collider.
            int rd = Random.Range(1, 9);
            if (rd == 1)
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

        // "da" is "danh" without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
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
        // "cau" selects the 2.5 per second drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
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


        // "box" sets die without moving the body.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }


        // "bay" launches away and upward with hurt1.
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


        // "len" and "xg" launch vertically at twice jumpHigh, up and down respectively.
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
                mybody.velocity = new Vector2(0, jumpHigh*2);
            
        }

        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
                mybody.velocity = new Vector2(0, -jumpHigh*2);
            
        }
        // "kik" knocks away and up; "pun" doubles the horizontal part.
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
    /// This repeats every physics step: "giu" re-sets hurt1 so the drain continues during contact,
    /// and "cau" rolls the 1-in-8 die chance again each step.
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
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


    void OnCollisionStay2D(Collision2D col)
    {
        // Any stay contact other than an airborne wall clears dinh.
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }else
        {
            dinh = false;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving a wall always clears dinh.
        if (col.gameObject.tag == "wall" )
        {
            dinh = false;
        }
    }
    
}
