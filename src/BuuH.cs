/*
 * Drives one networked 2D fighter. Public input methods set direction, jump, attack and skill
 * flags, and Update turns those flags into Rigidbody2D velocity while counting down each timed
 * state. Trigger and collision callbacks raise hurt, knockdown (die) and wall-hold (dinh) flags,
 * which block steering and drain mau over time. Every frame, each copy asks all clients to rescale
 * the health bar tagged "Mau", and the owning copy broadcasts its flags so every client's Animator
 * shows the same state. Skill2 also sends an RPC whose coroutine spawns Datt and launches the body
 * diagonally toward the world origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuuH : MonoBehaviour {

    /// <summary>
    /// Cached in Start; Update and every input method dereference them, so input calls must come
    /// after Start has run.
    /// </summary>
    private Rigidbody2D mybody;
    private Animator myanim;

    /// <summary>
    /// Base horizontal speed. The dash uses 15×, the attack lunge speed/4, and knockbacks speed/2,
    /// speed or 2×speed.
    /// </summary>
    public float speed;
    /// <summary>
    /// Vertical velocity set by each jump. Some hits launch at jumpHigh or at ±2×jumpHigh.
    /// </summary>
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Right/Left and cleared together by Thooi. If both are true,
    /// Update applies R second, so R wins.
    /// </summary>
    bool R;
    bool L;


    // nhay chen
    public bool ground;
    /// <summary>
    /// Becomes true when the air jump is used. Update clears it on any frame where ground is true.
    /// </summary>
    public bool doubleJump;
    /// <summary>
    /// Ground probe: a circle of radius 0.1 at ce, tested against the layers in las.
    /// </summary>
    public Transform ce;
    public LayerMask las;


    /// <summary>
    /// att stays true for MaxAttTimer seconds after ATTACKK. While sk2 is active, Update forces it
    /// back to false every frame.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    // skil
    public GameObject Datt;
    /// <summary>
    /// Skill1, Skill2 and Skill3 each refuse to start while either of the other two flags is set.
    /// Each flag times out through its demSkil counter.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Each is reset to 0 when its skill starts and then grows with time, faster while hoi is set.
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
    /// hurt1 drains mau at 1.5 per second and hurt2 at 2.5 per second. ht1 and ht2 time those
    /// windows against hu1 and hu2. For example, hu2 = 2 drains 5 health.
    /// </summary>
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is a knockdown flag that blocks steering and is cleared when a hurt window ends. chet
    /// latches once mau reaches 0, and nothing in this class clears it.
    /// </summary>
    public bool die;
    public bool chet;



    // mau
    public float MauMax;
    /// <summary>
    /// Starts at MauMax in Start. Hurt windows lower it and nothing here raises it, so the bar
    /// scale mau/MauMax only shrinks.
    /// </summary>
    public float mau;

    /// <summary>
    /// Set by HoiSkil and cleared by ThoiHoi or by any hurt tick. While set, it blocks starting any
    /// skill.
    /// </summary>
    public bool hoi;

    /// <summary>
    /// True while touching a wall in the air. Update skips steering while it is set.
    /// </summary>
    public bool dinh;


    /// <summary>
    /// The first object found with the "ene" tag. Update keeps retrying the lookup while this is
    /// null, and the t timers do not advance until it is found.
    /// </summary>
    private GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// c counts Left/Right presses for the double-tap dash, a measures the time since the first
    /// press, and b is the 0.5 s window for the second press.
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
        // Every BuuH copy looks up the same tag, so with a single "Mau" object all copies scale
        // the same bar.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
	
	// Update is called once per frame
	void Update () {

        // Until an "ene" object exists, the lookup repeats each frame and the base timer advance
        // below is skipped.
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

        if (hoi)
        {
            // This is added on top of the base advance. With plaa found and a 0.1 s frame, each
            // timer gains 0.3, which is triple speed.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;

        }
      

        // chet latches here and is what the Animator receives as "chet".
        if (mau <= 0)
        {
            chet = true;
        }
        // This is sent every frame by every instance, mine or not.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts. ground is still the previous frame's value because the
            // probe runs on the next line.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is skipped while hurt, wall-held or knocked down. Only x changes, so falling
        // and jumping continue.
        if (hurt == false && dinh == false && die == false) {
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
                // Any grounded frame restores the air jump.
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
            // After a single press, a counts up; once it passes b (0.5 s) with no second press,
            // the dash window closes. For example, presses 0.3 s apart reach the dash branch,
            // while presses 0.6 s apart do not.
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
                // This is a second press inside the window. For one frame, x velocity becomes
                // 15×speed in the held direction (speed 5 gives 75), and then the counters reset.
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
                // sk1 clears once its counter passes 1 s. The else branch zeroes the counter so
                // that the next use starts fresh.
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
                // Attacks are cancelled for the whole of sk2.
                att = false;
                demSkil2 = demSkil2 + Time.deltaTime;

                // After 0.25 s, whenever either axis is slower than 5, the body is relaunched
                // toward the origin according to its quadrant. For example, at (-3, 2) it gets
                // (40, -30). An x between -1 and 0, or a y of exactly 0, matches no branch and
                // leaves the velocity unchanged.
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




                // When sk2 ends, gravityScale returns to 3; SKK2 had set it to 0.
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
                // sk3 follows the same one-second pattern as sk1.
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

            if (hurt1)
            {
                hoi = false;
                // Draining stops when ht1 passes hu1. For example, hu1 = 2 drains 3 health. mau is
                // not clamped, so it can go below 0; Mauu then shows an empty bar.
                mau = mau - 1.5f * Time.deltaTime;
                ht1 = ht1 + Time.deltaTime;
                if (ht1 > hu1)
                {
                    // The end of this window clears hurt and die even if hurt2 is still running.
                    die = false;
                    ht1 = 0;
                    hurt = false;
                    hurt1 = false;
                }
            }

            if (hurt2)
            {
                hoi = false;
                // hurt2 runs a separate 2.5-per-second drain with its own ht2 timer; if both flags
                // are set, both drains apply in the same frame.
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
    /// Each receiving copy scales its own MMa from its own mau. For example, 40 of 100 gives an x
    /// scale of 0.4, and 0 or below gives 0.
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
    /// Copies the owner's flags and |velocity.x| into this client's Animator. The parameter names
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
    /// Ignored during sk2 or sk3. Otherwise it faces left through a negative x scale and counts a
    /// dash press unless the fighter is hurt, knocked down or has chet set.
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
    /// Mirror of Left; the positive x scale is what ATTACKK reads as facing right.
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
    /// Release of either direction: both flags clear and horizontal motion stops, but vertical
    /// motion is kept.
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
    /// ground comes from the last Update, and it does not change between the two checks, so at most
    /// one jump applies per call. The second check is the single air jump.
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
    /// The lunge of speed/4 follows the facing given by the sign of the x scale. This method has no
    /// state guard.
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
    /// Starts only when grounded, not hurt, not in hoi, and with no other skill active.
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
            // Setting sk2 locally starts the Update timing. The RPC below runs the launch on every
            // client.
            t2 = 0;
            sk2 = true;
            // Sent to all current clients; a late joiner does not replay past charges.
            GetComponent<PhotonView>().RPC("SK2K", PhotonTargets.All);

        }
    }

    [PunRPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// Freezes motion and gravity and spawns Datt at Datt's own stored position. After 0.2 s it
    /// launches toward the origin by quadrant; for example, at (2, -1) the velocity becomes (-40,
    /// 30). Gravity is restored only by the sk2 branch of Update.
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
    public void Skill3()
    {
        // Uses the same start conditions as Skill1, with sk1 excluded instead of sk3.
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [PunRPC]
    void AudiDau()
    {
        // Plays this object's AudioSource on whichever client receives the RPC.
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The effect depends on the other collider's tag, and each tag's block is checked
    /// independently. "danh", "da" and "cau" push the fighter away from the collider horizontally,
    /// with vertical velocity zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only the owner sends, so each hit on the owning copy triggers one sound per client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            int rd;
            // Integer Random.Range excludes the maximum, so rd is 1–8 and a knockdown with
            // full-speed push happens 1 time in 8; otherwise the push is at half speed.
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
        // Knockdown with the faster drain and no knockback.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // Knockdown that launches the fighter up and away from the collider, using the slower
        // hurt1 drain.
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
        // These two tags launch straight up or straight down at twice jumpHigh.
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

        // Like "kik", but with double horizontal speed.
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
    /// Called every physics step while overlapping. "box" and "giu" keep re-raising their flags, so
    /// a hurt window restarts as soon as it ends. "cau" re-rolls the knockdown and knockback every
    /// step.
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
    /// Each call overwrites dinh, so with several contacts the last one reported in a step decides.
    /// Wall contact while grounded clears it.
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
