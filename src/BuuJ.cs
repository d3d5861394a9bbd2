/*
 * Drives one networked 2D fighter whose health bar is the object tagged "Mau1". Input methods set
 * flags, Update converts them into velocity and expires timed states, and physics callbacks raise
 * hurt and knockdown flags that drain mau. Each frame, every copy asks all clients to rescale the
 * bar, and the owning copy broadcasts its Animator state. The skill timers t1–t3 advance
 * unconditionally here. Skill2 also broadcasts an RPC that spawns Datt and launches the body
 * toward the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuuJ : MonoBehaviour {

    /// <summary>
    /// Filled in Start; every input method and Update rely on them being set.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Base horizontal speed. Dash, lunge and knockback are multiples or fractions of it.
    /// </summary>
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags. Thooi clears both; if both are set, R is applied last in Update and
    /// wins.
    /// </summary>
    bool R;
    bool L;


    // nhay chen
    public bool ground;
    /// <summary>
    /// Set by the air jump and cleared by Update on any grounded frame.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// The ground probe tests a 0.1-radius circle at ce against the layers in las.
    /// </summary>
    public Transform ce;
    public LayerMask las;


    /// <summary>
    /// Cleared after MaxAttTimer seconds, or at once every frame while sk2 runs.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    // skil
    public GameObject Datt;
    /// <summary>
    /// The Skill methods only start one of these flags when the other two are false.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Zeroed when the matching skill starts, then advanced every frame, faster while hoi is set.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    //hurt
    public bool hurt;
    /// <summary>
    /// Drain selectors: hurt1 takes 1.5 per second for hu1 seconds, and hurt2 takes 2.5 per second
    /// for hu2 seconds, timed by ht1 and ht2.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die blocks steering until a hurt window ends. chet is set when mau reaches 0 and nothing in
    /// this class clears it.
    /// </summary>
    public bool die;
    public bool chet;



    // mau
    public float MauMax;
    /// <summary>
    /// Set to MauMax at start and only lowered afterwards.
    /// </summary>
    public float mau;

    /// <summary>
    /// hoi speeds up the timers and blocks skills. Any active hurt window clears it each frame.
    /// </summary>
    public bool hoi;

    /// <summary>
    /// Wall-hold flag written by the collision callbacks; steering is skipped while it is true.
    /// </summary>
    public bool dinh;


    private GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// Double-tap dash state: c is the press count, a the time since the first press, and b the 0.5
    /// s window.
    /// </summary>
    int c;
    float a;
    private float b = 0.5f;


    // Use this for initialization
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // Every BuuJ copy looks up the same tag, so with one "Mau1" object they all drive that
        // bar.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
	
	// Update is called once per frame
	void Update () {

        // Base advance of one second per second.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;


        if (hoi)
        {
            // Extra advance while hoi is set, giving triple speed. For example, a 0.1 s frame adds
            // 0.3.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;

        }
      
        // This is sent every frame by each instance. Here it is sent before the
        // zero-health check.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        // chet latches once mau is 0 or below.
        if (mau <= 0)
        {
            chet = true;
        }
        if (GetComponent<PhotonView>().isMine)
        {
            // The owner broadcasts its state. ground still holds the previous frame's probe result
            // because the probe runs below.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering only changes x velocity and is skipped while hurt, wall-held or knocked down.
        if (hurt == false && dinh == false && die == false)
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
            // Landing restores the air jump.
            doubleJump = false;
        }
        if (att)
        {
            attTimer = attTimer + Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // With one press pending, the window closes once a exceeds 0.5 s. Presses 0.3 s apart
        // therefore dash, but presses 0.6 s apart do not.
        if (c == 1)
        {
            a = a + Time.deltaTime;

            if (a > b)
            {

                c = 0;
                a = 0;
            }
        }

        else if (c >= 2)
        {
            // A second press inside the window gives one frame of 15×speed in the held direction
            // (speed 4 gives 60), and then the counters reset.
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

        //skill

        if (sk1)
        {
            // The sk1 counter runs only while sk1 is set and is zeroed otherwise.
            demSkil1 = demSkil1 + Time.deltaTime;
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

        if (sk2)
        {
            // Attacks cannot run during sk2.
            att = false;
            demSkil2 = demSkil2 + Time.deltaTime;
            // After 0.25 s, whenever either axis drops below 5, the body is relaunched toward the
            // origin by quadrant. For example, at (2, -3) it gets (-40, 30). When x is between -1
            // and 0, or y is exactly 0, no branch matches.
            if ((Mathf.Abs(mybody.velocity.x) < 5f) || (Mathf.Abs(mybody.velocity.y) < 5f))
            {
                if (demSkil2 > 0.25f)
                {
                    if (transform.position.x < -1)
                    {

                        if (transform.position.y < 0)
                        {

                            mybody.velocity = new Vector2(40, 30);
                        }
                    }
                    if (transform.position.x > 0)
                    {
                        if (transform.position.y < 0)
                        {
                            mybody.velocity = new Vector2(-40, 30);
                        }
                    }

                    if (transform.position.x > 0)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(-40, -30);
                        }
                    }

                    if (transform.position.x < -1)
                    {
                        if (transform.position.y > 0)
                        {
                            mybody.velocity = new Vector2(40, -30);
                        }
                    }

                }
            }
            demSkil2 = demSkil2 + Time.deltaTime;

            // The end of sk2 restores gravityScale to 3; SKK2 had zeroed it.
            if (demSkil2 > 3)
            {
                demSkil2 = 0;
                mybody.gravityScale = 3;
                sk2 = false;
            }

        }
        else
        {
            demSkil2 = 0;
        }

        if (sk3)
        {
            // sk3 ends once its counter passes 1 s.
            demSkil3 = demSkil3 + Time.deltaTime;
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

        //het skill

        if (hurt1)
        {
            hoi = false;


            // For example, hu1 = 1.5 drains 2.25 health. mau is not clamped at 0; Mauu draws any
            // non-positive value as an empty bar.
            mau = mau - 1.5f * Time.deltaTime;
            ht1 = ht1 + Time.deltaTime;
            if (ht1 > hu1)
            {
                // This clears the shared hurt and die flags even when the other hurt window is
                // still active.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        if (hurt2)
        {

            hoi = false;


            // Faster drain; when both windows are active, both drains apply in the same frame.
            mau = mau - 2.5f * Time.deltaTime;
            ht2 = ht2 + Time.deltaTime;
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
    /// Each receiver scales its own MMa by its own mau/MauMax. For example, 25 of 50 gives 0.5, and
    /// non-positive health gives 0.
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
    /// Applies the owner's broadcast flags and |velocity.x| to this client's Animator. The names
    /// must match the controller's parameters.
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
    /// Blocked during sk2 or sk3. Otherwise it turns the fighter left through the x scale and
    /// counts a dash press unless hurt, knocked down or chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false) {
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
            L = true;
            if (hurt == false && die == false && chet == false) {
                c++;
            }
        }
    }

    /// <summary>
    /// Mirror of Left. The positive scale is what ATTACKK reads as facing right.
    /// </summary>
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c++;
            }
        }
    }

    /// <summary>
    /// Stops horizontal motion and clears both directions. Vertical motion is untouched.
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
    /// ground is unchanged between the two checks, so a call performs either the ground jump or the
    /// single air jump, never both.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Lunges at speed/4 in the facing direction taken from the sign of the x scale. There are no
    /// state checks.
    /// </summary>
    public void ATTACKK() {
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
    /// Needs ground contact, no hurt, no hoi, and neither of the other skills active.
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
    /// sk2 is set only on the calling instance, while the launch below runs on every client.
    /// </summary>
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)

        {
            t2 = 0;
            sk2 = true;
            // This is not buffered, so late joiners do not replay past charges or the Datt
            // spawn.
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);

        }
    }

    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// Stops the body, disables gravity and spawns Datt at the prefab's own position. After 0.2 s
    /// it launches toward the origin by quadrant; for example, at (-1, -2) it gets (40, 30). Only
    /// Update's sk2 branch turns gravity back on.
    /// </summary>
    IEnumerator SKK2()
    {
        mybody.velocity = new Vector2(0, 0);
        mybody.gravityScale = 0;
        Instantiate(Datt, Datt.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        if (transform.position.x < 0)
        {

            if (transform.position.y < 0)
            {

                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, 30);
            }
        }
        if (transform.position.x > 0)
        {
            if (transform.position.y < 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, 30);
            }
        }

        if (transform.position.x > 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(-40, -30);
            }
        }

        if (transform.position.x < 0)
        {
            if (transform.position.y > 0)
            {
                mybody.velocity = new Vector2(0, 0);
                mybody.velocity = new Vector2(40, -30);
            }
        }

    }
    /// <summary>
    /// Same start rules as the other skills, excluding sk1 and sk2.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [PunRPC]
    void AudiDau()
    {
        // Plays this object's AudioSource on each client that receives the RPC.
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The response is chosen by the collider's tag, and each tag block runs independently. "danh",
    /// "da" and "cau" push the fighter away from the collider horizontally, with vertical velocity
    /// zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owning copy sends, giving one sound per client per hit.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int rd;
            // Integer Random.Range yields 1–8, so a full-speed knockdown occurs 1 time in 8;
            // otherwise the push is half speed with no knockdown.
            rd = Random.Range(1, 9);
            if (rd == 1)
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
            else {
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
            int rd;
            rd = Random.Range(1, 9);
            if (rd == 1)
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
            else {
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
            int rd;
            rd = Random.Range(1, 9);
            if (rd == 1)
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
        // Knockdown with the faster hurt2 drain and no push.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Knockdown that throws the fighter up and away from the collider, with the slower drain.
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
        // "len" launches straight up and "xg" straight down, both at twice jumpHigh.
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

        // Like "kik", but twice as fast horizontally.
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
    /// Repeats every physics step during overlap. "box" and "giu" re-arm their hurt window as soon
    /// as it closes, and "cau" re-rolls its knockdown and push each step.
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
            int rd;
            rd = Random.Range(1, 9);
            if (rd == 1)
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
    /// Each call overwrites dinh, so the last contact reported in a step decides the value. A wall
    /// touched while grounded does not hold the fighter.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            if (ground == false)
            {
                dinh = true;
            }
            else
            {
                dinh = false;
            }
        }
        else {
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
