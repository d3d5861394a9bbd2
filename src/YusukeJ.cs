/*
 * Controls one networked 2D fighter that is driven by button methods, with per-frame timers for
 * attacks, dashes, skills and hurt states. The owner's PhotonView broadcasts the state flags
 * through Aniim so each client's Animator matches, and every copy sends Mauu to scale MMa from
 * mau. Trigger and collision callbacks start hurt states whose knockback depends on the tag hit.
 * The t counters here advance from the first frame, and the skills differ in duration and in what
 * they freeze.
 */
using UnityEngine;

public class YusukeJ : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Left and Right set these flags, Thooi clears them, and Update reads them to set horizontal
    /// velocity.
    /// </summary>
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// ground is true when a 0.1-radius circle at ce overlaps a layer in las.
    /// </summary>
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
    /// <summary>
    /// Counters that grow over time and are zeroed when the matching skill starts. Ctr8_8 compares
    /// JojoJ's counters of the same names with max1 to max3.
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
    /// <summary>
    /// Durations in seconds of hurt1 and hurt2, measured by ht1 and ht2.
    /// </summary>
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
    /// Dash state: c counts presses, a times the wait after the first, and b caps it at 0.5 s.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

	// Use this for initialization
	void Start ()
    {
        mau = MauMax;

        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        // MMa is looked up by the "Mau1" tag.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update ()
    {
        // The counters advance every frame, with no wait for another object.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // hoi adds 2 × deltaTime on top of the base rate, so one second of hoi raises each t by 3.
        if(hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Every copy sends this each frame, so each client refreshes MMa from its own mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);

        if (GetComponent<PhotonView>().isMine)
        {
            // Owner only. The ground value sent is from the previous frame, since it is recomputed
            // on the next line.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All,
ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Movement input is ignored while hurt, dinh or die is set. R overrides L when both are
        // true.
        if (!hurt && !dinh && !die)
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

        // A second counted press within 0.5 s of the first gives one frame at 15 × speed; for
        // example, speed 8 gives 120. Otherwise c resets after the window.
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

        // sk1 only marks a 1.5 s state for the Animator and does not change speed or jumpHigh.
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // sk2 lasts just over 1 s and, unlike JojoH's version, leaves movement untouched.
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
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

        // sk3 holds jumpHigh at 0 for over 1 s, then sets it to 12.
        if (sk3 == true)
        {
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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

        // hurt1 drains 1.5 mau per second until ht1 passes hu1. For example, hu1 = 1 costs about
        // 1.5. Its end clears hurt and die regardless of hurt2.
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

        // hurt2 drains 2.5 per second for hu2 seconds, and both hurt states keep hoi off.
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
    /// Scales MMa on x to mau / MauMax, and to 0 once mau is not positive. For example, 50 of 200
    /// gives 0.25.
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
    /// Applies the owner's broadcast flags to this client's Animator, with the absolute x velocity
    /// as "speed".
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

    #region Nut
    /// <summary>
    /// Always flips the character to face left and sets L. It counts toward the dash only when not
    /// hurt, die or chet.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        L = true;

        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(4.4f, 4.4f, 1);
        R = true;

        if (!hurt && !die && !chet)
        {
            c += 1;
        }
    }
    /// <summary>
    /// Clears both directions and zeroes x velocity, keeping y.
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
    /// Since ground is the same value in both checks, only one branch runs. A mid-air jump is
    /// allowed once, until landing clears doubleJump.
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
    /// Nudges the player at speed / 4 toward the side given by the sign of the x scale.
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
    /// Skills start only when grounded, not hurt, not in hoi and with no other skill active. Each
    /// start zeroes its counter.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0f;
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
    #endregion

    /// <summary>
    /// Triggered for all clients by the owner when a "danh" hit arrives.
    /// </summary>
    [PunRPC]
    private void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Tags are checked independently. For "danh", "da" and "cau", Random.Range(1, 9) gives an int
    /// from 1 to 8, so ch == 1 (1 in 8) sets die with a full-speed knockback; otherwise the
    /// knockback is half speed. The push is always away from the collider along x, and y is zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh" )
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All); 
            hurt = true;
            hurt1 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        // "box" marks hurt without any knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // "bay", "kik" and "pun" throw the player away and up at jumpHigh; "pun" uses twice the
        // speed.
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

        // "len" and "xg" push straight up or down at twice jumpHigh.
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
    /// Called on every physics step while overlapping, so "box" and "giu" keep hurt active and
    /// "cau" re-rolls its 1-in-8 case on each step.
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
            int ch = Random.Range(1, 9);
            if (ch == 1)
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
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

    }
    /// <summary>
    /// dinh is set while touching a "wall"-tagged object in the air, which suspends input movement
    /// in Update.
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
    /// <summary>
    /// Leaving a wall contact clears dinh.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
