/*
 * Runs a networked 2D fighter with the same state machine as AceH. Input methods set flags, and
 * Update turns them into velocity, ticks the attack, skill and hurt timers, and drains health.
 * Trigger callbacks turn tagged hits into hurt, knockdown and knockback. The owner broadcasts
 * animator state each frame through Aniim, and Mauu scales the bar found under tag "Mau1". Unlike
 * AceH, skill cooldowns t1–t3 tick from the first frame without waiting for an "ene" object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AceJ : MonoBehaviour {
Rigidbody2D mybody;
Animator myanim;
public float speed;
public float jumpHigh;
/// <summary>
/// Left and Right set these direction flags and Thooi clears them. Update applies them as velocity.
/// </summary>
bool R = false;
bool L = false;

public bool ground;
public bool doubleJump;
public Transform ce;
public LayerMask las;

public bool att;
public float attTimer;
public float MaxAttTimer;

public GameObject vong;

/// <summary>
/// An active skill is flagged by sk1–sk3 and timed by demSkil1–3. t1–t3 restart at zero on use and
/// count toward max1–max3.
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
/// The hurt1 and hurt2 drains last hu1 and hu2 seconds, measured by ht1 and ht2. Their expiry also
/// clears hurt and die.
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
public float MauMax;
/// <summary>
/// mau starts at MauMax. chet is set once mau is zero or below and is never cleared here.
/// </summary>
public float mau;
public bool hoi;
public bool dinh;

GameObject plaa;
public GameObject MMa;
/// <summary>
/// c, a and b are the double-tap dash state: the press count, the elapsed time and the 0.5 s
/// window.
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
    // This health bar is found under tag "Mau1" rather than AceH's "Mau".
    MMa = GameObject.FindGameObjectWithTag("Mau1");
}

// Update is called once per frame
void Update () {

   // The cooldowns advance every frame, and while hoi is set they gain another 2×deltaTime, which
   // is three times normal speed.
   t1 += Time.deltaTime;
   t2 += Time.deltaTime;
   t3 += Time.deltaTime;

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
    // Every copy sends this each frame, and each receiver scales the bar from its own mau.
    GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
    // Only the owner sends animator state. ground is still last frame's value here, because the
    // overlap check runs below.
    if (GetComponent<PhotonView>().isMine)
    {
        GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
    }
    ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
    // Steering is skipped while hurt, knocked down or stuck to a wall in the air, so knockback
    // keeps its velocity. If both L and R are set, R takes effect.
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

        // att is held for just over MaxAttTimer seconds after ATTACKK.
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

    // A second direction press within b seconds of the first dashes at 15×speed for one frame, so
    // speed 10 gives ±150. A lapsed window resets c.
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

    // Skills end after 0.5, 1 and 1.5 s respectively. Idle counters stay at zero.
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
    // During skill 2, speed and jumpHigh are zero. At the end they are set to 10 and 12, not to
    // their earlier values.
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
            // A 1000-unit step snaps y to -3.8 every frame of skill 3.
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
    // hurt1 cancels hoi and drains 1.5 health per second, so hu1 = 2 costs about 3. Its expiry
    // clears hurt and die for both drains.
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

    // hurt2 drains 2.5 per second until ht2 passes hu2.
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
    /// The bar's x scale is mau / MauMax, so 30 of 100 gives 0.3. At zero or below the bar is
    /// empty.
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
    /// Parameters arrive in the order Update sends them and map one-to-one onto animator
    /// parameters.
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
    /// Blocked during skills 2 and 3. It faces left with an x scale of -3.5 and counts toward a
    /// dash unless hurt, knocked down or dead.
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
    /// Faces right with an x scale of 3.5, otherwise working like Left.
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
    /// Stops horizontal motion immediately while keeping vertical velocity.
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
    public void ThoiHoi() {
        hoi = false;
    }
    /// <summary>
    /// The ground jump and the single air jump are exclusive, because both branches test the same
    /// ground value. Update re-arms the air jump on landing.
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
    /// Nudges forward at speed / 4 in the facing direction given by the sign of the x scale.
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
    /// This gating (grounded, unhurt, not recovering, no other skill) is the only check. t1 is
    /// reset but not compared with max1.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }
    }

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
            // Sent to all, so every client runs the delayed vong spawn.
            GetComponent<PhotonView>().RPC("SK3K", PhotonTargets.All);
        }
    }

/// <summary>
/// After 0.2 s, instantiates vong locally where the fighter stands at that moment.
/// </summary>
IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);

        Instantiate(vong, transform.position, Quaternion.identity);
       
    }
    /// <summary>
    /// Plays the hit sound on every client when the owner is struck by "danh".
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
/// For "danh", "da" and "cau", Random.Range(1, 9) yields 1–8: a roll of 1 knocks down with
/// full-speed knockback, and any other roll gives half speed. The push is always away from the
/// collider along x.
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
        // A "box" hit knocks down but leaves velocity alone.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            
        }
        // "bay", "kik" and "pun" knock down and launch up and away, and "pun" doubles the push.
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

        // "len" launches up and "xg" down, each at twice jumpHigh.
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
        /// This repeats each physics step while overlapping, so "cau" rerolls its knockdown and
        /// knockback every step.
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
        /// Only wall contact while airborne sets dinh. Every other contact clears it.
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
    /// Leaving a wall re-enables steering.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == ("wall"))
        {
            dinh = false;
        }
    }

}
