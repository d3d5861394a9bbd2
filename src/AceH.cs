/*
 * Drives one networked 2D fighter. The public input methods (Left, Right, JuMp, Skill1–3 and
 * others) set flags, and Update turns those flags into velocity, ticks the attack, skill and hurt
 * timers, and drains health while hurt. Trigger callbacks turn hits from tagged colliders into
 * hurt states and knockback, and those states block steering until their timers clear them. Each
 * frame the owning PhotonView sends animator state to every client through Aniim, and Mauu
 * rescales the health bar found under tag "Mau". The base tick of the skill cooldowns t1–t3 waits
 * until an "ene"-tagged object exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AceH : MonoBehaviour {
Rigidbody2D mybody;
Animator myanim;
public float speed;
public float jumpHigh;
/// <summary>
/// L and R are held-direction flags. Left and Right set them, Thooi clears both, and Update turns
/// them into horizontal velocity each frame.
/// </summary>
bool R = false;
bool L = false;

/// <summary>
/// ground is overwritten every Update by a 0.1-radius overlap circle at ce, tested against las.
/// </summary>
public bool ground;
public bool doubleJump;
public Transform ce;
public LayerMask las;

public bool att;
public float attTimer;
public float MaxAttTimer;

public GameObject vong;

/// <summary>
/// sk1–sk3 mark an active skill and demSkil1–3 time it. t1–t3 count up from zero after each use,
/// and Ctr10 compares them with max1–max3 to show skill buttons.
/// </summary>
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

/// <summary>
/// hurt1 and hurt2 are two health-drain states lasting hu1 and hu2 seconds, timed by ht1 and ht2.
/// hurt and die are shared flags that either state clears when its timer ends.
/// </summary>
public bool hurt;
public bool hurt1;
public bool hurt2;
public float hu1;
public float hu2;
float ht1;
float ht2;
public bool die;
public bool chet;
/// <summary>
/// mau is current health and is reset to MauMax in Start. chet is set once mau is zero or below,
/// and nothing in this class sets it back to false.
/// </summary>
public float MauMax;
public float mau;
public bool hoi;
public bool dinh;

GameObject plaa;
public GameObject MMa;
/// <summary>
/// These fields drive the double-tap dash: c counts direction presses, a is the time since the
/// first press, and b is the 0.5 s window.
/// </summary>
int c;
float a;
float b = 0.5f;
// Use this for initialization
void Start () {
    mau = MauMax;
    t1 = 0;
    t2 = 0;
    t3 = 0;
    mybody = GetComponent<Rigidbody2D>();
    myanim = GetComponent<Animator>();
    // The health-bar object is looked up once here by tag, and Mauu rescales it on every client.
    MMa = GameObject.FindGameObjectWithTag("Mau");
}

// Update is called once per frame
void Update () {
    // plaa serves only as a presence check: until an "ene"-tagged object is found, the base
    // cooldown tick below is skipped.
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

    // While hoi is set, the timers gain an extra 2×deltaTime. Together with the base tick,
    // cooldowns then run three times as fast, so with max1 = 6 a skill is ready after 2 s.
    if (hoi == true)
    {
        t1 += 2 * Time.deltaTime;
        t2 += 2 * Time.deltaTime;
        t3 += 2 * Time.deltaTime;
    }

    if (mau <= 0)
    {
        chet = true;
    }
        // Every copy sends this to all clients every frame, so each client rescales the bar from
        // its own local mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        // Only the owner broadcasts animator state, so remote copies mirror the owner's flags. The
        // ground value sent here is still the previous frame's, because the overlap test runs
        // below.
        if (GetComponent<PhotonView>().isMine)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
    
    ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
    // Steering is skipped while hurt, clinging to a wall in the air (dinh) or knocked down, so
    // knockback velocity from the trigger callbacks carries on untouched. If both L and R are set,
    // R wins because it is applied last.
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
    // Touching ground re-arms the air jump that JuMp uses.
    if (ground == true)
    {
        doubleJump = false;
    }

    // After ATTACKK, att stays true until attTimer passes MaxAttTimer, then resets.
    if (att == true)
    {
        attTimer += Time.deltaTime;
        if (attTimer > MaxAttTimer)
        {
            attTimer = 0;
            att = false;
        }
    }

    // The first press opens a b-second window. A second press inside it makes the next Update set
    // velocity to 15×speed in the held direction for one frame, so speed 10 gives ±150. If the
    // window lapses, c returns to 0.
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

    // Each skill flag clears itself after a fixed time (0.5, 1 and 1.5 s). Its counter is zeroed
    // while the skill is inactive, so the next use starts from zero.
    if (sk1 == true)
    {
        demSkil1 += Time.deltaTime;
        if (demSkil1 > 0.5f)
        {
            demSkil1 = 0;
            sk1 = false;
        }
    }
    else
    { demSkil1 = 0f; }
    // Skill 2 freezes walking and jumping by zeroing speed and jumpHigh. It then sets them to 10
    // and 12, not to the values they held before.
    if (sk2 == true)
    {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
        if (demSkil2 > 1)
        {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
            sk2 = false;
        }
    }
    else
    { demSkil2 = 0f; }
    if (sk3 == true)
    {
            // A maxDistance of 1000 makes MoveTowards jump straight to y = -3.8 each frame,
            // pinning the fighter there for the skill's 1.5 s.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 1000);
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
    { demSkil3 = 0f; }
    // hurt1 drains 1.5 health per second and cancels hoi, so hu1 = 2 costs about 3 health. When it
    // ends it clears hurt and die even if hurt2 is still running.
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

    // hurt2 works the same way but drains 2.5 per second for hu2 seconds.
    if (hurt2 == true)
    {
        hoi = false;
            mau -= 2.5f*Time.deltaTime;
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
    /// Sets the bar's x scale to the health fraction: mau 30 of MauMax 100 gives 0.3. Zero or
    /// negative health shows an empty bar.
    /// </summary>
    [PunRPC]
    void Mauu() {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }else
        MMa.transform.localScale = new Vector3(0, 1, 1);
    }

    /// <summary>
    /// Writes the owner's flags and horizontal speed, sent from Update, into animator parameters.
    /// The argument order must match the RPC call in Update.
    /// </summary>
    [PunRPC]

    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh,bool chett,float sp){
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
    /// Ignored during skills 2 and 3. Otherwise it faces left by setting the x scale to -3.5 and
    /// counts a dash press unless hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

    }

    /// <summary>
    /// Works like Left but faces right with an x scale of 3.5.
    /// </summary>
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }

    }

    /// <summary>
    /// Clears both direction flags and stops horizontal motion at once, keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// hoi is cleared by ThoiHoi or by either hurt timer. While it is set, all three skills are
    /// blocked.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi() {
        hoi = false;
    }
    /// <summary>
    /// On the ground this jumps, and in the air it allows one extra jump until Update sees ground
    /// again. The two branches never both run, because both read the same ground value.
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
    /// Gives a forward nudge of a quarter of speed, using the sign of the x scale for facing, so
    /// speed 10 gives 2.5.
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
    /// Needs the fighter grounded, unhurt, not recovering and with no other skill active. It does
    /// not compare t1 with max1; it only resets t1 to start the cooldown.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    /// <summary>
    /// Uses the same gating as Skill1, excluding skills 1 and 3 instead.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            // Sent to all current clients, so each spawns vong 0.2 s later at its own copy's
            // position.
            GetComponent<PhotonView>().RPC("SK3K", PhotonTargets.All);
        }
    }

/// <summary>
/// Spawns vong locally on each client 0.2 s after the RPC, at the fighter's position at that
/// moment.
/// </summary>
IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);

        Instantiate(vong, transform.position, Quaternion.identity);
       
    }
    /// <summary>
    /// Plays this object's AudioSource on every client. The owner triggers it when hit by "danh".
    /// </summary>
    [PunRPC]
    void AudiDau() {
        GetComponent<AudioSource>().Play();
    }

    [PunRPC]
    void SK3K() {
        StartCoroutine(SKK3());
    }
/// <summary>
/// Random.Range(1, 9) returns 1–8, so for "danh", "da" and "cau" a knockdown with full-speed
/// knockback happens one time in eight, and half-speed knockback otherwise. Knockback points away
/// from the collider: if this fighter is to its right, x velocity is positive.
/// </summary>
void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int g = Random.Range(1, 9);
            if (g == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int g = Random.Range(1, 9);
            if (g == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int g = Random.Range(1, 9);
            if (g == 1)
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
                    mybody.velocity = new Vector2(speed/2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed/2, 0);
                }
            }
        }
        // "box" knocks down without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
        }
        // "bay", "kik" and "pun" always knock down and launch the fighter up and away, and "pun"
        // doubles the horizontal push.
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

        // "len" and "xg" throw the fighter straight up or straight down at twice jumpHigh.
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
        /// This runs every physics step while overlapping. "box" and "giu" re-set their hurt states
        /// each step, and "cau" rerolls its knockdown and knockback.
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
                int i = Random.Range(1, 9);
                if (i == 1)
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
                        mybody.velocity = new Vector2(speed/2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed/2, 0);
                    }
                }
            }


        }

        /// <summary>
        /// dinh is true only while touching a wall in the air. Any other contact, or a wall while
        /// grounded, clears it.
        /// </summary>
        void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == ("wall") && ground == false)
        {
            dinh = true;
        }else
        {
            dinh = false;
        }
       


    }


    /// <summary>
    /// Leaving a wall clears dinh so that steering resumes.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == ("wall"))
        {
            dinh = false;
        }
    }

}
