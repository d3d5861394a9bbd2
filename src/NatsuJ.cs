/*
 * Controls one networked 2D fighter with the same logic as NatsuH, with two differences: the t1-t3
 * counters advance from the first frame without waiting for an "ene" object, and the bar is the
 * object tagged "Mau1". Input handlers set flags and velocities, and Update turns them into
 * movement, dash, timed skills, hurt drain and counters. Trigger and collision callbacks supply
 * hits, knockback and wall contact. Mauu is broadcast by every copy each frame, and Aniim only by
 * the owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NatsuJ : MonoBehaviour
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
    /// Presses from Left and Right accumulate here, and Update turns two presses inside tapWindow
    /// into a dash.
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
        // The bar is found by the "Mau1" tag when Start runs, so it must already be in the scene.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {

              // The counters grow by real time every frame with no precondition.
              t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
     


        // SS turns on once hoi has been held for more than 2 seconds, because St is reset whenever
        // hoi is off.
        if (St > 2)
        {
            SS = true;
        }

        if (SS == true)
        {
            HetS += Time.deltaTime;
            // SS expires after HetS passes 10 seconds, and only on a frame with no hoi and no
            // active skill. hoi holds HetS at 0, so the 10 seconds start when hoi stops.
            if (HetS > 10)
            {
                if (hoi == false && sk1 == false && sk2 == false && sk3 == false)
                {
                    SS = false;
                    HetS = 0;
                }

            }


        }
        if (hoi == true)
        {
            HetS = 0;
            St += Time.deltaTime;
            // With the base step above, hoi advances the counters at three times real time; 2
            // seconds of hoi adds 6.
            t1 += (Time.deltaTime * 2);
            t2 += (Time.deltaTime * 2);
            t3 += (Time.deltaTime * 2);
        }
        else
        {
            St = 0;
        }


        // No code in this class sets chet back to false, and once it is set, Left and Right no
        // longer count dash taps.
        if (mau <= 0)
        {
            chet = true;
        }
        // Sent to all every frame.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        // ground is recomputed only after this send, so remote animators get the previous frame's
        // value.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }


        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Movement is skipped while hurt, die or dinh is set. When L and R are both set, R is
        // applied second and wins.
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
        // A single tap times out after 0.5 seconds. A second Left or Right press before then
        // triggers the dash branch.
        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else if (tapCount >= 2 && sk2 == false)
        {
            // Sets horizontal speed to 15 times speed, for example 150 with speed 10, and then
            // resets the tap state. While sk2 runs the branch is skipped and the taps remain
            // counted.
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
        // sk1 removes jump lift for just over 1 second, or just over 2 under SS, and then sets
        // jumpHigh to 12.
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

        // sk2 runs for just over 0.7 seconds, and Left, Right and the dash are inactive meanwhile.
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


        // sk3 zeroes speed and jumpHigh for 1.5 seconds and then sets them to 10 and 12, whatever
        // they were before.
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



        // hurt1 drains 1.5 mau per second for hu1 seconds and hurt2 drains 2.5 per second for hu2
        // seconds; for example, an hu2 of 2 costs about 5. Each cancels hoi, and whichever ends
        // first clears hurt and die.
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
    /// Scales the bar's x to mau / MauMax, for example 60 of 120 gives 0.5, and pins it to 0 when
    /// mau is zero or below.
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
    /// The argument order must match the send in Update, with speed sent as the absolute horizontal
    /// velocity.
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
    /// Sets facing by the sign of the x scale and sets L without clearing R. It is ignored during
    /// sk2, and a press counts as a tap only while not hurt, die or chet.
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
    /// One call performs either the ground jump or the single air jump, and landing re-arms the air
    /// jump in Update.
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
    /// Pushes at a quarter of speed toward the facing side and starts the att timer that Update
    /// clears after MaxAttTimer.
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
    /// Requires ground and no hurt, hoi or other skill. t1 is reset but not checked, and the
    /// delayed dash RPC is sent only without SS.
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
    /// After 0.2 seconds it pushes at three times speed toward the current facing.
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
    /// Tags choose hurt1 or hurt2 for the drain rate, and most of them also set die and push the
    /// fighter away from the collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.tag == "danh")
        {
            // The owner alone sends the sound RPC, so the hit sound plays once on each client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // r ranges from 1 to 8, so r == 1 gives a 1-in-8 full-speed push with die; any other
            // value gives a half-speed push.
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
        // Launches vertically at twice jumpHigh, which is zero while sk1 or sk3 is active.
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

        // Pushes at twice speed with jumpHigh lift, the strongest horizontal push among the tags.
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
    /// Fires on every physics step during overlap, so these tags keep re-arming hurt, and cau
    /// re-rolls its 1-in-8 chance each step.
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
    /// dinh holds only while touching a wall in the air; any other contact, or a wall while
    /// grounded, clears it.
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
