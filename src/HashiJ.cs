/*
 * Runs one networked 2D fighter without a dash or SS state. UI buttons call the public methods,
 * which set flags or velocities. Update times the attack, three skills and two hurt kinds, applies
 * walking, and sends animator values and the bar scale to all clients through Photon RPCs. Trigger
 * and collision callbacks set hurt, die and dinh by the touched tag, and these block input until
 * hurt timers clear them. Cooldowns t1 to t3 start only once an "ene" object is found.
 */
using UnityEngine;

public class HashiJ : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// speed starts at 0, so walking, knockback and the lunge do nothing until it is set in the
    /// Inspector.
    /// </summary>
    public float speed = 0, jumpHigh = 12;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att lasts MaxAttTimer seconds after ATTACKK.
    /// </summary>
    public float attTimer = 0, MaxAttTimer;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// St counts continuous seconds of hoi and is zeroed when hoi is off.
    /// </summary>
    public float demSkil1 = 0, demSkil2 = 0, demSkil3 = 0, St, HetS;
    /// <summary>
    /// The controller shows a skill button once t1, t2 or t3 reaches its max.
    /// </summary>
    public float t1, t2, t3, max1 = 1, max2 = 3, max3 = 15;
    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// hu1 and hu2 are the hurt durations. ht1 and ht2 count toward them.
    /// </summary>
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    public bool chet;
    /// <summary>
    /// Start copies MauMax into mau, so the 2 only holds before Start.
    /// </summary>
    public float MauMax = 100, mau = 2;
    public bool hoi;

    /// <summary>
    /// dinh is set while against a "wall" in the air and blocks walking.
    /// </summary>
    public bool dinh;

    private GameObject plaa;
    public GameObject MMa;

    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
    void Update()
    {
        // Until an "ene" object exists, the search repeats every frame and the cooldowns stay
        // frozen.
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
        // hoi adds 2x deltaTime on top, so cooldowns run three times as fast once plaa is found.
        // For example, max3 = 15 is reached in 5 s.
        if (hoi == true)
        {
            St += Time.deltaTime;
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            St = 0;
        }
        if (mau <= 0) { chet = true; }
        // Every client sends Mauu for this object each frame, and each copy redraws from its own
        // mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All, null);
        // Only the owner sends animator state. ground is last frame's value, because the check
        // follows.
        if (GetComponent<PhotonView>().isMine == true)
        {
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        // The ground check tests a 0.1-unit circle at ce against the layers in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking keeps the vertical speed, and R wins if both flags are set. It is skipped while
        // hurt, die or dinh are set.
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
        // Reaching the ground restores the air jump.
        if (ground == true)
            doubleJump = false;
        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // sk1 ends after just over 1 s, sk2 after 2 s and sk3 after 1 s. Counters are zeroed while
        // off.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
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
            if (demSkil2 > 2)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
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
        // hurt1 drains 1.5 mau per second and hurt2 drains 2.5, without touching hoi. For example,
        // hu1 = 2 drains 3 mau. Either timer ending clears hurt and die for both.
        if (hurt1 == true)
        {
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
        if (hurt2 == true)
        {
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
    /// Scales MMa on x by mau / MauMax, so 50 of 100 gives 0.5. At or below zero the scale is
    /// pinned to 0.
    /// </summary>
    [PunRPC]
    private void Mauu()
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
    /// Copies the owner's ten values into the Animator. The order must match the call in Update.
    /// </summary>
    [PunRPC]
    private void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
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
    /// Flips x scale to -3 and sets L until Thooi.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3, 3, 1);
        L = true;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3, 3, 1);
        R = true;
    }
    /// <summary>
    /// Release handler: clears both directions and zeroes horizontal speed.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi speeds cooldowns and blocks skills. Being hurt does not clear it.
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
    /// Only one jump fires per call. doubleJump allows one air jump until Update sees ground again.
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
    /// Lunges at a quarter of speed toward the facing given by the x scale sign.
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
    /// Skill1 needs ground. All three refuse while hurt, during hoi or while another skill runs,
    /// and none checks its cooldown.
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
    /// <summary>
    /// Plays the AudioSource on every client, sent by the owner on a "danh" hit.
    /// </summary>
    [PunRPC]
    private void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Each tag sets hurt and a hurt kind. Random.Range(1, 9) gives 1 to 8, so one hit in eight
    /// sets die with a full-speed push and the rest push at speed/2. The push is away from the
    /// collider with zero vertical speed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All, null);
            hurt = true;
            hurt1 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
            int a = Random.Range(1, 9);
            if (a == 1)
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
        // "box" sets die with no push. "bay" and "kik" throw sideways at speed and up at jumpHigh,
        // and "pun" throws at twice speed. "len" throws up at twice jumpHigh and "xg" down.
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
    /// Stay repeats each physics step, so these flags come back right after a hurt timer clears
    /// them.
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
        // Inside "cau" the one-in-eight roll and the push repeat every physics step.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
    /// dinh holds only while touching a wall off the ground. A stay from any other contact clears
    /// it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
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
    /// <summary>
    /// Leaving the wall re-enables walking.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
