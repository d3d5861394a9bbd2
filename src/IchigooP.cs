/*
 * Runs a computer-controlled fighter aimed at objects tagged "ene", with its health read from
 * HealthPla. Update moves the fighter through its states each frame: target refresh, cooldowns and
 * hoi, a random action from Movve after a 3-second delay, then ground and facing, the attack
 * linecast, skill movement and hurt windows. Trigger callbacks from the physics step set the hurt
 * and knockdown flags that Update then times out. Aniim writes the flags to the Animator every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IchigooP : MonoBehaviour {

    private Rigidbody2D mybody;

    private Animator myanim;
	
    /// <summary>
    /// Target list, indexed by m. It is searched again whenever it is empty or the chosen entry has
    /// been destroyed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;

    public float jumpHigh;

    bool R;

    bool L;

    /// <summary>
    /// Refreshed each frame from a 0.1-radius circle at ce on the las layers. Skills refuse to
    /// start while it is false.
    /// </summary>
    public bool ground;

    /// <summary>
    /// Reset whenever ground is true. Jumpp sets it after a jump.
    /// </summary>
    public bool doubleJump;

    public Transform ce;

    public LayerMask las;

    public bool att;

    public float attTimer;

    public float MaxAttTimer;

    /// <summary>
    /// Running skills. Update ends skill 1 after 1.5 s, skill 2 after 1 s and skill 3 after 1.5 s.
    /// </summary>
    public bool sk1;

    public bool sk2;

    public bool sk3;

    /// <summary>
    /// Per-skill elapsed time, forced to 0 whenever that skill is not running.
    /// </summary>
    public float demSkil1;

    public float demSkil2;

    public float demSkil3;

    /// <summary>
    /// Cooldowns counting up from 0. A skill can start only when its timer is at or above max1,
    /// max2 or max3, and starting it sets the timer back to 0.
    /// </summary>
    public float t1;

    public float t2;

    public float t3;

    public float max1;

    public float max2;

    public float max3;

    /// <summary>
    /// Any hit sets this. Until a hurt window expires it stops Movve, the sight linecast and all
    /// skill starts.
    /// </summary>
    public bool hurt;

    /// <summary>
    /// Light-hit window that calls HealthPla.TruMau each frame until ht1 exceeds hu1.
    /// </summary>
    public bool hurt1;

    /// <summary>
    /// Heavy-hit window that calls HealthPla.TruNhiuMau each frame until ht2 exceeds hu2.
    /// </summary>
    public bool hurt2;

    public float hu1;

    public float hu2;

    float ht1;

    float ht2;

    /// <summary>
    /// Knockdown flag. It blocks Movve and is cleared only when a hurt window ends.
    /// </summary>
    public bool die;

    /// <summary>
    /// Set once HealthPla.Mau is at or below 0. No code in this class resets it.
    /// </summary>
    public bool chet;

    /// <summary>
    /// Opening delay. It grows only while under 3, and Movve needs it above 3.
    /// </summary>
    public float demm;

    /// <summary>
    /// Pauses Movve and adds two extra frame times to each cooldown. It stops after hho seconds,
    /// when an attack starts, or when a hit arrives.
    /// </summary>
    public bool hoi;

    public float Hoii;

    /// <summary>
    /// Length of the current hoi, picked by HoiSkil from 1 to 3.5 seconds.
    /// </summary>
    float hho;

    public Transform stat;

    public Transform attt;

    /// <summary>
    /// Last linecast result. It is left unchanged while hurt or any skill is active.
    /// </summary>
    public bool sightAtt;

    public LayerMask mas;

    /// <summary>
    /// Dash cooldown flag. It stays set for b seconds (1.5) after a dash in Movve.
    /// </summary>
    public bool tele;

    float a;

    int m;

    float b = 1.5f;

	// Use this for initialization
	void Start () {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // The int overload of Random.Range never returns plaa.Length, so the index is valid.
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
        // Unity's null comparison is also true for a destroyed object, so a lost target forces a
        // new search.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        // The base cooldown gain runs in every state.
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
            // Example: over one second of hoi each timer gains 3 s, so a 6-second cooldown refills
            // in 2 seconds.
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
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Skill 3 is absent from this test, so random actions continue during it.
        if (hurt == false && demm > 3 && chet == false && die == false && sk1 == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        // Computed after Movve, so a roll uses last frame's ground value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A coroutine starts every frame, and each applies its facing 0.5 s later. An empty target
        // list leaves the facing unchanged.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground == true)
        {
            doubleJump = false;   
        }
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            // The red line appears only in the editor's Scene view.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // An attack ends hoi. When the line misses, att is cleared.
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
            // A maximum step of 100 snaps the fighter to y = -3.8 in a single frame unless it is
            // more than 100 units away.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x,-3.8f,transform.position.z), 100);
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
            // Skill 3 holds the fighter at y = -1.8 instead.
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
        // HealthPla.TruMau is called every frame the window is open, for example about 30 calls
        // when hu1 = 0.5 at 60 fps. Expiry also clears die and hurt.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;                
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;             
            }
        }
        // If both windows are open, the first to expire clears hurt and die while the other keeps
        // calling its damage method.
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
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
    /// After 0.5 s, sets the x scale to -4.4, chosen while the fighter is right of its target. The
    /// sign is what Movve and Attackk treat as forward.
    /// </summary>
    IEnumerator XOOay1()
    {
	yield return new WaitForSeconds(0.5f);
    transform.localScale = new Vector3(-4.4f, 4.4f, 1);
	}
	/// <summary>
	/// After 0.5 s, sets the x scale to +4.4, chosen while the target is at or right of the
	/// fighter.
	/// </summary>
	IEnumerator XOOay2()
    {
	yield return new WaitForSeconds(0.5f);
    transform.localScale = new Vector3(4.4f, 4.4f, 1);
	}
    /// <summary>
    /// Runs before ground, sightAtt and the skill flags are updated this frame, so the Animator
    /// sees those one frame late.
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
    /// Draws 1–99. 1–10 walks forward, 11–14 halts when grounded, 50–60 dashes at 5× speed if tele
    /// is clear, and 80 jumps. 83 starts hoi when not attacking, and 20, 30 or 40 attempt a skill
    /// whose cooldown is full. Any other roll keeps the current velocity. At 60 fps, one exact
    /// value appears roughly every 1.6 s.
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
                    // Horizontal speed is zeroed even when Skill1 refuses.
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
    /// Hoii keeps counting across repeat calls, so calling again during hoi only changes when it
    /// ends.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// A grounded jump also marks doubleJump, blocking a mid-air jump until ground is seen again.
    /// Leaving a ledge without jumping keeps one mid-air jump available.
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
    /// Moves forward at speed/4 in the direction given by the scale sign. Update repeats this every
    /// frame the linecast hits.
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
    /// Refused unless grounded and no hit, hoi or other skill is active. A refusal keeps the full
    /// cooldown for a later roll.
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
    /// Each tag block is checked independently, and an unmatched tag changes nothing. Sideways
    /// pushes point away from the collider's x position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == ("danh"))
        {
            // The AudioSource plays only for danh.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int l = Random.Range(1, 9);
            // The draw is 1–8, so l == 1 gives a 1-in-8 knockdown with a full-speed push.
            // Otherwise the fighter is pushed at half speed without a knockdown.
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
        // Matches danh except that no sound plays.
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
        // Uses the danh roll but opens the heavy window.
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
        // A heavy knockdown with no change to velocity.
        if (col.tag == ("box"))
        {
            hurt = true;
            hurt2 = true;
           die = true;
        }
        // Always knocks down inside the light window and throws the fighter up by jumpHigh and
        // away at full speed.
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
        // Vertical launch at twice jumpHigh, downward for xg below.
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
        // Pushes away at twice speed with an upward jumpHigh.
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
    /// Called on every physics step of an overlap. box and cau keep re-setting the hurt flags, and
    /// cau re-rolls its knockdown each step. giu keeps the light window open with no push or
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
