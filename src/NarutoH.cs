/*
 * Implements a networked 2D fighter character. Update runs all timers, held movement, the
 * double-tap dash, skill durations and damage over time. The owner then broadcasts its state flags
 * to every client's Animator through the Aniim RPC, while Mauu rescales the health bar MMa. The
 * public input methods, which Ctr24 calls from UI buttons, only set flags or velocities; Update
 * acts on these in later frames. Trigger and collision callbacks set hurt, die and dinh from the
 * other collider's tag and push the body away from it.
 */
using UnityEngine;

public class NarutoH : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed, jumpHigh;
    private bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer counts up while att is set; att clears once attTimer exceeds MaxAttTimer.
    /// </summary>
    public float attTimer, MaxAttTimer;
    /// <summary>
    /// SS turns on after hoi has been held for more than 2 s. It lasts until 10 s after the last
    /// hoi and changes how Skill3 behaves.
    /// </summary>
    public bool SS;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// demSkil1–3 time each active skill. St counts continuous hoi time. HetS counts time spent in
    /// SS since hoi was last held.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3, St, HetS;
    /// <summary>
    /// t1–t3 hold the time since each skill was last used. Ctr24 treats a skill as ready when tN
    /// &gt;= maxN.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt is the shared stun flag. hurt1 selects the 1.5 per second health drain for hu1 seconds;
    /// hurt2 selects the 2.5 per second drain for hu2 seconds.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer ends. chet is set once mau reaches 0
    /// or below, and nothing in this class clears it.
    /// </summary>
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi;
    /// <summary>
    /// dinh is true while the body touches a "wall" in the air, and it blocks horizontal steering
    /// in Update.
    /// </summary>
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses for the double-tap dash. a times the window after the first
    /// press, and b is that window's length of 0.5 s.
    /// </summary>
    private int c;
    private float a, b = 0.5f;
    // Use this for initialization
    void Start()
    {

        // Health starts full. MMa is looked up by the tag "Mau", so an object with that tag must
        // exist when Start runs, or Mauu has no bar to scale.
        mau = MauMax;
        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    void Update()
    {
        // The base timer increase waits until a GameObject tagged "ene" is found, and the search
        // repeats every frame until then. The hoi bonus below still applies in the meantime.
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
        // St only grows while hoi is held and is zeroed otherwise. SS therefore needs more than 2
        // s of unbroken hoi.
        if (St > 2)
        {
            SS = true;
        }
        // HetS restarts at 0 on every frame that hoi is held. SS ends at the first frame more than
        // 10 s after hoi was released in which no skill is active.
        if (SS)
        {
            HetS += Time.deltaTime;
            if (HetS > 10 && !hoi && !sk1 && !sk2 && !sk3)
            {
                SS = false;
                HetS = 0;
            }
        }
        if (hoi)
        {
            HetS = 0;
            St += Time.deltaTime;
            // hoi adds twice the frame time on top of the base increase, so the timers run three
            // times as fast. For example, with max1 = 6 Skill1 becomes ready after 2 s of hoi.
            t1 += 2 * Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime;
        }
        else St = 0;
        if (mau <= 0)
        {
            chet = true;
        }

        // The RPC runs on every client's copy of this object, each using its own copy of mau and
        // MauMax.
        GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (GetComponent<PhotonView>().isMine == true)
        {
            // Only the owner sends animation state, and the argument order must match the Aniim
            // parameters. The ground value sent is last frame's, because it is recomputed on the
            // next line.
            GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x), SS);
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // If both L and R are set, R wins because it is written last. Thooi is the only method
        // that clears them.
        if (!hurt && !dinh && !die)
        {
            if (L)
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            if (R)
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
        }
        // Landing re-arms the single air jump that JuMp allows.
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
        // The first press (c = 1) opens a 0.5 s window. A second press inside it makes c >= 2, and
        // the next frame sets 15 times speed once in the held direction: speed 10 gives 150. The
        // dash waits while sk2 is active.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2 && !sk2)
        {
            if (L)
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            if (R)
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            a = 0;
            c = 0;
        }
        // Skill1 and Skill2 each last 1.5 s. Their timers are zeroed whenever the skill is
        // inactive, so each use starts counting from 0.
        if (sk1)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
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
        // Without SS, Skill3 sets speed and jumpHigh to 0 for 2 s. With SS it allows speed 5 for
        // 10 s. Either way it then writes the fixed values 10 and 12 back, replacing whatever
        // speed and jumpHigh held before.
        if (sk3)
        {
            demSkil3 += Time.deltaTime;
            if (!SS)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 2)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                speed = 5;
                jumpHigh = 0;
                if (demSkil3 > 10)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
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
        // Heavy damage works the same way at 2.5 per second for hu2 seconds. New hits set the
        // flags again but do not reset ht1 or ht2, so they do not extend a running drain.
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
    /// Scales the bar's x to the health fraction: mau 30 of MauMax 120 gives 0.25. At 0 or below
    /// the scale is pinned to 0 instead of going negative.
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
    /// Runs on every client and copies the owner's state into that client's Animator. Each
    /// parameter name must exist on the Animator controller.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp, bool su)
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
        myanim.SetBool("SS", su);
    }
    /// <summary>
    /// Ignored while sk2 is active. The sign of the x scale sets the facing that ATTACKK reads. The
    /// press counts toward the dash unless the character is hurt, knocked down or dead.
    /// </summary>
    public void Left()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }
    public void Right()
    {
        if (!sk2)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
                c++;
        }
    }
    /// <summary>
    /// Clears both directions and stops horizontal motion at once, because Update only writes
    /// velocity while a direction is held.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// hoi stays on until ThoiHoi is called or a hurt1/hurt2 drain in Update cancels it.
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
    /// Allows one jump from the ground and one in the air. The jump height is jumpHigh, which
    /// Skill3 sets to 0 while it runs.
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
    /// Starts an attack that Update ends after MaxAttTimer. It nudges the body at a quarter of
    /// speed in the facing direction taken from the x scale.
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
    /// Readiness against max1 is not checked here; only Ctr24 hiding b1 does that. Skill1 needs
    /// ground, while Skill2 and Skill3 do not.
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
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// The owner sends this on a "danh" hit, so each client plays the sound once.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Every tag sets hurt and picks hurt1 or hurt2 for the drain. Knockback points away from the
    /// other collider's x position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);

            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes its upper bound, so x is 1 to 8. That gives a 1 in 8
            // chance of a knockdown at full speed; otherwise the push is at half speed.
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
        // box knocks the character down without moving it. OnTriggerStay2D repeats this, so the
        // drain keeps going while the two overlap.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        // The remaining tags always knock down: bay and kik launch sideways and up, len straight
        // up at twice jumpHigh, xg straight down, and pun sideways at twice speed.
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
    /// Runs for each physics step of overlap. box keeps the knockdown applied, giu holds a light
    /// stun with no knockback, and cau re-rolls its 1 in 8 knockdown every step.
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
    /// dinh is set only by an airborne contact with a "wall". Any other ongoing contact clears it,
    /// as does leaving a wall.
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
