/*
 * Implements a networked 2D fighter character that works like NarutoH but has no SS state. Update
 * advances skill timers and applies held movement, the double-tap dash, skill durations and damage
 * over time. The owner then pushes animation flags to all clients through Aniim, and Mauu rescales
 * the health bar found by the tag "Mau1". The public input methods only set flags or velocities
 * that Update acts on. Trigger and collision callbacks set hurt, die and dinh from the other
 * collider's tag and apply knockback away from it.
 */
using UnityEngine;

public class YughiJ : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer, MaxAttTimer;

    /// <summary>
    /// sk1–sk3 mark active skills, and demSkil1–3 time how long each has run.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 hold the time since each skill was last used, checked against max1–max3.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt is the shared stun flag. hurt1 drains 1.5 per second for hu1 seconds; hurt2 drains 2.5
    /// per second for hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown that a hurt timer clears. chet is set once mau reaches 0, and nothing
    /// in this class clears it.
    /// </summary>
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses. a times the 0.5 s window b that follows the first press.
    /// </summary>
    private int c;
    private float a, b = 0.5f;

    void Start()
    {
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // An object tagged "Mau1" must exist when Start runs, because Mauu scales it every frame.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    void Update()
    {
        // Timers run from the first frame, with no search for any tagged object. With hoi held
        // they run three times as fast: with max2 = 9, t2 gets there in 3 s.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }

        // Runs on every client's copy of this object, each using its own mau and MauMax.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine == true)
        {
            // Only the owner sends state, and the ten arguments must match the Aniim parameter
            // order. ground is last frame's value, because it is recomputed on the next line.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is skipped while stunned, pressed on a wall in the air, or knocked down. If
        // both directions are held, R wins because it is written last.
        if (!hurt && !dinh && !die)
        {
            if (L)
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            if (R)
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        if (ground)
            doubleJump = false;

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A second press within 0.5 s of the first sets 15 times speed once in the held direction:
        // speed 10 gives 150. Unlike NarutoH, no skill holds this back.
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
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            if (R)
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            a = 0;
            c = 0;
        }
        // Skill1 lasts 1 s and Skill2 lasts 1.5 s. Each timer is zeroed while its skill is
        // inactive.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else demSkil1 = 0;

        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else demSkil2 = 0;
        // Skill3 sets speed and jumpHigh to 0 for 3 s, then writes the fixed values 10 and 12
        // back, replacing whatever they held before.
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else demSkil3 = 0;
        // Light damage cancels hoi and drains 1.5 mau per second until ht1 passes hu1; with hu1 =
        // 2 the loss is about 3 mau. When it ends it clears the shared hurt and die flags.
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
        // Heavy damage drains 2.5 per second for hu2 seconds. New hits do not reset ht1 or ht2, so
        // they do not extend a running drain.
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
    /// Scales the bar's x to the health fraction: mau 45 of MauMax 90 gives 0.5. At 0 or below it
    /// is pinned to 0.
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
    /// Copies the owner's state into each client's Animator. Unlike NarutoH, no SS parameter is
    /// sent or set.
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
    /// Ignored while sk3 is active. The sign of the x scale sets the facing read by ATTACKK. The
    /// press counts toward the dash unless the character is hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }
    /// <summary>
    /// Clears both directions and zeroes horizontal velocity, since Update only writes velocity
    /// while a direction is held.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi stays on until ThoiHoi is called or a damage drain in Update cancels it.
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
    /// Allows one ground jump plus one air jump; doubleJump is re-armed in Update on landing. Jump
    /// height is 0 during Skill3.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground)
        {
            if (!doubleJump)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }
        }
    }

    /// <summary>
    /// Starts an attack that Update ends after MaxAttTimer. It pushes forward at a quarter of speed
    /// in the facing direction taken from the x scale.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        else
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
    }
    /// <summary>
    /// All three skills here need ground and no other active skill, hurt or hoi. Each resets its
    /// own timer, and none of them checks it against maxN.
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
    /// The owner sends this on a "danh" hit, so each client plays the AudioSource once.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Each tag sets hurt and chooses hurt1 or hurt2 for the drain. Knockback points away from the
    /// other collider's x position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes 9, so x is 1 to 8. That gives a 1 in 8 knockdown at
            // full speed; otherwise the push is at half speed.
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed / 2, 0);
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed / 2, 0);
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed / 2, 0);
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        // box knocks the character down without moving it. OnTriggerStay2D repeats this while the
        // two overlap.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // These tags always knock down: bay and kik launch sideways and up, len up at twice
        // jumpHigh, xg down, and pun sideways at twice speed.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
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
                mybody.velocity = new Vector2(speed, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed, jumpHigh);
        }
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            else
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
        }
    }
    /// <summary>
    /// Runs each physics step of overlap. box keeps the knockdown applied, giu keeps a light stun,
    /// and cau re-rolls its 1 in 8 knockdown every step.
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
            int x = Random.Range(1, 9);
            if (x == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed, 0);
                else
                    mybody.velocity = new Vector2(-speed, 0);
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                    mybody.velocity = new Vector2(speed / 2, 0);
                else
                    mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    /// <summary>
    /// dinh is true only for an airborne "wall" contact. Any other ongoing contact clears it, as
    /// does leaving a wall.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
