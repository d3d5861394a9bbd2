/*
 * Runs a networked 2D fighter. Each frame, Update advances skill counters once an enemy exists,
 * sends animator state and the health bar to all clients, applies held-direction movement, and
 * steps the timers that end attacks, skills, dashes and hurt states. The public input methods only
 * set flags or velocities that Update acts on later. Trigger contacts, matched by tag, set hurt,
 * die and knockback, and the hurt1 and hurt2 flags drain mau until their durations end. Skill 3
 * freezes movement and jumping while it runs.
 */
using UnityEngine;

public class KenshiH : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground,doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// t1 to t3 count seconds since each skill last fired; demSkil1 to demSkil3 count how long the
    /// active skill has been running.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3,t1,t2,t3,max1,max2,max3;
    /// <summary>
    /// hurt blocks movement and skills; hurt1 and hurt2 each drain mau at their own rate until hu1
    /// or hu2 seconds have passed.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    private float ht1,ht2;
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses for the dash; a times the window whose length is held in b.
    /// </summary>
    private int c;
    private float a;
    private float b = 0.5f;
    // Use this for initialization
    void Start () {
        mau = MauMax;
        t1 = 0;t2 = 0;t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The health bar is found by tag, so whichever object carries Mau when this starts is the
        // one rescaled.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
	
	// Update is called once per frame
	void Update () {
        // Counters advance only after an object tagged ene has been found, and not on the frame it
        // is found. hoi's extra 2 x deltaTime below is still added before that.
        if(plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }
        // While hoi is set, the counters grow three times as fast: at 60 fps each frame adds 0.05
        // instead of about 0.0167.
        if(hoi == true)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }
        // Every copy sends Mauu to all clients each frame, and each receiving copy rescales the
        // bar from its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner sends animation state, so remote copies follow the owner's values.
            // ground is still last frame's value here, because it is recomputed just below.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        // OverlapCircle returns a collider or null, converted to true or false; the probe has
        // radius 0.1 around ce and checks layers las only.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Held direction sets horizontal speed only when the fighter is not hurt, not pinned to a
        // wall and not knocked down. If both L and R are set, R wins because it is applied last.
        if (hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if(R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        if(ground == true)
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
        // One press opens a 0.5 second window. A second press inside it brings c to 2, which gives
        // one frame at 15 times speed (150 when speed is 10) before both counters reset.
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
            if (L == true)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }
        // sk1 and sk2 each end after just over 2 seconds. Keeping the timer at zero while inactive
        // makes each use time itself from the start.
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
        // During skill 3, speed and jumpHigh are both zero, so held directions, lunges, jumps and
        // knockbacks carry no force. After 2.5 seconds they are set to 10 and 12 rather than back
        // to their earlier values.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2.5f)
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
        // hurt1 drains 1.5 mau per second and cancels hoi. With hu1 at 2 it costs about 3 mau,
        // then clears hurt and die together.
        if (hurt1 == true)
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
        // hurt2 drains 2.5 per second; with hu2 at 2 that is about 5 mau.
        if (hurt2 == true)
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
    /// With mau 30 of MauMax 100 the bar's x scale is 0.3. Mau at or below zero pins it to 0 rather
    /// than negative.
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
    /// The parameter order must match the call in Update: ground, att, three skill flags, hurt,
    /// die, hoi, chet, then horizontal speed.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    /// Ignored while skill 3 runs, so facing, L and the dash count stay as they were. Otherwise the
    /// press flips the sprite by negating x scale, and it counts toward the dash only when hurt,
    /// die and chet are all false.
    /// </summary>
    public void Left()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    public void Right()
    {
        if (sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Releasing stops both directions and zeroes horizontal speed while keeping vertical speed.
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
    /// A grounded press jumps. An airborne press jumps once more and sets doubleJump, which Update
    /// clears on landing.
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
    /// Gives a lunge at a quarter of speed toward the side the x scale faces; att stays set until
    /// attTimer passes MaxAttTimer.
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
    /// Each skill needs the other two idle, no hurt, hoi off and ground. It does not test its own
    /// flag, so a repeat press resets t1 while demSkil1 keeps running.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground)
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
    /// Random.Range(1, 9) on ints returns 1 to 8, so s == 1 is a 1 in 8 chance of die with
    /// full-speed knockback; otherwise the knockback is half speed. Knockback always points away
    /// from the hitting collider.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner sends the sound, so it plays once per hit across clients.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int s = Random.Range(1, 9);
            if (s == 1)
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
        // da acts like danh, but without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int s = Random.Range(1, 9);
            if (s == 1)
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
        // cau uses hurt2, the faster drain, with the same 1 in 8 roll.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int s = Random.Range(1, 9);
            if (s == 1)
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
        // box knocks the fighter down without changing its velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay, kik and pun launch away and upward at jumpHigh; pun doubles the horizontal part,
        // giving 20 when speed is 10. During skill 3 both parts are zero.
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
        // len and xg launch straight up or down at twice jumpHigh, which is 24 when jumpHigh is
        // 12.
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
    /// Runs every physics step while overlapping. box keeps re-arming, giu keeps hurt1 on so the
    /// drain continues while inside, and cau re-rolls its 1 in 8 chance each step.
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
            int s = Random.Range(1, 9);
            if (s == 1)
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
    /// While touching a wall in the air, dinh stops Update from writing horizontal speed. Any other
    /// contact reported in the same step clears it again.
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
    /// Leaving the wall clears dinh, even while still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
