/*
 * Drives a networked 2D fighter through a Rigidbody2D and an Animator. The public methods called
 * from input only set flags, facing or velocity. Update then applies walking, ends attacks, skills
 * and hurt states on timers, drains mau while hurt and advances the t1..t3 counters. Trigger and
 * collision callbacks set hurt and die flags and knockback velocities by the other collider's tag.
 * Every frame Mauu resizes the health bar on all clients, and the owning client also broadcasts
 * its animation flags through Aniim so every copy animates alike.
 */
using UnityEngine;

public class LuffyOn : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;

    /// <summary>
    /// Skill1 sets this and jumpHigh to 0 while it runs and to 10 and 12 when it ends, whatever
    /// they were before.
    /// </summary>
    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Set by Left and Right and cleared together only by Thooi; if both are set, Update applies R
    /// last, so rightward movement wins.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// Refreshed each Update by a circle test of radius 0.1 at ce against the layers in las.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Update ends the skills after 0.7, 3 and 7 seconds, timed in demSkil1..3.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;

    /// <summary>
    /// t1..t3 grow with time and are set to 0 when the matching skill starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;

    /// <summary>
    /// hurt1 and hurt2 drain mau at 1.5 and 2.5 per second for hu1 and hu2 seconds, timed by ht1
    /// and ht2; hurt is the shared flag that blocks walking and skills.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1,hu2;
    float ht1, ht2;
    /// <summary>
    /// die is cleared when either hurt timer ends; chet is set once mau is 0 or below, and nothing
    /// in this class clears it.
    /// </summary>
    public bool die, chet;

    public float MauMax;
    public float mau;


    /// <summary>
    /// While true the counters rise faster and no skill can start; any frame of hurt1 or hurt2
    /// turns it off.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while pressed against a wall in the air; it blocks the walking velocity.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// The base counter increase waits until an object tagged "ene" is found.
    /// </summary>
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left and Right presses, a is the time since the first press, and b is the 0.5 s
    /// window in which a second press triggers a dash.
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
        // Both components are fetched from this same object, and Update and the RPCs use them from
        // here on.
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The health bar is found by the tag "Mau" and rescaled by Mauu.
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }
	
	// Update is called once per frame
	void Update () {
        // Until an "ene" object exists, the search repeats every frame and t1..t3 get no base
        // increase.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag ("ene");
        }
        else
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        }

        // This bonus adds to the one above: with an enemy found and hoi on, a 0.02 s frame adds
        // 0.06 to each counter, three times the normal rate.
        if (hoi)
        {
            t1 += 2* Time.deltaTime;
            t2 += 2* Time.deltaTime;
            t3 += 2* Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }

        // Every copy, owned or not, sends Mauu to all clients each frame; each receiver sizes the
        // bar from its own local mau.
        this.GetComponent<PhotonView>().RPC("Mauu", PhotonTargets.All);
        if (this.GetComponent<PhotonView>().isMine)
        {
            // Only the owner broadcasts animation state. The ground value sent here is still last
            // frame's, because the circle test runs on the next line.
            this.GetComponent<PhotonView>().RPC("Aniim", PhotonTargets.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Walking sets only x velocity. It is skipped while hurt, on a wall or knocked down, so
        // knockback from the triggers is not overwritten.
        if (hurt == false  && dinh == false  && die == false)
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

        // One press opens a 0.5 s window. If a second Left or Right arrives in time, c reaches 2
        // and this frame sets x velocity to 15 times speed, for example 150 at speed 10, then
        // clears the count. The walking branch of the next frame sets it back to ±speed.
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

        // For 0.7 s the character cannot walk or jump; then speed and jumpHigh become 10 and 12.
        if (sk1 == true)
        {
           speed = 0 ;
            jumpHigh = 0;

            demSkil1 += Time.deltaTime;
            if (demSkil1 > 0.7f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            // Resetting while the skill is off makes each use time from zero; the same holds for
            // demSkil2 and demSkil3 below.
            demSkil1 = 0;
        }

        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 3f)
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
            if (demSkil3 > 7f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }

        // With hu1 at 1, about 1.5 mau is drained before the state ends. Ending either timer
        // clears the shared hurt and die flags, even if the other timer is still running.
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

        // Both timers can run at once, and the drain then adds up to 4 per second.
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
    /// Runs on every client through Photon and scales the bar found in Start.
    /// </summary>
    [PunRPC]
    void Mauu()
    {
        //           thanh mau hero on
        if (mau > 0)
        {
            // The x scale is the health fraction: mau 30 of MauMax 100 gives 0.3, and at 0 or
            // below the scale is held at 0.
            MMa.transform.localScale = new Vector3(mau / MauMax , 1,1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    /// <summary>
    /// Takes the owner's flags in the order Update sends them; sp is the absolute x speed, so
    /// facing does not change it.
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
    /// Facing is the sign of the x scale, which ATTACKK reads. Presses while hurt, knocked down or
    /// dead do not count toward the dash.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-3.5f,3.5f,1); 
        L = true;
        if (hurt == false && die == false && chet == false)
        {
            c += 1;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(3.5f, 3.5f, 1);
        R = true;

        if (hurt == false && die == false && chet == false)
        {
            c += 1;
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion at once, keeping the vertical velocity.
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
    /// A grounded press jumps. An airborne press jumps once more and sets doubleJump, which only
    /// landing clears. The two conditions exclude each other, so a call gives at most one jump.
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
    /// Lunges a quarter of speed toward the facing side, for example 2.5 at speed 10.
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
    /// A skill starts only on the ground, when not hurt, not in hoi and with the other two skills
    /// off; Skill2 and Skill3 use the same gate for their own counters.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground)
        {
            t1 = 0;
            sk1 = true;
        }
    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// The owner sends this to all clients when a "danh" hit lands, so the sound plays on every
    /// copy.
    /// </summary>
    [PunRPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Random.Range(1, 9) with ints returns 1 to 8, so each "danh", "da" or "cau" hit has a 1 in 8
    /// chance of a knockdown (die) at full speed, otherwise a half-speed push. The push points away
    /// from the other collider and sets vertical velocity to 0.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (this.GetComponent<PhotonView>().isMine) this.GetComponent<PhotonView>().RPC("AudiDau", PhotonTargets.All);
            hurt = true;
            hurt1 = true;
            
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
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
        }
        // "box" sets the flags without touching velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" push away and up by jumpHigh, and "pun" does the same at twice speed;
        // "len" sends straight up and "xg" straight down, at twice jumpHigh.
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
    /// Runs every physics step while overlapping, so "cau" rolls the 1 in 8 knockdown again each
    /// step. "box" and "giu" keep resetting their hurt flags, so the drain goes on for as long as
    /// the overlap lasts.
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
    /// Called for each touching collider, so a non-wall contact in the same step can set dinh back
    /// to false; touching a wall while grounded also clears it.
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
