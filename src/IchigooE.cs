/*
 * Runs a computer-controlled fighter. Start collects the objects tagged "pla" and picks one at
 * random as the target, and Update picks again when that target is gone. Each frame Update
 * advances three skill cooldowns, turns to face the target and attacks while a linecast from stat
 * to attt hits the mas layers. Once a 3-second opening delay has passed and no blocking state is
 * set, it also rolls a random action in Movve. Trigger contacts set hurt flags and knockback, and
 * Update keeps calling HealthEne damage methods until hu1 or hu2 seconds pass. Aniim copies the
 * state flags into the Animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IchigooE : MonoBehaviour {

    private Rigidbody2D mybody;

    private Animator myanim;
	
    /// <summary>
    /// Candidate targets, with m as the index of the current one. Both are refreshed when the array
    /// is empty or that entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;

    public float jumpHigh;

    bool R;

    bool L;

    /// <summary>
    /// Set each frame by a 0.1-radius overlap circle at ce against las. Skills need it true.
    /// </summary>
    public bool ground;

    /// <summary>
    /// Cleared whenever ground is true, which re-arms the airborne jump in Jumpp.
    /// </summary>
    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;

    public float attTimer;

    public float MaxAttTimer;

    /// <summary>
    /// Active-skill flags. Update holds each one for a fixed time (1.5 s, 1 s and 1.5 s) and then
    /// clears it.
    /// </summary>
    public bool sk1;

    public bool sk2;

    public bool sk3;

    /// <summary>
    /// Elapsed time of the running skill. It is reset to 0 in any frame where that skill is off.
    /// </summary>
    public float demSkil1;

    public float demSkil2;

    public float demSkil3;

    /// <summary>
    /// Cooldowns count up from 0. Movve can try a skill only once its timer reaches max1, max2 or
    /// max3, and a successful start resets the timer to 0.
    /// </summary>
    public float t1;

    public float t2;

    public float t3;

    public float max1;

    public float max2;

    public float max3;

    /// <summary>
    /// Set by trigger hits. It blocks Movve, the sight check and all three skills until a hurt1 or
    /// hurt2 window expires.
    /// </summary>
    public bool hurt;

    /// <summary>
    /// Light-hit window. While it is set, Update calls HealthEne.TruMau every frame until ht1
    /// exceeds hu1.
    /// </summary>
    public bool hurt1;

    /// <summary>
    /// Heavy-hit window, with the same pattern using HealthEne.TruNhiuMau, ht2 and hu2.
    /// </summary>
    public bool hurt2;

    public float hu1;

    public float hu2;

    float ht1;

    float ht2;

    /// <summary>
    /// Knockdown flag set by some hits. It blocks Movve, and only the expiry of a hurt window
    /// clears it.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthEne.Mau is 0 or below. Nothing in this class clears it, so Movve stops for
    /// good.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Counts up only while below 3, so Movve waits about 3 seconds after Start.
    /// </summary>
    public float demm;

    /// <summary>
    /// While set, Movve pauses and the cooldowns gain three times the frame time. It ends after hho
    /// seconds, when sightAtt starts an attack, or on a hit.
    /// </summary>
    public bool hoi;

    public float Hoii;

    /// <summary>
    /// Random duration between 1 and 3.5 seconds, chosen by HoiSkil.
    /// </summary>
    float hho;

    public Transform stat;

    public Transform attt;

    /// <summary>
    /// Result of the last linecast. It keeps its old value while hurt or a skill is active, because
    /// the linecast is skipped then.
    /// </summary>
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Dash lock. After Movve's 5× dash it stays set until a exceeds b (1.5 s), so a second dash
    /// cannot start before then.
    /// </summary>
    public bool tele;

    float a;

    int m;

    float b = 1.5f;

	// Use this for initialization
	void Start () {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Random.Range with int arguments excludes the upper bound, so m always falls inside the
        // array.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // A destroyed target compares equal to null in Unity, so a defeated target triggers a
        // fresh search. The Length test comes first, which avoids indexing an empty array.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        // Cooldowns advance every frame, whatever state the fighter is in.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {       
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Example at 60 fps: each timer gains 3 × 0.0167 ≈ 0.05 s per frame during hoi, so a
            // 6-second cooldown refills in 2 seconds.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Skill 3 is not in this test, so Movve can keep rolling while skill 3 runs.
        if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        // ground is updated after Movve, so Movve and the skill checks it calls see the previous
        // frame's value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, and each one sets the facing 0.5 s later, so turning
        // lags the target by half a second.
        if (plaa.Length > 0)
        {
            if (transform.position.x > plaa[m].transform.position.x)
            {
                StartCoroutine(XOOay1());
            }
            else
            {
                StartCoroutine(XOOay2());
            }
        }
        if (ground == true)
        {
            doubleJump = false;   
        }
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            // Debug.DrawLine only draws in the editor's Scene view and has no effect on the game.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Attacking cancels hoi. att drops as soon as the line stops hitting.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            // A step of 100 reaches the target in one call unless it is more than 100 units away,
            // so skill 1 pins the fighter to y = -3.8 every frame it runs.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            if (demSkil1 > 1.5f)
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
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -3.8f, transform.position.z), 100);
            if (demSkil2 > 1f)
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
            // Skill 3 pins the fighter to y = -1.8 for its 1.5 s.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, -1.8f, transform.position.z), 100);
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1.5f)
            {
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // TruMau is called once per frame for the whole window, for example about 60 calls when
        // hu1 = 1 at 60 fps. When the window ends it also clears die and hurt.
        if (hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;                
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;             
            }
        }
        // Both windows can run at once. Whichever ends first clears hurt and die, even while the
        // other window continues.
        if (hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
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
    /// Sets the x scale to -4.4, used while the fighter is right of its target. Movve and Attackk
    /// read the sign of this scale as the facing direction.
    /// </summary>
    IEnumerator XOOay1()
    {
	yield return new WaitForSeconds(0.5f);
    transform.localScale = new Vector3(-4.4f, 4.4f, 1);
	}
	/// <summary>
	/// Sets the x scale to +4.4, used while the target is at or right of the fighter.
	/// </summary>
	IEnumerator XOOay2()
    {
	yield return new WaitForSeconds(0.5f);
    transform.localScale = new Vector3(4.4f, 4.4f, 1);
	}
    /// <summary>
    /// Called before this frame's ground, sight and skill updates, so those parameters lag by one
    /// frame. speed is the absolute horizontal velocity.
    /// </summary>
    void Aniim()
    {        
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }

    /// <summary>
    /// Rolls an integer from 1 to 99 and maps ranges to actions. 1–10 walks forward, 11–14 stops
    /// (grounded only), 50–60 dashes unless tele is set, and 80 jumps. 83 starts hoi if not
    /// attacking, and 20, 30 or 40 try skills 1–3 when their cooldown is full. Other rolls leave
    /// the velocity as it is. A single value such as 80 comes up about once every 99 calls.
    /// </summary>
    void Movve()
    {
        int l = Random.Range(1, 100);
        if (hurt == false)
            {              
                if (l >= 1 && l <=10)
                {
                    if (transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                    }
                }
                if (l >= 50 && l <= 60)
                {
                    if (tele == false)
                    {
                        if (transform.localScale.x > 0)
                        {
                            mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                        }
                        else
                        {
                            mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                        }
                        tele = true;
                    }
                }
                if (l > 10 && l < 15 && ground == true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
                if (l == 80)
                {
                    Jumpp();
                }
                if (l == 83 && att == false)
                {
                    HoiSkil();
                }
                if (l == 20 && t1 >= max1)
                {
                    // Horizontal motion stops even if Skill1 then refuses to start.
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
                if (l == 30 && t2 >= max2)
                {
                    Skill2();
                }
                if (l == 40 && t3 >= max3)
                {
                    Skill3();
                }
            }
    }
    /// <summary>
    /// Each call picks a new duration. Hoii is not reset here, so a call during hoi only moves the
    /// end time.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// A grounded call also sets doubleJump, so a further call in the air does nothing until ground
    /// clears it. Walking off an edge leaves doubleJump false, which allows one airborne jump.
    /// </summary>
    public void Jumpp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
		if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Creeps forward at a quarter of speed in the facing direction. Update calls this every frame
    /// while sightAtt holds.
    /// </summary>
    public void Attackk()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Starts only when grounded and with no hit, hoi or other skill active. On refusal t1 is kept,
    /// so a later roll can try again.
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
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    /// <summary>
    /// Reacts by the tag of the touching collider, and a tag that matches none changes nothing.
    /// Horizontal pushes send the fighter away from the collider's x position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == ("danh"))
        {
            // Only the danh tag plays the attached AudioSource.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int l = Random.Range(1, 9);
            // Random.Range(1, 9) yields 1–8, so a knockdown with a full-speed push has a 1-in-8
            // chance. The other seven results give a half-speed push with no knockdown.
            if (l == 1)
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
        // Same outcome as danh, without the sound.
        if (col.tag == ("da"))
        {
            hurt = true;
            hurt1 = true;
            int l = Random.Range(1, 9);
            if (l == 1)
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
        // Same roll as danh, but it opens the heavy hurt2 window.
        if (col.tag == ("cau"))
        {
            hurt = true;
            hurt2 = true;
            int l = Random.Range(1, 9);
            if (l == 1)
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
        // A heavy knockdown that leaves velocity unchanged.
        if (col.tag == ("box"))
        {
            hurt = true;
            hurt2 = true;
           die = true;
        }
        // A light window but always a knockdown, launching the fighter up by jumpHigh and away at
        // full speed.
        if (col.tag == ("bay"))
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
        // Launches straight up at twice jumpHigh; xg below launches straight down instead.
        if (col.tag == ("len"))
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == ("xg"))
        {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == ("kik"))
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
        // Like kik but pushes away at twice speed.
        if (col.tag == ("pun"))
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
    /// Runs every physics step while overlapping, so box and cau keep re-arming the hurt flags and
    /// cau re-rolls its 1-in-8 knockdown each step. giu holds the light window without knockback or
    /// knockdown.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == ("box"))
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == ("giu"))
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == ("cau"))
        {
            hurt = true;
            hurt2 = true;
            int l = Random.Range(1, 9);
            if (l == 1)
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
}
