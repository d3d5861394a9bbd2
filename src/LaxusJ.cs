/*
 * Runs the same networked fighter as LaxusH, with two differences: t1..t3 advance every frame with
 * no need for an "ene" object, and the bar is the object tagged "Mau1". Input methods set flags
 * and velocities, and Update turns them into movement, timed skill and attack states, and
 * hurt-period drain. It broadcasts the bar scale through Mauu from every client, and the owner's
 * animation state through Aniim. Tagged trigger contacts start hurt periods with knockback, and
 * airborne wall contact sets dinh, which blocks steering.
 */
using UnityEngine;

    public class LaxusJ : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    /// <summary>
    /// Ground is an overlap circle of radius 0.1 at ce against the layers in las.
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
    /// Start at 0, grow by deltaTime every frame plus 2 × deltaTime more while hoi, and are reset
    /// to 0 by the matching Skill method.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    /// <summary>
    /// hurt is set with either hurt1 or hurt2 and cleared when either period ends; hu1 and hu2 give
    /// the period lengths.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// chet latches true once mau &lt;= 0; die is cleared at the end of a hurt period.
    /// </summary>
    public bool die;
    public bool chet;

    public float MauMax;
    public float mau;

    /// <summary>
    /// While hoi is set, the counters run three times as fast. Any hurt period clears it each
    /// frame.
    /// </summary>
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    // Use this for initialization
    void Start ()
    {
        // Every spawn starts at full mau with the counters at 0.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Finds the bar by the "Mau1" tag, separate from LaxusH's "Mau" bar.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    // Update is called once per frame
    void Update ()
    {
       
            // Unlike LaxusH, the counters advance from the first frame; with dt = 0.02 each gains
            // 0.02 per frame, or 0.06 while hoi is on.
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (mau <= 0)
        {
            chet = true;
        }

        // Sent by every client's copy, owner or not, so each frame several Mauu calls can arrive.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // The ground flag sent here is from the previous frame, because ground is updated just
            // after.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering waits while hurt, die or dinh is set; if both L and R are set, R wins because
        // it is applied second.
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
        // c counts Left/Right taps and a times the 0.5 s window b. Two taps in time give one
        // update at 15 × speed in the held direction; steering restores ±speed on the next update
        // while the direction is held.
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
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }

            a = 0;
            c = 0;
        }
        // Skills freeze speed and jumpHigh at 0. When they end, both are set to 10 and 12,
        // overwriting their previous values.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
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
            if (demSkil2 > 1f)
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

        // The third skill runs longer than 3 seconds; the other two run longer than 1.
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
        else
        {
            demSkil3 = 0;
        }
        // mau falls by 1.5 per second while hurt1 lasts; with hu1 = 2 that is about 3 in all.
        // Ending it clears hurt and die even if hurt2 is still running.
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
        // hurt2 drains faster, 2.5 per second, for hu2 seconds.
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
    /// Scales the bar by mau / MauMax on each receiving client, using that client's mau; mau 30 of
    /// 60 gives 0.5. At zero or below the scale is held at 0.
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
    /// Writes the sender's flags and absolute horizontal speed into the Animator, so remote copies
    /// animate like the owner.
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
    /// State for tap detection: tap count, elapsed time and the 0.5 s window.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;

    /// <summary>
    /// Blocked during sk3; otherwise it faces left, sets L and counts a tap only when not hurt, die
    /// or chet. R is left as it was.
    /// </summary>
    public void Left()
    {
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);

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
            transform.localScale = new Vector3(4.4f, 4.4f, 1);

            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }

        }
    }
    /// <summary>
    /// Stops both directions and horizontal motion; vertical velocity is kept.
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
    /// One extra jump is allowed in the air; touching ground clears doubleJump. Both jumps use
    /// jumpHigh, which is 0 during a skill.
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
    /// The quarter-speed nudge follows the x-scale sign, so it goes where Left or Right last turned
    /// the fighter.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }
    /// <summary>
    /// All three Skill methods need ground, no hurt and no hoi, and none starts while another skill
    /// runs; the matching counter restarts at 0.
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
    /// Plays the AudioSource; the owner triggers it on all clients on a "danh" hit.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();


    }
    /// <summary>
    /// Random.Range(1, 9) returns 1..8, so a 1 in 8 roll sets die with a full-speed push; other
    /// rolls push at half speed. The push always points away from the collider and zeroes vertical
    /// velocity.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt1 = true;
            hurt = true;
            int ii = UnityEngine.Random.Range(1, 9);
            if (ii == 1)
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt1 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt2 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }

        }
        // "box" only sets the hurt2 period and die, with no push.
        if (col.tag == "box")
        {
            hurt2 = true;
            hurt = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt1 = true;
            hurt = true;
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
        // The vertical launch is twice jumpHigh; "xg" below mirrors it downward.
        if (col.tag == "len")
        {
            hurt2 = true;
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg")
        {
            hurt2 = true;
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik")
        {
            hurt2 = true;
            hurt = true;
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
        // Horizontal push at double speed, plus jumpHigh upward.
        if (col.tag == "pun")
        {
            hurt2 = true;
            hurt = true;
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
    /// Repeats every physics step during overlap: "box" keeps die set, "giu" keeps hurt1 going, and
    /// "cau" rolls its 1 in 8 again on each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt2 = true;
            hurt = true;
            die = true;
        }

      
            if (col.tag == "giu")
            {
                hurt = true;
                hurt1 = true;


            }
        
        if (col.tag == "cau")
        {
            hurt2 = true;
            hurt = true;
            int i = UnityEngine.Random.Range(1, 9);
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
                    mybody.velocity = new Vector2(speed / 2f, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2f, 0);
                }
            }
        }
    }
    /// <summary>
    /// dinh becomes true only for a wall contact while airborne; any other contact reported in the
    /// same step can set it back to false.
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
    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
