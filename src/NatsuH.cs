/*
 * Controls one networked 2D fighter. Input handlers only set flags, facing or velocity, and Update
 * turns those flags into horizontal movement, a double-tap dash, and timed skill and hurt states
 * that each end on their own counter. Update also drains mau and advances the t1-t3 counters that
 * the skills reset. Trigger and collision callbacks feed the same flags with hits, knockback and
 * wall contact. Every copy broadcasts Mauu each frame, and only the owning copy broadcasts Aniim,
 * so every client's Animator mirrors the owner's flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NatsuH : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las; //khai bao layer de biet mat dat
    public bool att;
    public float attTimer;
    public float MaxAttTimer;



    public bool SS;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    public float St;
    public float HetS;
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
    public float MauMax;
    public float mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// tapCount counts Left and Right presses, and Update clears it if a second press does not
    /// arrive within tapWindow seconds.
    /// </summary>
    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;


    // Use this for initialization
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The bar object is found by the "Mau" tag, so it must already exist when Start runs.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    void Update()
    {

        // The t counters stay frozen until an object tagged "ene" is found, and the frame that
        // finds it adds nothing.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }

        // St grows only while hoi is held and drops to 0 otherwise, so SS needs more than 2
        // seconds of unbroken hoi.
        if (St > 2)
        {
            SS = true;
        }

        if (SS == true)
        {
            HetS += Time.deltaTime;
            // SS ends once HetS passes 10 seconds, and only on a frame with no hoi and no active
            // skill. Because hoi resets HetS, the 10 seconds count from when hoi stops.
            if(HetS > 10)
            {
                if(hoi == false && sk1 == false && sk2 == false && sk3 == false)
                {
                    SS = false;
                    HetS = 0;
                }
                
            }
            

        }
        if(hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            // Together with the base increment above, hoi makes the counters run at three times
            // real time; for example, 1 second of hoi adds 3 to t1.
            t1 += (Time.deltaTime * 2);
            t2 += (Time.deltaTime * 2);
            t3 += (Time.deltaTime * 2);
        }
        else
        {
            St = 0;
        }
        

        // Nothing in this class clears chet once it is set. While chet is set, Left and Right stop
        // counting dash taps.
        if (mau <= 0)
        {
            chet = true;
        }
        // The health bar update is sent to everyone every frame.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        // ground is sent before it is recomputed below, so the animator receives the previous
        // frame's value.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Horizontal input is ignored while hurt, die or dinh is set. If L and R are both set, R
        // is applied last and wins.
        if (hurt == false && die == false && dinh == false)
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


        // A first tap opens a 0.5-second window, and a second Left or Right press inside it raises
        // tapCount to 2 so the next branch dashes. A lone tap expires and is reset.
        if (tapCount ==1)
        {
                tapTimer += Time.deltaTime;
            if(tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
                }
        else if(tapCount >=2 && sk2 == false)
        {
            // The dash sets horizontal velocity to 15 times speed, for example 150 with speed 10,
            // and then clears the tap state. While sk2 runs this branch is skipped and the taps
            // stay pending.
            if (L == true)
            {
                
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            tapTimer = 0;
            tapCount = 0;
        }

        // sk1 zeroes jumpHigh, so JuMp gives no lift while it runs. It lasts just over 1 second,
        // or just over 2 seconds under SS, and then sets jumpHigh to 12.
        if (sk1 == true)
        {
            jumpHigh = 0;

            demSkil1 += Time.deltaTime;

            if (SS == false)
            {
                if (demSkil1 > 1)
                {
                    demSkil1 = 0;

                    jumpHigh = 12;
                    sk1 = false;
                }
            }
            else if (SS == true)
            {
                if (demSkil1 > 2)
                {
                    demSkil1 = 0;

                    jumpHigh = 12;
                    sk1 = false;
                }
            }

         
        }
        else
        {
            demSkil1 = 0;
        }

        // sk2 lasts just over 0.7 seconds. While it is set, Left and Right ignore input and the
        // dash is skipped.
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }


        // sk3 roots the fighter by zeroing speed and jumpHigh. After 1.5 seconds it sets them to
        // 10 and 12, not back to their earlier values.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;

            demSkil3 += Time.deltaTime;

            if (demSkil3 > 1.5f)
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



        // Each hurt kind cancels hoi and drains mau over its own duration: hurt1 at 1.5 per second
        // for hu1 seconds, so an hu1 of 2 costs about 3 mau, and hurt2 at 2.5 per second for hu2
        // seconds. Whichever ends first clears hurt and die.
        if (hurt1 == true)
        {
            hoi = false;
            mau = mau - 1.5f * Time.deltaTime;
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
            mau = mau - 2.5f * Time.deltaTime;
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
    /// Runs on every client and sets the bar's x scale to mau / MauMax; for example, 30 of 120
    /// gives 0.25. The scale is held at 0 once mau is zero or below.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {  
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
        
    }

    /// <summary>
    /// The parameter order must match the send in Update: ground, att, three skill flags, hurt,
    /// die, hoi, chet, absolute horizontal speed, then SS.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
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
        myanim.SetBool("SS", su);
    }

    /// <summary>
    /// Faces left by flipping the x scale and sets L without clearing R. It is locked out during
    /// sk2, and a press counts toward the dash only while not hurt, die or chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;

            if (hurt == false && die == false && chet == false)
            {
                tapCount++;
            }
        }
    }
    public void Right()
    {
        if (sk2 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            
            if (hurt == false && die == false && chet == false)
            {
                tapCount++;
            }
        }
    }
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
    /// ground does not change inside this method, so one call does at most one jump: either a
    /// ground jump or the single air jump that Update re-arms on landing.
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
    /// Lunges at a quarter of speed toward the side given by the sign of the x scale, and starts
    /// the att timer.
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
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Needs ground and no hurt, hoi or other skill. The method resets t1 but does not check it.
    /// Without SS, it also starts the delayed dash on all clients.
    /// </summary>
    public void Skill1()
    {
        
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            if (ground == true)
            {
                t1 = 0;
                sk1 = true;
                if (SS == false)
                {
                    GetComponent<PhotonView>().RPC("SK1K", PhotonTargets.All);
                }
            }
        }
    }
    [PunRPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// Waits 0.2 seconds, then pushes at three times speed toward the side faced at that moment,
    /// for example 30 with speed 10.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 3, mybody.velocity.y);
        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each tag sets hurt together with hurt1 or hurt2, which chooses the drain rate. Most tags
    /// also push the fighter away from the collider's x position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            // Only the owner sends the sound RPC, so each client plays the hit sound once.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // The integer Random.Range excludes 9, so r is 1 to 8. r == 1 is a 1-in-8 chance of a
            // full-speed push with die set; any other value gives a half-speed push.
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
            int r = Random.Range(1, 9);
            if (r == 1)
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

        // box sets the hurt and die flags without any knockback.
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
        // len and xg launch straight up or down at twice jumpHigh, which is 0 while sk1 or sk3
        // runs.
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

            mybody.velocity = new Vector2(0, -jumpHigh* 2);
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

        // pun pushes at twice speed with jumpHigh lift, double the horizontal push of kik and bay.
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
    /// Runs on every physics step while overlapping, so box, giu and cau keep restarting the hurt
    /// states, and cau rolls its 1-in-8 chance again each step.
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
            int r = Random.Range(1, 9);
            if (r == 1)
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
    /// dinh is set only while touching a wall in the air. Any other contact, or a wall while
    /// grounded, clears it, and Update blocks horizontal input while it is set.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }

}
