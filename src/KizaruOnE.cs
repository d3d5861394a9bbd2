/*
 * Runs the same networked fighter logic as KizaruOn, for the character that Ctr15_15 finds and
 * drives: its buttons call these public methods and its indicators compare t1 to t3 with max1 to
 * max3. Update turns movement, skill and hurt flags into velocity, timed states and health loss,
 * and sends the health-bar and owner animation RPCs each frame. Unlike KizaruOn, the skill timers
 * advance from the first frame rather than waiting for an ene object, and the health bar is the
 * object tagged Mau1. Trigger and collision callbacks set the hurt, die and dinh flags that
 * Update's timers later clear.
 */
using UnityEngine;

public class KizaruOnE : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;

    public bool doubleJump;

    public Transform ce;

    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public GameObject skil3;

    /// <summary>
    /// At most one of these can be started at a time; each clears itself after 2, 1.5 or 2 seconds.
    /// </summary>
    public bool sk1, sk2, sk3;

    public float demSkil1,demSkil2,demSkil3;

    /// <summary>
    /// Read by Ctr15_15 against max1 to max3; each SkillN call sets its own timer back to 0.
    /// </summary>
    public float t1,t2,t3;

    public float max1,max2,max3;

    /// <summary>
    /// hurt1 and hurt2 are separate drains (1.5 and 2.5 health per second) that share the one hurt
    /// flag.
    /// </summary>
    public bool hurt,hurt1,hurt2;

    public float hu1,hu2;

    private float ht1,ht2;

    public bool die;
    /// <summary>
    /// Set once mau reaches 0; Ctr15_15 hides its Chan panel while mau is 0 or less.
    /// </summary>
    public bool chet;
    public float MauMax,mau;

    public bool hoi;

    /// <summary>
    /// Set only while a wall is touched in the air; walking is skipped while it is true.
    /// </summary>
    public bool dinh;
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The Mau1 object is the bar that Mauu scales on each client.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // Timers count from the first frame, e.g. 3 s after Start each is 3 unless a skill reset
        // it.
        t1+=Time.deltaTime;
            t2+=Time.deltaTime;
            t3+=Time.deltaTime;
        // Healing triples the rate: a 0.1 s frame adds 0.1 above plus 0.2 here.
        if(hoi)
        {
            t1 += Time.deltaTime*2;
            t2 += Time.deltaTime*2;
            t3 += Time.deltaTime*2;
        }
        if (mau <= 0)
        {
            chet = true;
        }
         // Every instance sends the health-bar RPC every frame, but only the owner sends animation
         // state.
         GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if(GetComponent<PhotonView>().isMine){
        GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs( mybody.velocity.x));
        }
        // The circle check of radius 0.1 at ce uses layers las; it runs after the RPC above, so
        // the ground sent is one frame old.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f,las);
        // Walking is skipped while hurt, against a wall in the air, or while die is set; with both
        // directions set, right wins.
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
        // Touching ground makes the double jump available again.
        if (ground)
        {
            doubleJump = false;
        }
        // att stays true for MaxAttTimer seconds, which is what the animation RPC sends.
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // A single press starts a 0.5 s window measured by a; when it runs out the press count
        // drops to 0.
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
            // A second press inside the window sets 15 times speed for one frame, then resets the
            // count.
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
        if(sk1)
        {
            // Put at y = -3.8 each frame of the skill, with movement and jumping frozen until the
            // 2 s mark restores 10 and 12.
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,-3.8f,transform.position.z) ,1000);
            speed = 0;
            jumpHigh  =0 ;
            demSkil1 += Time.deltaTime;
            if(demSkil1 >2)
            {speed = 10;
            jumpHigh  =12 ;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            // Reset whenever the skill is idle, so every start gets its full duration.
            demSkil1 = 0;
        }
        if(sk2)
        {
            // Skill 2 behaves the same way but lasts 1.5 s.
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,-3.8f,transform.position.z) ,1000);
            speed = 0;
            jumpHigh  =0 ;
            demSkil2 += Time.deltaTime;
            if(demSkil2 >1.5f)
            {speed = 10;
            jumpHigh  =12 ;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if(sk3)
        {
            transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,-3.8f,transform.position.z) ,1000);
             // Mirrors skil3 while facing left (scale x is -3.5 after Left) and restores 0.3 at
             // the end.
             if(transform.localScale.x < -0.1f)
            {
                skil3.transform.localScale = new Vector3(-0.3f,skil3.transform.localScale.y,1);
            }
           
            speed = 0;
            jumpHigh  =0 ;
            demSkil3 += Time.deltaTime;
            if(demSkil3 >2)
            {
                skil3.transform.localScale = new Vector3(0.3f,skil3.transform.localScale.y,1);
            speed = 10;
            jumpHigh  =12 ;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // The drain also cancels healing every frame, e.g. hu1 = 2 costs 3 health, then clears
        // hurt and die even while hurt2 still drains.
        if(hurt1)
        {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Heavier drain of 2.5 per second for hu2 seconds.
        if(hurt2)
        {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    /// <summary>
    /// Has no arguments, so each client scales the bar from its own local mau; mau 50 of MauMax 100
    /// gives 0.5, and zero or less gives 0.
    /// </summary>
    [PunRPC]
     void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax,1,1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0,1,1);
        }
    }
    /// <summary>
    /// Parameter order must match the RPC call in Update; the speed value arrives already made
    /// non-negative.
    /// </summary>
    [PunRPC]
    void Aniim(bool gr,bool at,bool s1s,bool s2s,bool s3s,bool hurtt,bool diee,bool hhoh,bool chett,float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi" ,hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }
    public GameObject MMa;
    /// <summary>
    /// c counts presses, a times the window, and b is its 0.5 s length.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    /// <summary>
    /// Faces left through scale x -3.5; L stays true until Thooi, and the press counts toward a
    /// dash only while hurt, die and chet are all false.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(3.5f * -1, 3.5f, 1);
        L = true;
        if(!hurt && !die && !chet)
        c += 1;
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.5f * 1, 3.5f, 1);
        R = true;
        if(!hurt && !die && !chet)
        c += 1;
    }
    /// <summary>
    /// Clears both directions and horizontal velocity; nothing else clears L or R.
    /// </summary>
    public void Thooi()
    {

            R = false;
            L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    /// <summary>
    /// Healing stops on ThoiHoi or on any frame of hurt1 or hurt2.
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
    /// On ground this jumps; in the air it jumps once more and marks the double jump used until
    /// landing.
    /// </summary>
    public void JuMp()
    {
        if (ground)
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunge of speed / 4 toward the facing side, e.g. -2.5 facing left at speed 10.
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
    /// Starts only when grounded, not hurt, not healing and with no other skill running; otherwise
    /// nothing happens.
    /// </summary>
    public void Skill1()
    {
        if(!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            t1 = 0;
        sk1 = true;
        }
        
    }
    public void Skill2()
    {
        if(!hurt && !sk3 && !sk1 && !hoi && ground)
        {
            t2 = 0;
        sk2 = true;
        }
    }
    public void Skill3()
    {
        if(!hurt && !sk1 && !sk2 && !hoi && ground)
        {
            t3 = 0;
         sk3 = true;

        }
    }
/// <summary>
/// Plays the hit sound on each client that receives the call.
/// </summary>
[PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Each tag is tested separately and pushes use the current speed and jumpHigh, so during a
    /// skill (both 0) a hit moves nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Sent only by the owner, so the sound plays once on each client.
            if (GetComponent<PhotonView>().isMine) GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            // Values 1 to 8; only 1, one time in 8, sets die and a full-speed push, the rest push
            // at half speed away from the other collider.
            int tl = Random.Range(1, 9);
            if (tl == 1)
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
            int tl = Random.Range(1, 9);
            if (tl == 1)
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
         // cau follows the danh pattern but starts hurt2.
         if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int tl = Random.Range(1, 9);
            if (tl == 1)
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
        } if (col.tag == "box")
        {
            // box only sets the flags, with no push.
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay, kik and pun launch away and up; pun pushes at twice speed.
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
        // len throws up and xg below throws down, both at twice jumpHigh.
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
    /// Runs each physics step while overlapping; the hurt timers are not reset here, so after hu1
    /// or hu2 the drain ends and starts again on the next step.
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
            // The 1-in-8 roll repeats on every step of the overlap.
            int tl = Random.Range(1, 9);
            if (tl == 1)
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
    /// Runs per touching collider, so the last call in a step decides dinh when several are
    /// touched.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if(col.gameObject.tag == "wall" && !ground)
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
        if(col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
    
}
