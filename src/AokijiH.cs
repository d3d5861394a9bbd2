/*
 * Runs one networked fighter. The public button methods only set flags or velocities, and Update
 * turns those flags into walking, a double-press dash, timed skills, cooldown counters and damage
 * over time. Trigger and collision callbacks set hurt, die and dinh, which Update and the button
 * methods then read, so these parts share state through fields rather than calls. Every copy
 * broadcasts Mauu each frame to resize the MMa bar, while only the owning PhotonView broadcasts
 * Aniim, so all clients show the owner's animation state. Start fills mybody, myanim, MMa and mau
 * before the first Update.
 */
using UnityEngine;

public class AokijiH : MonoBehaviour
{
    Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Update tests a 0.1-radius circle at this point against the layers in las to set ground.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays true until attTimer passes MaxAttTimer. ATTACKK sets att without zeroing attTimer,
    /// so a repeat attack doesn't extend the window.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// Seconds spent in each active skill. A skill ends when its count passes 1, and the count is
    /// held at 0 while the skill is off.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown counters: each Skill call zeroes its t, and Ctr30 shows the skill's button once t
    /// reaches the matching max, so max1 to max3 act as cooldowns in seconds.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt is the shared flag that blocks walking and skills. hurt1 and hurt2 each drain mau until
    /// ht1 or ht2 passes hu1 or hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;

    public bool hoi;

    public bool dinh;

    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses and a times the wait after the first press. b is the 0.5 s window
    /// in which a second press triggers the dash.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        // mau starts full, so the bar starts at x scale 1.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Replaces any Inspector value with the object tagged "Mau", which Mauu then scales.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    void Update()
    {
        // t1 to t3 advance only once an object tagged "ene" has been found. Until then the lookup
        // repeats each frame, and only the hoi bonus below moves the counters.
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
        
        // hoi adds 2×deltaTime on top, so once plaa is found the counters run three times as fast:
        // a max1 of 6 is reached after 2 seconds.
        if (hoi)
        {
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime; ;
        }

        // chet latches: nothing in this class clears it, and once it is set Left and Right stop
        // counting dash presses.
        if (mau <= 0)
        {
            chet = true;
        }

        // Every copy sends this each frame, owned or not, and each receiver rescales its bar from
        // its own local mau.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // The arguments must stay in Aniim's parameter order. ground is refreshed just below,
            // so the value sent is last frame's.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Holding a direction rewrites horizontal velocity every frame. When hurt, dinh or die is
        // set this step is skipped, so trigger knockback stays in effect. With both L and R true,
        // R is applied last and wins.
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

        // Landing re-arms the air jump that JuMp uses up.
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

        // Dash: after one press, a runs until it passes b and that press is dropped. Two presses
        // inside 0.5 s set horizontal velocity to 15×speed in the held direction, e.g. 150 for
        // speed 10. The next Update's walking step sets it back to speed while the direction is
        // still held.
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
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // A skill zeroes speed and jumpHigh for just over 1 second, then sets them to 10 and 12
        // whatever they were before.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = 10;
                jumpHigh = 12;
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
        {
            demSkil2 = 0;
        }

        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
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

        // hurt1 drains mau at 1.5 per second and cancels hoi until ht1 passes hu1, about 3 mau for
        // hu1 = 2. When it ends it clears die and the shared hurt flag even if hurt2 is still
        // draining. A new hit doesn't zero ht1, so it doesn't lengthen the drain.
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
        // Same pattern at 2.5 per second, e.g. 5 mau over hu2 = 2.
        if (hurt2)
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
    [PunRPC]
    void Mauu()
    {
        // The bar's x scale is mau/MauMax, e.g. 30 of 100 gives 0.3. At or below 0 it is pinned to
        // 0 instead of going negative.
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3((mau / MauMax), 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
        // Runs on every client with the owner's values. The string names must match the Animator
        // controller's parameters.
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

    public void Left()
    {
        // Ignored while sk3 runs. Facing is the sign of the x scale, which ATTACKK reads, and R is
        // left as it was. A press counts toward the dash only when not hurt, die or chet.
        if (!sk3)
        {
            transform.localScale = new Vector3(-3.5f, 3.5f, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;

            }
        }
    }
    public void Right()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(3.5f, 3.5f, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }
    }
    public void Thooi()
    {
        // Releases both directions and stops horizontal motion at once, keeping vertical velocity.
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

    public void JuMp()
    {
        // ground is the value from the last Update. On the ground this sets vertical velocity to
        // jumpHigh. In the air it does so once and sets doubleJump until landing. While a skill
        // has zeroed jumpHigh, a jump sets vertical velocity to 0.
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

    public void ATTACKK()
    {
        // Lunges toward the facing side at a quarter of speed, e.g. 2.5 for speed 10.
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
        // Needs ground, no hurt, no hoi and neither other skill active. It zeroes t1 but doesn't
        // compare it with max1; Ctr30 gates the call by showing b1 only when t1 is ready. A repeat
        // call while sk1 runs zeroes t1 but not demSkil1.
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

    [PunRPC]
    void AudiDau()
    {
        // Plays on every client through the RPC that the owner sends from the "danh" branch.
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // These branches run on whichever client detects the overlap and change only local state.
        // Only the sound goes over the network, and only the owner sends it.
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // Random.Range with ints excludes 9, so the values 1 to 8 give a 1-in-8 chance of die
            // with full-speed knockback; otherwise the push is speed/2. The push points away from
            // the collider by x position and zeroes vertical velocity. While a skill holds speed
            // at 0, the push is 0.
            int randomm = Random.Range(1, 9);
            if (randomm == 1)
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

        // Same roll and push as "danh", without the sound.
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int randomm = Random.Range(1, 9);
            if (randomm == 1)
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

        // Same roll, with the faster hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int randomm = Random.Range(1, 9);
            if (randomm == 1)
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

        // Sets die with no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // Always sets die and throws the fighter away and upward at speed and jumpHigh.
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

        // Launches the fighter straight up at twice jumpHigh; "xg" below sends it straight down.
        if (col.tag == "len")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, (jumpHigh*2));
        }
        if (col.tag == "xg")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        // Like "bay" but with hurt2.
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
        // Twice the horizontal throw of "kik".
        if (col.tag == "pun")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed*2, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*2, jumpHigh);
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // Runs every physics step while overlapping, so the flags are reapplied. With "giu", hurt1
        // restarts right after it ends, keeping mau draining.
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

            // The roll repeats each step, so long contact makes die likely: the chance of no 1
            // over 10 steps is (7/8)^10 ≈ 0.26. Knockback is reapplied each step too.
            int randomm = Random.Range(1, 9);
            if (randomm == 1)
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
        // Called once per touching collider, so another contact in the same step can clear dinh.
        // Touching a wall while grounded also clears it.
        if (col.gameObject.tag == "wall"&&!ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    void OnCollisionExit2D (Collision2D col)
    {
        // Leaving the wall clears dinh so walking resumes.
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
